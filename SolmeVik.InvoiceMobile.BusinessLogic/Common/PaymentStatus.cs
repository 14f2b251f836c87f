/*
 * Single-letter codes for an invoice's payment state, with ALL as a filter value meaning every
 * state.
 */
namespace SolmeVik.InvoiceMobile.BusinessLogic.Common
{
    public class PaymentStatus
    {
        public const string PAID = "P";
        public const string SAVED = "S";
        public const string SENT = "D";
        public const string CANCELLED = "C";
        public const string ALL = "ALL";
    }
}
