/*
 * Stock item record with a text id; group, measure, category and inventory account keys; and base
 * and sale prices. Status is mapped here, while IsClicked is NotMapped.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class Item : BaseInfoEntity, IStatusable, IListViewInfo
    {
        /// <summary>
        /// Барааны Id
        /// </summary>
        public string ViewId { get; set; }
        public long? ItemGroupPkId { get; set; }
        public long? MeasureGroupPkId { get; set; }
        public long? MeasurePkId { get; set; }
        public long? ItemCategoryPkId { get; set; }
        public long? InventoryAccountPkId { get; set; }
        /// <summary>
        /// BasePrice and SalePrice are independent stored values; nothing here derives one from the
        /// other.
        /// </summary>
        public decimal BasePrice { get; set; }
        public decimal SalePrice { get; set; }
        public string Status { get; set; }

        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
