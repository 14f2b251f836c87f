/*
 * Bundles one Organization, Company, Employee and Item with a CardQr string; each reference stays
 * null until it is set.
 */
namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class AdditionalModel
    {
        public Organization Organization { get; set; }
        public Company Company { get; set; }
        public Employee Employee { get; set; }
        public Item Item { get; set; }
        public string CardQr { get; set; }
    }
}
