/*
 * Bundles the database target with the logged-in user and the calling device's identity in one
 * settable object.
 */
using SolmeVik.FENVOTRO.Common.Utils;

namespace SolmeVik.FENVOTRO.Common
{
    public class DbConnectionInfo
    {
        public string Database { get; set; }

        public string LoggedUserId { get; set; }

        /// <summary>
        /// The explicit null initializers match the defaults; the nullable key keeps an unknown
        /// user distinct from key zero.
        /// </summary>
        public long? LoggedUserPkId { get; set; } = null;

        public string ProviderType { get; set; } = null;

        public string Server { get; set; } = null;

        public string SystemName { get; set; } = null;

        public string HardwareId { get; set; } = null;

        public string PhoneNumber { get; set; } = null;

        public string OSName { get; set; } = null;

        public string NotificationToken { get; set; } = null;
    }
}
