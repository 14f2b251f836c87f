/*
 * One line of a restaurant order. It holds the item, quantities, prices, discounts, taxes and
 * bonuses, and the cooker, bar and waiter progress with their timestamps. It links to its header
 * by DocumentPkId and by the OrderHeader reference, and implements IPOSSaleLine. Amounts are
 * stored values; only MakerPkId and ItemStatusName are computed, and MakerPkId ignores
 * assignments.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.POS.Interfaces;
using System;

namespace SolmeVik.RestaurantPOS
{
    /// <summary>
    /// Захиалгын дэлгэрэнгүй
    /// </summary>
    public class OrderLine : BaseAuditableEntity, IPOSSaleLine
    {

        /// <summary>
        /// Захиалгын нэмэрт дугаар
        /// </summary>
        public long DocumentPkId { get; set; }

        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Барааны нэмэрт дугаар
        /// </summary>
        public long ItemPkId { get; set; }

        public string ItemId { get; set; }

        public string ItemName { get; set; }

        public string ItemPrintName { get; set; }

        /// <summary>
        /// Захиалгын мэдээлэл
        /// </summary>
        public string ItemNote { get; set; }

        /// <summary>
        /// Барааны тоо
        /// </summary>
        public decimal Qty { get; set; }

        /// <summary>
        /// Барааны энэ үеийн үндсэн үнэ
        /// </summary>
        public decimal BasePrice { get; set; }

        /// <summary>
        /// BasePriceNonVat, AmountNonVat and AmountVat are separate stored fields. Nothing in this
        /// class keeps them consistent with BasePrice, Amount or VatAmount.
        /// </summary>
        public decimal BasePriceNonVat { get; set; }

        /// <summary>
        /// Борлуулж байгаа үнэ
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Үнийн хувиар хэмжигдэх хөнгөлөлт
        /// </summary>
        public decimal DiscountPercent { get; set; }

        /// <summary>
        /// Үнийн дүнгээр хэмжигдэх хөнгөлөлт
        /// </summary>
        public decimal DiscountAmount { get; set; }
        /// <summary>
        /// Үндсэн дүн = BasePrice * Qty
        /// </summary>
        public decimal BaseAmount { get; set; }
        /// <summary>
        /// Дүн
        /// </summary>
        public decimal Amount { get; set; }

        public decimal AmountNonVat { get; set; }

        /// <summary>
        /// Төлсөн дүн
        /// </summary>
        public decimal PayAmount { get; set; }

        /// <summary>
        /// НӨАТ
        /// </summary>
        public decimal VatAmount { get; set; }

        /// <summary>
        /// НХАТ
        /// </summary>
        public decimal CityTaxAmount { get; set; }

        /// <summary>
        /// HasVat, HasCityTax and IsPrintToKitchen are string flags, not booleans, like the
        /// same-named fields on ItemView.
        /// </summary>
        public string HasVat { get; set; }

        public string HasCityTax { get; set; }

        public string IsPrintToKitchen { get; set; }

        /// <summary>
        /// Хэвлэгдсэн тоо
        /// </summary>
        public decimal PrintedQty { get; set; }

        public string HasModifier { get; set; }

        public long? ModifierPkId { get; set; }

        public decimal FreeQty { get; set; }

        public int TicketId { get; set; }

        public long? ParentPkId { get; set; }

        public long? MainItemPkId { get; set; }

        public string VatpsCategoryId { get; set; }

        public string Measure { get; set; }

        public int GuestId { get; set; }

        public decimal ItemDiscount { get; set; }

        public decimal CardDiscount { get; set; }

        public decimal CardAddedBonus { get; set; }

        public decimal CardUsedBonus { get; set; }

        public decimal ItemAddedBonus { get; set; }

        public decimal ItemUsedBonus { get; set; }

        public string IsUseDiscount { get; set; }

        public long? PrinterPkId { get; set; }

        public string IsTime { get; set; }

        public string IsTimeEnd { get; set; }

        public string HasBonus { get; set; }

        public string UseBonus { get; set; }

        public string ItemTypes { get; set; }

        public long? CookerPkId { get; set; }

        /// <summary>
        /// ItemStatusName reads CookerItemStatus through ItemStatus.GetName, so it is expected to
        /// hold "N", "B", "D" or "F". BarmenItemStatus and WaiterItemStatus are not interpreted in
        /// this class.
        /// </summary>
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

        public decimal FeeItemPercent { get; set; }

        public long? KitchenPkId { get; set; }

        public bool IsSaleLine { get; set; }

        /// <summary>
        /// Returns CookerPkId when it holds a non-zero value, otherwise BarmentPkId, which may
        /// itself be null or 0. For example, cooker 0 and barman 7 give 7, while cooker 5 and
        /// barman 7 give 5. The setter is empty, so to change the result set CookerPkId or
        /// BarmentPkId instead.
        /// </summary>
        public long? MakerPkId
        {
            get
            {
                if (CookerPkId != null && CookerPkId != 0)
                {
                    return CookerPkId;
                }
                else
                {
                    return BarmentPkId;
                }
            }
            set
            {

            }
        }

        public string Status { get; set; }

        public string Barcode { get; set; }

        public decimal OtherDiscount { get; set; }

        public decimal PromotionAmount { get; set; }

        public decimal VoucherDiscount { get; set; }

        public decimal AmountVat { get; set; }

        public decimal UsedVoucher { get; set; }

        public bool TaxCleared { get; set; }

        public string ReasonName { get; set; }

        public string TaxPayerInfo { get; set; }

        public string TaxBillNo { get; set; }

        /// <summary>
        /// Navigation to the header; DocumentPkId is a separate long, and this class does not keep
        /// the two in step.
        /// </summary>
        public OrderHeader OrderHeader { get; set; }

        /// <summary>
        /// Uses only CookerItemStatus; a null or unknown code yields an empty string.
        /// </summary>
        public string ItemStatusName
        {
            get
            {
                return ItemStatus.GetName(CookerItemStatus);
            }
        }
        public decimal WholePrice { get; set; }

        public OrderLine()
        {

        }
    }
}
