/*
 * Log entry for a generated QR code tied to a hardware id, with an optional valid date.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class GeneratedQRCodeLog : BaseAuditableEntity
    {
        public string HardwareId { get; set; }
        public DateTime? ValidDate { get; set; }
        /// <summary>
        /// IsValid is a string flag, not a bool.
        /// </summary>
        public string IsValid { get; set; } 
        [NotMapped]
        public string Status { set; get; }
    }
}
