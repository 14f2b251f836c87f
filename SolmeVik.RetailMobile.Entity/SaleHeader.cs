/*
 * Header of a sale document. It extends BaseDocumentEntity with a bill number, customer and
 * shipping details, retail, cashier and POS keys, tax-bill data, totals, the payment split, and
 * loyalty balances for card and item bonus, EPos points, candy, UPoint and Bsb. It implements
 * IDocumentListModel by mapping three members of that interface onto its own document properties,
 * so a header can be placed directly in a document list. Its Status string goes with IStatusable.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RetailMobile.Entity
{
    public class SaleHeader : BaseDocumentEntity,IDocumentListModel, IStatusable
    {
        /// <summary>
        /// BillNumber is non-nullable, so a sale whose bill number is not set reads 0.
        /// </summary>
        public long BillNumber { get; set; }
        public long? CustomerPkId { get; set; }
        public string CustomerName { get; set; }
        public string ShippingName { get; set; }
        public string ShippingPhone { get; set; }
        public string ShippingAddress { get; set; }
        /// <summary>
        /// The retail, cashier and POS keys are nullable, so "not set" is null and stays distinct
        /// from a key of 0.
        /// </summary>
        public long? RetailPkId { get; set; }
        public long? CashierPkId { get; set; }
        public long? POSPkId { get; set; }
        public string TaxBillNo { get; set; }
        public DateTime? TaxBillDate { get; set; }
        public string TaxStatus { get; set; }
        public string TaxPayerId { get; set; }
        public string TaxCustomerType { get; set; }
        public string TaxCustomerId { get; set; }
        public string TaxCustomerName { get; set; }
        /// <summary>
        /// Totals are non-nullable decimals that default to 0; TotalRefundedAmount below is the
        /// only nullable amount in the class.
        /// </summary>
        public decimal TotalBaseAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalPayAmount { get; set; }
        public decimal TotalAmountNonVat { get; set; }
        public decimal TotalAmountVat { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public string LoyaltyType { get; set; }
        public decimal ItemDiscountPercent { get; set; }
        public decimal CardDiscountPercent { get; set; }
        public decimal BonusCardPercent { get; set; }
        public decimal VatAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        /// <summary>
        /// Cash, bank, loan, voucher and gift amounts are separate columns for the payment split.
        /// This class computes no sum across them and does not compare them with TotalPayAmount.
        /// </summary>
        public decimal CashAmount { get; set; }
        public decimal BankAmount { get; set; }
        public decimal LoanAmount { get; set; }
        public decimal VoucherAmount { get; set; }
        public decimal GiftAmount { get; set; }
        public decimal TotalItemQty { get; set; }
        public decimal TotalItemCount { get; set; }
        public decimal? TotalRefundedAmount { get; set; }
        public decimal TotalItemDiscount { get; set; }
        public decimal TotalCardDiscount { get; set; }
        public decimal TotalVoucherDiscount { get; set; }
        public decimal TotalCardAddedBonus { get; set; }
        public decimal TotalCardUsedBonus { get; set; }
        public decimal TotalItemAddedBonus { get; set; }
        public decimal TotalItemUsedBonus { get; set; }
        /// <summary>
        /// Each loyalty scheme (EPos points, candy, UPoint, Bsb) keeps its own added, used or
        /// balance columns, so all of them sit side by side on one header.
        /// </summary>
        public decimal TotalEPosAddedPoint { get; set; }
        public decimal TotalEPosUsedPoint { get; set; }
        public decimal GiftUsed { get; set; }
        public string CardId { get; set; }
        public string CardCustomerName { get; set; }
        public long? SellerPkId { get; set; }
        public decimal VatpsAmount { get; set; }
        public decimal TotalPromotionAmount { get; set; }
        public long? ItemPriceChannelPkId { get; set; }
        /// <summary>
        /// TaxIsBatch, like the other flags here, is a string rather than a bool.
        /// </summary>
        public string TaxIsBatch { get; set; }
        public decimal TotalAddedCandy { get; set; }
        public decimal TotalUsedCandy { get; set; }
        public string CandyId { get; set; }
        public decimal CandyPercent { get; set; }
        public DateTime? UPointBillDate { get; set; }
        public decimal TotalUsedUPoint { get; set; }
        public decimal TotalBankUPoint { get; set; }
        public decimal TotalManufacturerUPoint { get; set; }
        public decimal TotalManufacturerItemsUPoint { get; set; }
        public decimal TotalItemUPoint { get; set; }
        public decimal TotalUPoint { get; set; }
        public decimal MerchantUPoint { get; set; }
        public decimal BsbBonusAccum { get; set; }
        public decimal BsbPayAmount { get; set; }
        public decimal BsbPointAccum { get; set; }
        public decimal BsbPointUsed { get; set; }
        public decimal BsbPointBalance { get; set; }
        public string UPointReceiptId { get; set; }
        public string UPointBillNumber { get; set; }
        public string Status { get; set; }
        public string TaxQRData { get; set; }
        public string TaxLottery { get; set; }
        public string StoreName { get; set; }
        public string CompanyName { get; set; }

        /// <summary>
        /// These explicit implementations route reads and writes made through IDocumentListModel to
        /// the class's own DocumentDate, DocumentType and DocumentDesc, so list code and document
        /// code see the same values.
        /// </summary>
        DateTime IDocumentListModel.DocumentDate { get => DocumentDate; set => DocumentDate = value; }
        string IDocumentListModel.DocumentType { get => DocumentType; set => DocumentType = value; }
        string IDocumentListModel.DocumentDesc { get => DocumentDesc; set => DocumentDesc = value; }
    }
}
