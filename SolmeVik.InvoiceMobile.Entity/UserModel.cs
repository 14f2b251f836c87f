/*
 * User model that carries mobile number, several password fields including an encrypted one, the
 * registering system name, phone, a short Sequence, personal and company details, and audit
 * stamps. IsCitizen is a bool here while Customer.IsCitizen is a string, so mapping between them
 * needs conversion. CreatedDate and ModifiedDate are nullable.
 */
using System;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class UserModel
    {
        public long PkId { get; set; }
        public string Mobile { get; set; }
        public string Password { get; set; }
        public string AppPassword { get; set; }
        public string ReAppPassword { get; set; }
        public string RegisterSystemName { get; set; }
        public string PhoneNumber { get; set; }
        public string EncryptedPassword { get; set; }
        public short Sequence { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string CompanyName { get; set; }
        public string RegistryNumber { get; set; }
        public string Email { get; set; }
        public bool IsCitizen { get; set; }
        public string IsVatPayer { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
