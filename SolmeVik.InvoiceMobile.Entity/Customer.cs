/*
 * Customer record with registry, VAT and citizenship flags held as strings, contact details,
 * coordinates and three optional location keys (AimagPkId, SoumPkId, KhorooPkId). OrganizationPkId
 * is nullable here, whereas CustomerGroupPkId is a plain long that reads 0 when unset.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class Customer : BaseInfoEntity, IListViewInfo
    {
        public string ViewId { get; set; }
        public string LastName { get; set; }
        public string RegistryNumber { get; set; }
        public string IsCitizen { get; set; }
        public long? OrganizationPkId { get; set; }
        public string IsVatPayer { get; set; }
        public string CustomerType { get; set; }
        public long CustomerGroupPkId { get; set; }
        public string ActiveStatus { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Typed long?, so only whole numbers fit here, unlike the decimal? coordinates on Aimag.
        /// </summary>
        public long? Latitude { get; set; }
        public long? Longitude { get; set; }
        public long? AimagPkId { get; set; }
        public long? SoumPkId { get; set; }
        public long? KhorooPkId { get; set; }
        public bool IsClicked { get; set; }
        /// <summary>
        /// A public field, not a property, unlike the other members of this class.
        /// </summary>
        public string Status;
    }
}
