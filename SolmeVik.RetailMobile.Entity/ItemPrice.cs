/*
 * Auditable, dated price row for an item and optional measure, holding sale and whole prices with
 * a whole quantity, and optionally scoped to a price channel or a customer.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;


namespace SolmeVik.RetailMobile.Entity
{
    public class ItemPrice : BaseAuditableEntity, IStatusable
    {
        public DateTime PriceDate { get; set; }
        public long ItemPkId { get; set; }
        public long? MeasurePkId { get; set; }

        //Борлуулах үнэ
        public decimal Price { get; set; }

        //Бөөний үнэ
        public decimal WholePrice { get; set; }

        //Бөөний тоо хэмжээ
        public decimal WholeQty { get; set; }

        //Үнийн эрэмбэлэлтийн суваг
        public long? PriceChannelPkId { get; set; }

        //Харилцагч
        public long? CustomerPkId { get; set; }

        //Төлөв
        public string Status { get; set; }

        /// <summary>
        /// Display fields carried with the row for listing; no code here ties them to ItemPkId or
        /// MeasurePkId.
        /// </summary>
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string MeasureName { get; set; }

        //Үнэ зарлах суваг
        public string ItemPriceChannelId { get; set; }
        public string ItemPriceChannelName { get; set; }
    }   
}
