/*
 * Holds one line of a sale. It records an item with its barcode and measure, quantity, prices and
 * amounts with and without VAT, discounts, bonuses and UPoint values, plus seller, department,
 * warehouse, tax payer, batch and account keys. Besides IStatusable it implements ISaleLine and
 * IPOSSaleLine, so the same object can be passed to both the common sale code and the POS code.
 * DocumentPkId holds the key of its document. The class has no logic, so every derived figure must
 * be filled in by whoever builds the line.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.POS.Interfaces;
using System;

namespace SolmeVik.RetailMobile.Entity
{
    public class SaleLine : BaseAuditableEntity, IStatusable, ISaleLine, IPOSSaleLine
    {
        public long DocumentPkId { get; set; }
        public DateTime DocumentDate { get; set; }
        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemPrintName { get; set; }
        public string ItemType { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// The Old item fields hold a second item's key, code and names beside the current item.
        /// They are nullable or strings, so a line with no old item leaves them null.
        /// </summary>
        public long? OldItemPkId { get; set; }
        public string OldItemId { get; set; }
        public string OldItemName { get; set; }
        public string OldItemPrintName { get; set; }
        public long? MeasureGroupPkId { get; set; }
        /// <summary>
        /// BaseMeasureQty is a non-nullable decimal and reads 0 when unset, while the measure keys
        /// next to it read null.
        /// </summary>
        public long? BaseMeasurePkId { get; set; }
        public decimal BaseMeasureQty { get; set; }
        public long? MeasurePkId { get; set; }
        public string MeasureId { get; set; }
        public string MeasureName { get; set; }
        public string VatpsCategoryId { get; set; }
        public long? DepartmentPkId { get; set; }
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public long? WarehousePkId { get; set; }
        public decimal Qty { get; set; }
        public decimal VoucherQty { get; set; }
        /// <summary>
        /// Prices and amounts come in VAT-inclusive and NonVat forms, such as BasePrice with
        /// BasePriceNonVat and Amount with AmountNonVat. The class does not derive one from the
        /// other, so both must be set together.
        /// </summary>
        public decimal BasePrice { get; set; }
        public decimal Price { get; set; }
        public decimal PriceNonVat { get; set; }
        public decimal UnitCost { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal BaseAmount { get; set; }
        public decimal BaseAmountNonVat { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountNonVat { get; set; }
        public decimal AmountVat { get; set; }
        public decimal PayAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        /// <summary>
        /// HasVat, HasCityTax and the other Has, Is and Use flags on this line are strings, not
        /// bools.
        /// </summary>
        public string HasVat { get; set; }
        public string HasCityTax { get; set; }
        /// <summary>
        /// PrintedQty is nullable, so "not set" stays distinct from a printed quantity of 0.
        /// </summary>
        public decimal? PrintedQty { get; set; }
        public decimal TotalCost { get; set; }
        public decimal ProfitAmount { get; set; }
        public decimal WholePrice { get; set; }
        /// <summary>
        /// Item, card and voucher discounts and bonuses are stored separately from DiscountAmount
        /// and PromotionAmount. Nothing here adds them together.
        /// </summary>
        public decimal ItemDiscount { get; set; }
        public decimal CardDiscountPercent { get; set; }
        public decimal BonusCardPercent { get; set; }
        public decimal CardDiscount { get; set; }
        public decimal VoucherDiscount { get; set; }
        public decimal CardAddedBonus { get; set; }
        public decimal CardUsedBonus { get; set; }
        public decimal ItemAddedBonus { get; set; }
        public decimal ItemUsedBonus { get; set; }
        public decimal UsedVoucher { get; set; }
        public long? SellerPkId { get; set; }
        public string SellerId { get; set; }
        public string SellerName { get; set; }
        public string IsPromotionItem { get; set; }
        public decimal PromotionAmount { get; set; }
        public decimal PromotionPercent { get; set; }
        public string UseBonus { get; set; }
        public string HasBonus { get; set; }
        public string SerialNo { get; set; }
        public long? DiscountTemplatePkId { get; set; }
        public long? ItemPriceChannelPkId { get; set; }
        public string VatType { get; set; }
        public long? TaxPayerPkId { get; set; }
        public string TaxPayerName { get; set; }
        public string TaxPayerTaxId { get; set; }
        public long? BatchPkId { get; set; }
        public string IsUseDiscount { get; set; }
        public string IsHandByDiscount { get; set; }
        public long? LoyaltyDiscountPolicyLinePkId { get; set; }
        /// <summary>
        /// Every account key on this line is nullable, unlike InventoryLine, where AccountPkId is
        /// non-nullable.
        /// </summary>
        public long? AccountPkId { get; set; }
        public long? CostAccountPkId { get; set; }
        public long? SalesRevenueAccountPkId { get; set; }
        public long? SalesPromotionAccountPkId { get; set; }
        /// <summary>
        /// UPoint is split into merchant, bank, manufacturer and item parts, with a per-unit item
        /// value and a total. The total is stored as given, not summed from the parts here.
        /// </summary>
        public decimal UsedUPoint { get; set; }
        public decimal MerchantUPoint { get; set; }
        public decimal BankUPoint { get; set; }
        public decimal ManufacturerUPoint { get; set; }
        public decimal ItemUPoint { get; set; }
        public decimal UnitItemUPoint { get; set; }
        public decimal TotalUPoint { get; set; }
        public string HasUPoint { get; set; }
        public string Status { get; set; }
        public long? ItemInventoryAccountPkId { get; set; }
        public decimal FreeQty { get; set; }
        public decimal OtherDiscount { get; set; }
        public string Measure { get; set; }
        public decimal BasePriceNonVat { get; set; }
        public decimal ItemPriceChannelPrice { get; set; }
    }
}
