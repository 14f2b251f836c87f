/*
 * Company record that adds contact details, the registry number and management names to the base
 * info fields.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class Company : BaseInfoEntity, IStatusable
    {
        public string Address { get; set; }
        public string DirectorName { get; set; }
        public string GeneralAccountantName { get; set; }
        public string FaxNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string PostBoxNumber { get; set; }
        public string RegistryNumber { get; set; }
        /// <summary>
        /// Unlike Bank, Status here has no NotMapped attribute, so it is not excluded from mapping.
        /// </summary>
        public string Status { get; set; }
    }
}
