/*
 * Holds the details of one user notification on top of the auditable base class. These are the
 * recipient key and token, topic and batch identifiers, a system name and server key, the title,
 * body and URL, link targets for view controllers and activities, iOS and Android menu ids, an
 * icon, a parameter string, and status and seen flags. Every value is a plain stored property,
 * with no sending or validation logic.
 */
using SolmeVik.FENVOTRO.Common;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.FENVOTRO.Entity
{
    public class UserNotificationLog : BaseAuditableEntity, Common.Interfaces.IStatusable
    {
        /// <summary>
        /// Nullable, so a row can be stored without a user key. Nothing here requires the user key,
        /// token or topic to be present.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long? _userPkId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _token;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _topicId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _batchId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _systemName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _serverKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _body;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _title;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _url;
        /// <summary>
        /// View-controller and activity links, like the iOS and Android menu ids, are stored side
        /// by side, and no field is derived from another.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _viewControllerLink;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _activityLink;
        /// <summary>
        /// The parameter is kept as one free-form string, and any structure inside it is left to
        /// whoever reads it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _parameter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _icon;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _iosMenuId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _androidMenuId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _status;
        /// <summary>
        /// The seen flag is a string, not a bool, and stays null until set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _isSeen;

        public long? UserPkId { get => _userPkId; set => _userPkId = value; }
        public string Token { get => _token; set => _token = value; }
        public string TopicId { get => _topicId; set { if (_topicId == value) return; _topicId = value; } }
        public string BatchId { get => _batchId; set => _batchId = value; }
        public string SystemName { get => _systemName; set { if (_systemName == value) return; _systemName = value; } }
        public string ServerKey { get => _serverKey; set { if (_serverKey == value) return; _serverKey = value; } }
        public string Body { get => _body; set => _body = value; }
        public string Title { get => _title; set => _title = value; }
        public string Url { get => _url; set { if (_url == value) return; _url = value; } }
        public string ViewControllerLink { get => _viewControllerLink; set => _viewControllerLink = value; }
        public string ActivityLink { get => _activityLink; set => _activityLink = value; }
        public string Parameter { get => _parameter; set => _parameter = value; }
        public string Icon { get => _icon; set => _icon = value; }
        public string IOSMenuId { get => _iosMenuId; set { if (_iosMenuId == value) return; _iosMenuId = value; } }
        public string AndroidMenuId { get => _androidMenuId; set => _androidMenuId = value; }
        public string Status { get => _status; set => _status = value; }
        public string IsSeen { get => _isSeen; set { if (_isSeen == value) return; _isSeen = value; } }
    }
}
