/*
 * Carries one payment row combining a bank reference, a customer reference and an amount; every
 * field is a plain settable property with no checks or defaults.
 */
namespace SolmeVik.RetailMobile.Entity
{
    public class BankPaymentModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public long? BankPkId { get; set; }
        public string BankId { get; set; }
        public string BankName { get; set; }
        public string PaymentType { get; set; }
        public long? CustomerPkId { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public decimal Amount { get; set; }
        public string IsPayment { get; set; }
    }
}
