/*
 * Bank account record tied to an organization: OrganizationPkId is a plain long that reads 0 when
 * unset, while BankPkId may be null.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class BankAccount : BaseInfoEntity, IListViewInfo
    {
        public long? BankPkId { get; set; }
        public long OrganizationPkId { get; set; }
        public bool IsClicked { get; set; }
    }
}
