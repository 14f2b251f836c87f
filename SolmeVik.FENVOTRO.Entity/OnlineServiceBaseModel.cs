/*
 * Holds one request record as plain settable properties with no logic or validation, so the key
 * starts at zero and every string starts null until assigned.
 */
namespace SolmeVik.FENVOTRO.Entity
{
    public class OnlineServiceBaseModel
    {
        public long PkId { get; set; }
        public string RegistryNumber { get; set; }
        public string Systems { get; set; }
        public string RequestEmployeeName { get; set; }
        public string RequestEmployeePhone { get; set; }
        public string RequestEmployeeViberPhone { get; set; }
        public string RequestEmployeePosition { get; set; }
        public string TeamViewerId { get; set; }
        public string TeamViewerPassword { get; set; }
        /// <summary>
        /// The reason is kept twice, once as a string identifier and once as free text.
        /// </summary>
        public string ReasonId { get; set; }
        public string ReasonText { get; set; }
        public string HardwareId { get; set; }
    }
}
