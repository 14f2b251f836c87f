/*
 * Flattened bank-account row that carries the bank name, bank Id and company name next to the same
 * keys as BankAccount, for use as an IListViewInfo item; BankPkId may be null, OrganizationPkId
 * may not.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class BankAccountView : BaseInfoEntity, IListViewInfo
    {
        public string BankName { get; set; }
        public string BankId { get; set; }
        public string CompanyName { get; set; }
        public long OrganizationPkId { get; set; }
        public long? BankPkId { get; set; }
        public bool IsClicked { get; set; }
    }
}
