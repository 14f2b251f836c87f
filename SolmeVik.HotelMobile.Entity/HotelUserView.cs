/*
 * User record with a login id, name, password fields, group, lock and expiry settings, failure
 * counters, picture and location. It inherits the auditable base and implements the info-entity
 * interface itself, so Id and Name are declared here.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    /// <summary>
    /// Хэрэглэгчийн мэдээлэл
    /// </summary>
    public class HotelUserView : BaseAuditableEntity, IStatusable, IInfoEntity, IListViewInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string EncryptedPassword { get; set; }
        public long UserGroupPkId { get; set; }
        public short? Sequence { get; set; }
        public string IsLocked { get; set; }
        /// <summary>
        /// Нэвтэрч оролдсон тоо
        /// </summary>
        public short? AuthFailedCount { get; set; }
        /// <summary>
        /// Нууц үгээ солих хувилбарын тоо
        /// </summary>
        public short? PwdFailedCount { get; set; }
        /// <summary>
        /// ExpireDate may be null; IsNeverExpire is a separate string flag stored beside it.
        /// </summary>
        public DateTime? ExpireDate { get; set; }
        public string IsNeverExpire { get; set; }
        public string Picture { get; set; }
        public int? HardwareQty { get; set; }
        public long? LocationPkId { get; set; }
        public string LocationName { get; set; }
        /// <summary>
        /// Status and IsClicked are NotMapped and held in memory only.
        /// </summary>
        [NotMapped]
        public string Status { get; set; }
        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
