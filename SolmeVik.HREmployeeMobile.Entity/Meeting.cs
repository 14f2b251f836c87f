/*
 * Meeting document for an organization, with a note, an optional type and a status string. Begin
 * and end times are kept as strings, so no time parsing or ordering check happens here.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Meeting : BaseDocumentEntity, IStatusable
    {
        public Int64 OrganizationPkId { set; get; } 
        public string Note { set; get; }
        public string BeginTime { set; get; }
        public string EndTime { set; get; }
        public string MeetingStatus { set; get; }
        public Int64? MeetingTypePkId { set; get; }
        [NotMapped]
        public string Status { set; get; }
    }
}
