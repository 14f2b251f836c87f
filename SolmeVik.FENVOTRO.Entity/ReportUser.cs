/*
 * Links a report to a user by their numeric keys and records how that user sees the report. It
 * keeps a view order number, a view type string and a status, on top of the auditable base class.
 */
using SolmeVik.FENVOTRO.Common;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.FENVOTRO.Entity
{
    public class ReportUser : BaseAuditableEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _reportPkId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _userPkId;
        /// <summary>
        /// The view order defaults to 0 when unset. Duplicate orders across rows are not prevented
        /// here, so any sorting by it needs its own tie-break.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _viewOrder;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _viewType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _status;

        public long ReportPkId { get => _reportPkId; set { if (_reportPkId == value) return; _reportPkId = value; } }
        public long UserPkId { get => _userPkId; set { if (_userPkId == value) return; _userPkId = value; } }
        public int ViewOrder { get => _viewOrder; set { if (_viewOrder == value) return; _viewOrder = value; } }
        public string ViewType { get => _viewType; set { if (_viewType == value) return; _viewType = value; } }
        public string Status { get => _status; set { _status = value; } }
    }
}
