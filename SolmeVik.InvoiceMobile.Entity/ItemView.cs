/*
 * Flattened list row for an item that adds customer id and name, item group id and category name
 * to the item's own keys, type, barcode, VAT flag and prices. Unlike on Item, SalePrice here is
 * decimal, and ItemCategoryPkId may be null.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class ItemView : BaseInfoEntity, IListViewInfo
    {
        public string Barcode { get; set; }
        public string Type { get; set; }
        public long OrganizationPkId { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public long ItemGroupPkId { get; set; }
        public string ItemGroupId { get; set; }
        public long? ItemCategoryPkId { get; set; }
        public string ItemCategoryName { get; set; }
        public string HasVat { get; set; }
        public decimal BasePrice { get; set; }
        public decimal SalePrice { get; set; }
        public bool IsClicked { get; set; }
    }
}
