/*
 * Company record that extends BaseInfoEntity with registry and tax identifiers, contact details,
 * and logo and financial-stamp images. Status carries the NotMapped attribute, so a mapper that
 * honours it, such as Entity Framework, leaves it out of the table, and its value lives only on
 * the loaded object.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class Company : BaseInfoEntity, IListViewInfo
    {
        public string RegistryNumber { get; set; }
        public string TaxCustomerId { get; set; }
        public string TaxCustomerName { get; set; }
        public string NDSHRegistryNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public byte[] Logo { get; set; }
        public byte[] FinancialStamp { get; set; }
        public bool IsClicked { get; set; }
        [NotMapped]
        public string Status { get; set; }
    }
}
