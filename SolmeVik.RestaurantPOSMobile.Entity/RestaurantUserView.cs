/*
 * Holds a restaurant user's record on top of BaseInfoEntity: password, sequence, failure counters,
 * lock and expiry settings, group, type and status. All members are plain settable properties.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class RestaurantUserView : BaseInfoEntity, IStatusable
    {
        public string Password { get; set; }
        public short Sequence { get; set; }
        public short AuthFailedCount { get; set; }
        public short PwdFailedCount { get; set; }
        public string IsLocked { get; set; }
        /// <summary>
        /// Nullable, so a user may have no expiry date; nothing here checks it against
        /// IsNeverExpire.
        /// </summary>
        public DateTime? ExpireDate { get; set; }
        public string IsNeverExpire { get; set; }
        public long? UserGroupPkId { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
    }
}
