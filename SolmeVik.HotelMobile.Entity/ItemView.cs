/*
 * Item list row that adds the measure's text id and name to the item keys and prices. It has no
 * Status, and IsClicked carries no NotMapped attribute here, unlike on Item.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class ItemView : BaseInfoEntity, IListViewInfo
    {
        public long? ItemGroupPkId { get; set; }
        public long? MeasurePkId { get; set; }
        public string MeasureId { get; set; }
        /// <summary>
        /// Барааны Id
        /// </summary>
        public string ViewId { get; set; }
        public string MeasureName { get; set; }
        public long? MeasureGroupPkId { get; set; }
        public long? InventoryAccountPkId { get; set; }
        public decimal SalePrice { get; set; }
        public decimal BasePrice { get; set; }
        public bool IsClicked { get; set; }
    }
}
