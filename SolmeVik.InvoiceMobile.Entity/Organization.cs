/*
 * Organization record with registry number, financial-stamp and logo images, a user key, a
 * password, contact details and a VAT flag held as a string. Status is NotMapped and therefore not
 * stored with the other properties.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class Organization : BaseInfoEntity, IListViewInfo, IStatusable
    {
        public string RegistryNumber { get; set; }
        public byte[] FinancialStamp { get; set; }
        public byte[] Logo { get; set; }
        public long UserPkId { get; set; }
        public string Password { get; set; }
        public string Mobile { get; set; }
        public string IsVatPayer { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public bool IsClicked { get; set; }
        [NotMapped]
        public string Status { get; set; }
    }
}
