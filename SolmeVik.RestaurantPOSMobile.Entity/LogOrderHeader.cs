/*
 * Order header record for a log, holding table, staff, customer, tax bill, payment split,
 * discount, bonus, gift and pager fields as plain properties. Every field here also appears on
 * OrderHeader. It lacks the guest breakdown, order type, kitchen status, candy and voucher data
 * and the staff names. It has no computed members. Only Status is excluded from database mapping.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class LogOrderHeader : BaseDocumentEntity, IDocumentListModel
    {
        public long? RestaurantPkId { get; set; }

        public string RestaurantName { get; set; }

        public long? POSPkId { get; set; }

        public string TaxPayerId { get; set; }

        public long? CustomerPkId { get; set; }

        public long? TablePkId { get; set; }

        /// <summary>
        /// HallPkId is a non-nullable long while TablePkId is nullable, so an unset hall reads as 0
        /// rather than null.
        /// </summary>
        public long HallPkId { get; set; }

        public string TableName { get; set; }

        public string HallName { get; set; }

        public string TableId { get; set; }

        public long? CashierPkId { get; set; }

        public string CashierId { get; set; }

        public long? WaiterPkId { get; set; }

        public string WaiterId { get; set; }

        public string CustomerName { get; set; }

        public long BillNumber { get; set; }

        public string ShippingAddress { get; set; }

        public string ShippingName { get; set; }

        public string ShippingPhone { get; set; }

        public string TaxBillNo { get; set; }

        public string TaxCustomerType { get; set; }

        public string TaxCustomerId { get; set; }

        public DateTime? TaxBillDate { get; set; }

        /// <summary>
        /// Totals, tax and payment amounts are stored decimals that default to 0. Nothing here sums
        /// them from lines or checks that cash, bank and loan add up to the pay amount.
        /// </summary>
        public decimal TotalAmount { get; set; }

        public decimal TotalBaseAmount { get; set; }

        public decimal TotalPayAmount { get; set; }

        public decimal TotalAmountNonVat { get; set; }

        public decimal ItemDiscountPercent { get; set; }

        public decimal CardDiscountPercent { get; set; }

        public decimal VatAmount { get; set; }

        public decimal CityTaxAmount { get; set; }

        public decimal TotalDiscountAmount { get; set; }

        public decimal CashAmount { get; set; }

        public decimal BankAmount { get; set; }

        public decimal LoanAmount { get; set; }

        public decimal TotalItemQty { get; set; }

        public decimal TotalItemCount { get; set; }

        public int GuestQty { get; set; }

        public string OrderStatus { get; set; }

        public decimal TotalItemDiscount { get; set; }

        public decimal TotalCardDiscount { get; set; }

        /// <summary>
        /// Card and item bonuses are kept as separate added and used totals; no member here nets
        /// them against each other.
        /// </summary>
        public decimal TotalCardAddedBonus { get; set; }

        public decimal TotalCardUsedBonus { get; set; }

        public decimal TotalItemAddedBonus { get; set; }

        public decimal TotalItemUsedBonus { get; set; }

        public string CardId { get; set; }

        public string CardCustomerName { get; set; }

        public decimal GiftUsed { get; set; }

        public DateTime? CheckInDate { get; set; }

        public long? PagerPkId { get; set; }

        public string PagerId { get; set; }

        /// <summary>
        /// Status is [NotMapped], so it is excluded from database mapping and is not stored with
        /// the log row.
        /// </summary>
        [NotMapped]
        public string Status { get; set; }
    }
}
