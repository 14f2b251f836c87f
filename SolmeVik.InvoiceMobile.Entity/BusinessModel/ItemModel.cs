/*
 * Standalone item model that combines catalogue data (group, measure, brand, prices, barcode) with
 * line values such as Qty, Amount and the discount fields. Nothing in it is derived:
 * DiscountPrice, DiscountPercent and DiscountAmount are stored separately, so keeping them
 * consistent is up to the code that sets them.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class ItemModel
    {
        public long PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string ViewId { get; set; }
        public long ItemGroupPkId { get; set; }
        public long MeasurePkId { get; set; }
        public string ItemName { get; set; }
        public string ItemGroup { get; set; }
        public string Type { get; set; }
        public decimal Amount { get; set; }
        public decimal Qty { get; set; }
        public decimal BasePrice { get; set; }
        public decimal SalePrice { get; set; }
        public long CustomerPkId { get; set; }
        public string ActiveStatus { get; set; }
        /// <summary>
        /// A decimal here, while Item and ItemLine keep Barcode as a string, so converting "0123"
        /// gives 123 and drops the leading zero.
        /// </summary>
        public decimal Barcode { get; set; }
        public string Brand { get; set; }
        public string HasVat { get; set; }
        public decimal DiscountPrice { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
    }
}
