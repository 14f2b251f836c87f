/*
 * Holds one sale document's header: who served, cashed and delivered it, table and hall, tax-bill
 * data, totals, cash, bank and loan amounts, guest counts, and loyalty, candy and UPoint values.
 * Nearly every member is a plain settable property. The only logic is the TaxStatusDesc mapping
 * and the explicit interface members, which route the document date, type and description to the
 * inherited BaseDocumentEntity values. The class implements several shared interfaces, so renaming
 * or retyping a property one of them requires stops it compiling.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.POS.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class SaleHeader : BaseDocumentEntity, IDocumentListModel, ISaleHeader, IPOSSaleHeader, IPOSLoyalty
    {
        /// <summary>
        /// Nullable keys like this one can be null when no related record is linked, so callers
        /// must check HasValue before use.
        /// </summary>
        public long? OrderDocumentPkId { get; set; }
        public long? CashierPkId { get; set; }
        public long? WaiterPkId { get; set; }
        public long? DeliveryManPkId { get; set; }
        public long? RestaurantPkId { get; set; }
        public long? POSPkId { get; set; }
        public string TaxPayerId { get; set; }
        public long? CustomerPkId { get; set; }
        public string DeliveryManId { get; set; }
        public string DeliveryManName { get; set; }
        public long? TablePkId { get; set; }
        /// <summary>
        /// Unlike TablePkId, this is a plain long, so a header with no hall reads 0 rather than
        /// null.
        /// </summary>
        public long HallPkId { get; set; }
        public string TableName { get; set; }
        public string TableId { get; set; }
        public string HallName { get; set; }

        public long BillNumber { get; set; }
        public string CashierId { get; set; }
        public string CashierName { get; set; }
        public string WaiterId { get; set; }
        public string WaiterName { get; set; }
        public string ShippingAddress { get; set; }
        public string ShippingName { get; set; }
        public string ShippingPhone { get; set; }
        public string TaxBillNo { get; set; }
        public string TaxCustomerType { get; set; }
        public string TaxCustomerId { get; set; }
        public string TaxCustomerName { get; set; }
        public DateTime? TaxBillDate { get; set; }
        /// <summary>
        /// Totals are stored values; nothing in this class computes them from lines or keeps them
        /// consistent with each other, so whoever builds the header must set them.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public decimal TotalBaseAmount { get; set; }
        public decimal TotalPayAmount { get; set; }
        public decimal TotalAmountNonVat { get; set; }
        public decimal TotalAmountVat { get; set; }
        public decimal VatAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        /// <summary>
        /// Cash, bank and loan amounts are independent; no code here checks that they add up to
        /// TotalPayAmount.
        /// </summary>
        public decimal CashAmount { get; set; }
        public decimal BankAmount { get; set; }
        public decimal LoanAmount { get; set; }
        public decimal TotalItemQty { get; set; }
        public decimal TotalItemCount { get; set; }
        /// <summary>
        /// Nullable, so null (nothing recorded) stays distinct from a refund of zero.
        /// </summary>
        public decimal? TotalRefundedAmount { get; set; }
        public string TaxStatus { get; set; }
        /// <summary>
        /// Getter returns the first display string only when TaxStatus is exactly "Y", and the
        /// second for anything else, including null. The setter ignores both display strings and
        /// writes any other value into TaxStatus. So writing the displayed text back leaves
        /// TaxStatus unchanged, while writing "Y" sets TaxStatus to "Y".
        /// </summary>
        public string TaxStatusDesc { get { return TaxStatus == "Y" ? "Илгээгдсэн" : "Илгээгдээгүй"; } set { if (value != "Илгээгдсэн" && value != "Илгээгдээгүй") TaxStatus = value; } }

        public decimal ItemDiscountPercent { get; set; }
        public decimal CardDiscountPercent { get; set; }
        /// <summary>
        /// Guest counts are separate ints; nothing here ties GuestQty to the adult, child, foreign
        /// or other breakdowns.
        /// </summary>
        public int GuestQty { get; set; }
        public int GuestForeingQty { get; set; } = 0;
        public int GuestAdultQty { get; set; }
        public int GuestChildQty { get; set; } = 0;
        public int GuestAdultWomenQty { get; set; } = 0;
        public int GuestShowQty { get; set; } = 0;
        public decimal TotalItemDiscount { get; set; }
        public decimal TotalCardDiscount { get; set; }
        public decimal TotalCardAddedBonus { get; set; }
        public decimal TotalCardUsedBonus { get; set; }
        public decimal TotalItemAddedBonus { get; set; }
        public decimal TotalItemUsedBonus { get; set; }
        public decimal TotalEPosAddedPoint { get; set; }
        public decimal TotalEPosUsedPoint { get; set; }
        public string CardId { get; set; }
        public string CardCustomerName { get; set; }
        public decimal GiftUsed { get; set; }
        public DateTime? CheckInDate { get; set; }
        public DateTime? CheckOutDate { get; set; }
        public long? ManagerPkId { get; set; }
        public string ManagerId { get; set; }
        public string ManagerName { get; set; }
        public string OrderType { get; set; }
        public string KitchenStatus { get; set; }
        public decimal TotalAddedCandy { get; set; }
        public decimal TotalUsedCandy { get; set; }
        public decimal CandyPercent { get; set; }
        public string CandyId { get; set; }
        public decimal HotelAmount { get; set; }
        public string RoomId { get; set; }
        public long? GuestKeyPkId { get; set; }
        public string GuestKeyId { get; set; }
        public string GuestKeyName { get; set; }
        public long? WifiPasswordPkId { get; set; }
        public string IsExpense { get; set; }
        public string CustomerName { get; set; }
        public string CustomerId { get; set; }
        public string StoreName { get; set; }
        public string Status { get; set; }
        public decimal VoucherAmount { get; set; }
        public decimal GiftAmount { get; set; }
        public decimal TotalVoucherDiscount { get; set; }
        public decimal TotalPromotionAmount { get; set; }
        public decimal BonusCardPercent { get; set; }
        public string LoyaltyType { get; set; }
        public decimal BonusBeginBalance { get; set; }
        public long? PagerPkId { get; set; }
        public string PagerId { get; set; }
        /// <summary>
        /// Not nullable, unlike CheckInDate or UPointBillDate, so these read DateTime.MinValue
        /// until set.
        /// </summary>
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime? UPointBillDate { get; set; }
        public decimal TotalUsedUPoint { get; set; }
        public decimal TotalBankUPoint { get; set; }
        public decimal TotalManufacturerUPoint { get; set; }
        public decimal TotalManufacturerItemsUPoint { get; set; }
        public decimal TotalItemUPoint { get; set; }
        public decimal TotalUPoint { get; set; }
        public decimal MerchantUPoint { get; set; }
        public string UPointReceiptId { get; set; }
        public string UPointBillNumber { get; set; }
        public string UPointCardId { get; set; }
        public decimal UPointBeginBal { get; set; }
        public decimal UPointEndBal { get; set; }
        public decimal TotalCardUserBonus { get; set; }

        /// <summary>
        /// Explicit implementations forward to the inherited BaseDocumentEntity members, so
        /// IDocumentListModel, IPOSSaleHeader and the base class all read and write one
        /// DocumentDate and one DocumentDesc. A description written through one interface is what
        /// the other returns.
        /// </summary>
        DateTime IDocumentListModel.DocumentDate { get => base.DocumentDate; set => base.DocumentDate = value; }
        string IDocumentListModel.DocumentType { get => base.DocumentType; set => base.DocumentType = value; }
        string IDocumentListModel.DocumentDesc { get => base.DocumentDesc; set => base.DocumentDesc = value; }
        string IPOSSaleHeader.DocumentDesc { get => base.DocumentDesc; set => base.DocumentDesc = value; }

        DateTime IPOSSaleHeader.DocumentDate { get => base.DocumentDate; set => base.DocumentDate = value; }
    }
}
