/*
 * Flat read model of a customer with identity, contact and status strings, plus two nullable end
 * amounts that stay null when no value is supplied, so null there differs from zero.
 */
namespace SolmeVik.RetailMobile.Entity
{
    public class CustomerView
    {      
        public long PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }        
        public string LastName { get; set; }
        public string RegistryNumber { get; set; }
        public string CustomerType { get; set; }
        public string IsCitizen { get; set; }
        
        public string ActiveStatus { get; set; }
        public string Address { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }

        public decimal? ApEndAmt { get; set; }
        public decimal? ArEndAmt { get; set; }
    }
}
