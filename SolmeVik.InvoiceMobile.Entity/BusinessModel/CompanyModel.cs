/*
 * Standalone company model, not derived from BaseInfoEntity, so it declares its own PkId, Id and
 * Name. IsVatPayer and ActiveStatus are strings rather than booleans, so callers compare them to
 * fixed values. Logo and FinancialStamp hold raw image bytes, and UserPkId holds a user key.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class CompanyModel
    {
        public long PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string RegistryNumber { get; set; }
        public string Mobile { get; set; }
        public string IsVatPayer { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public byte[] Logo { get; set; }
        public byte[] FinancialStamp { get; set; }
        public long UserPkId { get; set; }
        public string ActiveStatus { get; set; }
    }
}
