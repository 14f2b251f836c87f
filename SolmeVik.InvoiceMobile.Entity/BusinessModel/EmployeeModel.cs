/*
 * Standalone employee model with its own PkId, Id, names, contact details and Signature image
 * bytes; unlike the Employee entity, it has no OrganizationPkId.
 */
namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class EmployeeModel
    {
        public long PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string RegistryNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public byte[] Signature { get; set; }
    }
}
