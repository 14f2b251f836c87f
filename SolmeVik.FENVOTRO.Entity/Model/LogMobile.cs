/*
 * Holds one log entry: its date, an identifier, the log text, the user's key and a status string.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class LogMobile : BaseAuditableEntity, IStatusable
    {
        public DateTime LogDate { get; set; }
        public string LogId { get; set; }
        public string Log { get; set; }
        public long LogUserPkId { get; set; }
        public string Status { get; set; }
    }
}
