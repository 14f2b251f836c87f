/*
 * Carries one mobile license request: the user's role, device IMEI and phone, the chosen
 * connection's id, name and servers, and a status.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class MobileLicenseRequest : BaseInfoEntity, IStatusable
    {
        public string UserRole { get; set; }
        /// <summary>
        /// IsNewUser and IsLicensed are flags typed as strings; nothing here restricts their
        /// values.
        /// </summary>
        public string IsNewUser { get; set; }
        public string IMEI { get; set; }
        public string Phone { get; set; }
        public string ConnectionId { get; set; }
        public string ConnectionName { get; set; }
        public string AppServer { get; set; }
        public string DbServer { get; set; }
        public string DbName { get; set; }
        public string IsLicensed { get; set; }
        public string Status { get; set; }
    }
}
