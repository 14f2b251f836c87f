/*
 * Links one user to one role by numeric keys and keeps its own created date, creator and status
 * fields. It derives from BaseEntity and also implements the primary-key, entity and status
 * interfaces.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

// 사용자 권한
namespace SolmeVik.FENVOTRO.Entity
{
    public class UserRole : BaseEntity, Common.Interfaces.IPrimaryKeyEntity, Common.Interfaces.IEntity, Common.Interfaces.IStatusable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _userPkId;
        /// <summary>
        /// Both keys default to 0 until set, and duplicate user and role pairs are not prevented by
        /// this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _rolePkId;
        /// <summary>
        /// Nullable, so a role assignment can lack a creation date, and nothing here fills it in
        /// automatically.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime? _createdDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _createdBy;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _status;

        // 사용자 코드
        public long UserPkId { get => _userPkId; set => _userPkId = value; }
        // 권한 코드
        public long RolePkId { get => _rolePkId; set { if (_rolePkId == value) return; _rolePkId = value; } }
        // 생성 일자
        public DateTime? CreatedDate { get => _createdDate; set => _createdDate = value; }
        // 생성자
        public string CreatedBy { get => _createdBy; set => _createdBy = value; }
        // 상태
        public string Status { get => _status; set => _status = value; }
    }
}
