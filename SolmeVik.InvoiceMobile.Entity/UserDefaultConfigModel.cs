/*
 * Per-user default settings covering config type, a customer-edit flag, an optional default
 * customer, mobile device details, week and day configuration, a bank account id and an optional
 * revenue account key. IsEditCustomer, WeekConfig and DayConfig are strings rather than typed
 * values.
 */
namespace SolmeVik.InvoiceMobile.Entity
{
    public class UserDefaultConfigModel
    {
        public long UserPkId { get; set; }
        public string ConfigType { get; set; }
        public string IsEditCustomer { get; set; }
        public long? CustomerPkId { get; set; }
        public long? MobilePkId { get; set; }
        public string IMEI { get; set; }
        public string Phone { get; set; }
        public string WeekConfig { get; set; }
        public string DayConfig { get; set; }
        public string MobileNumber { get; set; }
        public string BankAccountId { get; set; }
        public long? SalesRevenueAccountPkId { get; set; }
    }
}
