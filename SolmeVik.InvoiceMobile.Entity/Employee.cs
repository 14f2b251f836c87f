/*
 * Employee record with names, registry number, contact details and signature image bytes, where
 * OrganizationPkId is optional. Status is a public field rather than a property, unlike the rest
 * of the class.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class Employee : BaseInfoEntity, IListViewInfo
    {
        public string Status;
        public string LastName { get; set; }
        public string RegistryNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public byte[] Signature { get; set; }
        public long? OrganizationPkId { get; set; }
        public bool IsClicked { get; set; }
    }
}
