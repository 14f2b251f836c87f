/*
 * Catalogue item of an organization with a group, an optional category, brand, type, prices, a VAT
 * flag, quantity, amounts and a barcode. Status is a public field, unlike the other members.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class Item : BaseInfoEntity, IListViewInfo
    {
        public string Status;
        public string ViewId { get; set; }
        public long ItemGroupPkId { get; set; }
        public long? ItemCategoryPkId { get; set; }
        public long BrandPkId { get; set; }
        public string Type { get; set; }
        public decimal BasePrice { get; set; }
        /// <summary>
        /// A string, while BasePrice here and SalePrice on ItemModel and ItemView are decimal, so
        /// copying between them needs parsing or formatting.
        /// </summary>
        public string SalePrice { get; set; }
        public decimal Amount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal AmountNonVat { get; set; }
        public decimal Qty { get; set; }
        public long OrganizationPkId { get; set; }
        public string Barcode { get; set; }
        public string ActiveStatus { get; set; }
        public string HasVat { get; set; }
        public bool IsClicked { get; set; }
    }
}
