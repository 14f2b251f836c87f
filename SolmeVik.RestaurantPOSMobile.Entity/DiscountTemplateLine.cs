using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// One rule of a DiscountTemplate, linked through DiscountTemplatePkId; every filter key here
    /// is nullable.
    /// </summary>
    public class DiscountTemplateLine : BaseAuditableEntity, IStatusable
    {
        public long? DiscountTemplatePkId { get; set; }

        /// <summary>
        /// Агуулахыг шүүх
        /// </summary>
        public long? WarehousePkId { get; set; }

        /// <summary>
        /// Барааны бүлгээр шүүх
        /// </summary>
        public long? ItemGroupPkId { get; set; }

        /// <summary>
        /// Брэндээр шүүх
        /// </summary>
        public long? BrandPkId { get; set; }

        /// <summary>
        /// Барааны ангиллаар шүүх
        /// </summary>
        public long? ItemCategoryPkId { get; set; }

        /// <summary>
        /// Хэмжих нэгжээр шүүх
        /// </summary>
        public long? MeasurePkId { get; set; }

        /// <summary>
        /// Захиалгад сонгогдох барааны бүлэг
        /// </summary>
        public long? ItemPickGroupPkId { get; set; }

        /// <summary>
        /// Эхэлэх цаг
        /// </summary>
        public string BeginTime { get; set; }

        /// <summary>
        /// Дуусах цаг
        /// </summary>
        public string EndTime { get; set; }

        /// <summary>
        /// Үнэ хувиар бодогдох хөнгөлөлт
        /// </summary>
        public decimal DiscountPercent { get; set; }

        /// <summary>
        /// Үнэ дүнгээр бодогдох хөнгөлөлт
        /// </summary>
        public decimal DiscountAmount { get; set; }

        /// <summary>
        /// Тоогоор бодогдох хөнгөлөлт
        /// </summary>
        public decimal DiscountQty { get; set; }

        /// <summary>
        /// DayOfWeek, BeginTime and EndTime are free strings; nothing here checks their format or
        /// that the end comes after the begin.
        /// </summary>
        public string DayOfWeek { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// The Id and Name strings sit beside the matching PkId filters; nothing here keeps the two
        /// in step.
        /// </summary>
        public string BrandId { get; set; }

        public string BrandName { get; set; }

        public string WarehouseId { get; set; }

        public string WarehouseName { get; set; }

        public string ItemCategoryId { get; set; }

        public string ItemCategoryName { get; set; }

        public string ItemGroup { get; set; }

        public DiscountTemplateLine()
        {
        }

    }
}
