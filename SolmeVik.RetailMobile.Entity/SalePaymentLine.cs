/*
 * Holds one payment on a sale document: its type, bank and card details, amount, amount paid and
 * change. It also derives a display label from the payment type.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    public class SalePaymentLine : BaseAuditableEntity, IStatusable
    {
        public long DocumentPkId { get; set; }
        public long? CustomerPkId { get; set; }
        public long? BankPkId { get; set; }
        public string BankName { get; set; }
        public string CardId { get; set; }
        public string PaymentType { get; set; }
        public decimal Amount { get; set; }
        public decimal PayAmount { get; set; }
        public decimal ChangeAmount { get; set; }
        public string TraceNo { get; set; }
        public string DbRef { get; set; }
        public long? CardTypePkId { get; set; }
        public string CardFullId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Only the exact text CASH or LOAN gets a fixed label. Any other value, including null,
        /// falls through to the bank label: type CARD with BankName X shows Банк(X), and a null
        /// BankName shows Банк().
        /// </summary>
        public string PaymentTypeDesc =>
            PaymentType switch
            {
                "CASH" => "Бэлэн",
                "LOAN" => "Зээл",
                _ => $"Банк({BankName})",
            };

        public string Name { get; set; }
        public string Value { get; set; }
        public string IsPayment { get; set; }
    }
}
