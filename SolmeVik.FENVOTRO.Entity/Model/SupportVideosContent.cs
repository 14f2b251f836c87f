/*
 * Models support video content and access records for it. SupportVideosContent keeps a video's
 * link, creator, system, module and a duration in hours, minutes and seconds, and exposes two
 * computed display strings whose setters discard writes. SupportVideosContentAccessModel links a
 * token, IP address and hardware id to a video key with created and expiry times.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class SupportVideosContent : BaseInfoEntity
    {
        public long? VideoContentGroupPkId { get; set; }
        public long? CreatorEmployeePkId { get; set; }
        public string CreatorEmployeeName { get; set; }
        public long? CustomerPkId { get; set; }
        public long? SystemPkId { get; set; }
        public string SystemName { get; set; }
        public long? ModulePkId { get; set; }
        public string Link { get; set; }
        public short DurationHour { get; set; }
        public short DurationMinut { get; set; }
        public short DurationSecond { get; set; }

        public string ModuleName { get; set; }
        public string MenuId { get; set; }
        public string FormId { get; set; }
        
        public string ShowContent
        {
            get { return "Show Content"; }
            set { }
        }

        public string Duration
        {
            // For 1, 5 and 30 this yields "1 h 5 m 30 s"; parts are not carried over, so 75
            // minutes stays "75 m".
            get { return $"{DurationHour} h {DurationMinut} m {DurationSecond} s"; }
            set { }
        }

    }

    public class SupportVideosContentAccessModel
    {
        public long PkId { get; set; }
        public string Token { get; set; }
        public long? VideoContentPkId { get; set; }
        public string IpAddress { get; set; }
        public string HardwareId { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public System.DateTime? ExpiredDate { get; set; }
        
    }

    
}
