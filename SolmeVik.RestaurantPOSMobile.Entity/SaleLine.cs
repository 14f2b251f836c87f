/*
 * Holds one line of a sale: item identity, quantities, prices, discounts, VAT and city-tax
 * amounts, kitchen, bar and waiter progress, service staff, refunds, loyalty and UPoint values.
 * Most members are plain properties. The logic lies in HasVat and HasCityTax, which remember the
 * first non-empty value ever assigned, and ClearTaxCleared, which resets TaxCleared and restores
 * both flags to those remembered values. IsTimeStatus is derived from IsTime and IsTimeEnd and
 * ignores writes.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.POS.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class SaleLine : BaseAuditableEntity, IStatusable, ISaleLine, IPOSSaleLine
    {
        public DateTime DocumentDate { get; set; }
        public long DocumentPkId { get; set; }
        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemType { get; set; }
        public string ItemPrintName { get; set; }
        public string ItemNote { get; set; }
        /// <summary>
        /// Price, Amount, VatAmount, PayAmount and the other amounts are stored values; nothing in
        /// this class computes them from Qty or the discount fields.
        /// </summary>
        public decimal Qty { get; set; }
        public decimal BasePrice { get; set; }
        public decimal BasePriceNonVat { get; set; }
        public decimal Price { get; set; }
        public decimal UnitCost { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal BaseAmount { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountNonVat { get; set; }
        public decimal AmountVat { get; set; }
        public decimal PayAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        public decimal FeeItemPercent { get; set; }

        /// <summary>
        /// Holds the first non-empty value assigned to HasVat. Once set, no later assignment
        /// changes it, so it is the restore point for ClearTaxCleared.
        /// </summary>
        private string lastHasVat = string.Empty;
        /// <summary>
        /// Starts as an empty string, so HasVat reads "" rather than null before any assignment.
        /// </summary>
        private string hasVat = string.Empty;
        public string HasVat
        {
            get
            {
                return hasVat;
            }
            set
            {
                // Trace: set "Y" while lastHasVat is empty, and both fields become "Y"; set "N"
                // next, and hasVat becomes "N" but lastHasVat stays "Y". A null or empty first
                // assignment leaves lastHasVat empty, so the next value is still captured.
                if (string.IsNullOrEmpty(lastHasVat))
                {
                    lastHasVat = value;
                }
                hasVat = value;
            }
        }
        /// <summary>
        /// Same capture rule as lastHasVat, applied to HasCityTax.
        /// </summary>
        private string lastHasCityTax = string.Empty;
        private string hasCityTax = string.Empty;
        public string HasCityTax
        {
            get
            {
                return hasCityTax;
            }
            set
            {
                if (string.IsNullOrEmpty(lastHasCityTax))
                {
                    lastHasCityTax = value;
                }
                hasCityTax = value;
            }
        }
        public string IsPrintToKitchen { get; set; }
        public decimal PrintedQty { get; set; }
        public string VatpsCategoryId { get; set; }
        public string Measure { get; set; }
        public string HasModifier { get; set; }
        public long? ModifierPkId { get; set; }
        public decimal FreeQty { get; set; }
        public int TicketId { get; set; }
        public long? ParentPkId { get; set; }
        public long? MainItemPkId { get; set; }
        public int GuestId { get; set; } = 0;
        public decimal TotalCost { get; set; }
        public decimal ProfitAmount { get; set; }
        public decimal ItemDiscount { get; set; }
        public decimal CardDiscount { get; set; }
        public decimal CardAddedBonus { get; set; }
        public decimal CardUsedBonus { get; set; }
        public decimal ItemAddedBonus { get; set; }
        public decimal ItemUsedBonus { get; set; }
        public decimal VoucherQty { get; set; }
        public string IsUseDiscount { get; set; }
        public long? PrinterPkId { get; set; }
        public string IsTime { get; set; }
        public string IsTimeEnd { get; set; }
        public string HasBonus { get; set; }
        public string UseBonus { get; set; }
        public string ItemTypes { get; set; }
        public long? CookerPkId { get; set; }
        public string CookerItemStatus { get; set; }
        public DateTime? CookerBeginDate { get; set; }
        public DateTime? CookerEndDate { get; set; }
        public long? BarmentPkId { get; set; }
        public string BarmenItemStatus { get; set; }
        public DateTime? BarmentBeginDate { get; set; }
        public DateTime? BarmentEndDate { get; set; }
        public long? WaiterPkId { get; set; }
        public string WaiterItemStatus { get; set; }
        public DateTime? WaiterEndDate { get; set; }

        /// <summary>
        /// Sets TaxCleared to false and writes the remembered first values back through the
        /// setters, undoing later changes to both flags. The remembered fields are already
        /// non-empty then, so the setters leave them alone. If nothing non-empty was ever assigned,
        /// both flags become "" and the next assignment is still captured.
        /// </summary>
        public void ClearTaxCleared()
        {
            TaxCleared = false;
            HasVat = lastHasVat;
            HasCityTax = lastHasCityTax;
        }
        public long? KitchenPkId { get; set; }
        public long? ServiceEmployeePkId { get; set; }
        public string ServiceEmployeeId { get; set; }
        public string ServiceEmployeeName { get; set; }
        public long? POSPkId { get; set; }
        public string IsChooseServiceEmployee { get; set; }
        public string Status { get; set; }
        public string Barcode { get; set; }
        public decimal RefundedQty { get; set; }
        public decimal RefundedAmount { get; set; }

        public string ItemCategoryName { get; set; }
        public decimal VoucherDiscount { get; set; }
        public decimal UsedVoucher { get; set; }
        public decimal OtherDiscount { get; set; }
        public decimal PromotionAmount { get; set; }
        /// <summary>
        /// Only ClearTaxCleared in this class changes it; setting it true does not itself alter
        /// HasVat or HasCityTax.
        /// </summary>
        public bool TaxCleared { get; set; }
        public string ReasonName { get; set; }

        /// <summary>
        /// Returns IsTimeEnd only when IsTime equals EntityValue.YES, otherwise an empty string.
        /// The empty setter drops any assigned value, so a write to this property has no effect.
        /// </summary>
        public string IsTimeStatus { get { return IsTime == EntityValue.YES ? IsTimeEnd : string.Empty; } set {} }

        public string TaxPayerInfo { get; set; }
        public string TaxBillNo { get; set; }
        public decimal WholePrice { get; set; }
        public long? LoyaltyDiscountPolicyLinePkId { get; set; }
        public decimal CardDiscountPercent { get; set; }
        public decimal BonusCardPercent { get; set; }
        public decimal UsedUPoint { get; set; }
        public decimal MerchantUPoint { get; set; }
        public decimal BankUPoint { get; set; }
        public decimal ManufacturerUPoint { get; set; }
        public decimal ItemUPoint { get; set; }
        public decimal UnitItemUPoint { get; set; }
        public decimal TotalUPoint { get; set; }
        public string HasUPoint { get; set; }
    }
}
