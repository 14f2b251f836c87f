/*
 * Stores one parameter value for a report on top of the auditable base class. It holds the
 * report's numeric key, the parameter's numeric key and text identifier, the value itself as a
 * string, and a status string.
 */
using SolmeVik.FENVOTRO.Common;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.FENVOTRO.Entity
{
    public class ReportParameterValue : BaseAuditableEntity, Common.Interfaces.IStatusable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _reportPkId;
        /// <summary>
        /// The parameter is kept both as a numeric key and as a string identifier, and nothing here
        /// keeps the two consistent with each other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _parameterPkId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _parameterId;
        /// <summary>
        /// The value is always text, whatever type the parameter has, so any parsing is left to the
        /// reader.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _parameterValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _status;

        public long ReportPkId { get => _reportPkId; set { if (_reportPkId == value) return; _reportPkId = value; } }
        public long ParameterPkId { get => _parameterPkId; set { _parameterPkId = value; } }
        public string ParameterId { get => _parameterId; set { if (_parameterId == value) return; _parameterId = value; } }
        public string ParameterValue { get => _parameterValue; set { _parameterValue = value; } }
        public string Status { get => _status; set { _status = value; } }
    }
}
