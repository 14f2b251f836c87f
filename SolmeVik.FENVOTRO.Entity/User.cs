/*
 * Describes a user account on top of the info base class: login credentials, failure counters,
 * lock and expiry settings, display order, picture, status and an optional user group key. Values
 * are only stored, and no counting, locking or expiry logic runs in this class.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

// 사용자
namespace SolmeVik.FENVOTRO.Entity
{
    public class User : BaseInfoEntity, Common.Interfaces.IStatusable
    {
        /// <summary>
        /// Int16 counters hold at most 32767, and an unchecked increment past that wraps to -32768.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Int16 _authFailedCount;
        /// <summary>
        /// Null means no expiry date is stored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Nullable<DateTime> _expireDate;
        /// <summary>
        /// The lock and never-expire flags are strings, not bools, and their accepted values are
        /// not checked here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _isLocked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _isNeverExpire;
        /// <summary>
        /// The password and the encrypted password sit in separate fields, and setting one does not
        /// update the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _password;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Int16 _pwdFailedCount;
        /// <summary>
        /// The sort order is also Int16, so it shares the 32767 ceiling.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Int16 _sequence;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _status;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _picture;
        /// <summary>
        /// Null when the user has no group key.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Nullable<long> _userGroupPkId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _encryptPassword;

        // 인증 실패 횟수
        public Int16 AuthFailedCount { get => _authFailedCount; set { if (_authFailedCount == value) return; _authFailedCount = value; } }
        // 계정 만료 일자
        public Nullable<DateTime> ExpireDate { get => _expireDate; set => _expireDate = value; }
        // 계정 잠금 여부
        public string IsLocked { get => _isLocked; set { if (_isLocked == value) return; _isLocked = value; } }
        // 계정 영구 사용 여부
        public string IsNeverExpire { get => _isNeverExpire; set => _isNeverExpire = value; }
        // 암호
        public string Password { get => _password; set { if (_password == value) return; _password = value; } }
        // 암호 실패 횟수
        public Int16 PwdFailedCount { get => _pwdFailedCount; set { if (_pwdFailedCount == value) return; _pwdFailedCount = value; } }
        // 정렬 순서
        public Int16 Sequence { get => _sequence; set => _sequence = value; }
        // 상태
        public string Status { get => _status; set => _status = value; }
        // 사진
        public string Picture { get => _picture; set { if (_picture == value) return; _picture = value; } }
        // 그룹 코드
        public Nullable<long> UserGroupPkId { get => _userGroupPkId; set => _userGroupPkId = value; }

        // 암호화된 Password
        public string EncryptedPassword { get => _encryptPassword; set => _encryptPassword = value; }
    }
}
