/*
 * Brand record tied to one organization through a non-nullable OrganizationPkId.
 */
using SolmeVik.FENVOTRO.Common;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class Brand : BaseInfoEntity
    {
        public long OrganizationPkId { get; set; }
    }
}
