using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Барааны үнэ
    /// </summary>
    public class ItemPrice : BaseAuditableEntity, IStatusable
    {
        /// <summary>
        /// Үнийн огноо
        /// </summary>
        public DateTime PriceDate { get; set; }

        /// <summary>
        /// Барааны нэмэрт дугаар
        /// </summary>
        public long ItemPkId { get; set; }

        /// <summary>
        /// Хэмжих нэгж
        /// </summary>
        public long? MeasurePkId { get; set; }

        /// <summary>
        /// Үнэ
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Бөөний үнэ
        /// </summary>
        public decimal WholePrice { get; set; }

        /// <summary>
        /// Бөөний үнээр тооцох тоо ширхэг
        /// </summary>
        public decimal WholeQty { get; set; }

        /// <summary>
        /// Борлуулах суваг
        /// </summary>
        public long? PriceChannelPkId { get; set; }

        /// <summary>
        /// Харилцагч
        /// </summary>
        public long? CustomerPkId { get; set; }

        /// <summary>
        /// Байдал
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Display strings beside ItemPkId, MeasurePkId and PriceChannelPkId; nothing here keeps
        /// them in step with those keys.
        /// </summary>
        public string ItemId { get; set; }

        public string ItemName { get; set; }

        /// <summary>
        /// MeasurePkId may be null while MeasureName still holds text, so the name cannot be relied
        /// on as a key.
        /// </summary>
        public string MeasureName { get; set; }

        public string ItemPriceChannelId { get; set; }

        public string ItemPriceChannelName { get; set; }

        /// <summary>
        /// ItemPkId is required, but measure, channel and customer may each be null.
        /// </summary>
        public ItemPrice()
        {
        }
    }
}
