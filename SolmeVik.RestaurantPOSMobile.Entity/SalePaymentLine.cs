/*
 * Holds one payment applied to a sale document, linked by DocumentPkId, with payment type,
 * optional customer and bank keys, card and trace references, settlement flag and amounts. Amount,
 * PayAmount and ChangeAmount are stored separately; nothing here derives one from another.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class SalePaymentLine : BaseAuditableEntity, ISalePaymentLine, IPOSSalePaymentLine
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
        public string IsSettled { get; set; }
        public string Status { get; set; }

        public bool IsMChatUpdate { get; set; }
    }
}
