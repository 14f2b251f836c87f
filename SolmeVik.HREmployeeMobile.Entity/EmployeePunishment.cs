/*
 * Punishment record for one employee, linked by EmployeePkId. It carries an optional type, date
 * and taken action, plus an attached file kept as raw bytes with its name, type and size.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeePunishment : BaseAuditableEntity
    {
        public Int64 EmployeePkId { set; get; }
        public Int64? PunishmentTypePkId { set; get; }
        public string PunishmentTypeName { set; get; }
        public DateTime? PunishedDate { set; get; }
        public string Punishment { set; get; }
        public string TakenAction { set; get; }
        public string FileName { set; get; }
        public string FileType { set; get; }
        public Int64? FileSize { set; get; }
        /// <summary>
        /// Nothing here keeps FileSize in step with the length of this array.
        /// </summary>
        public Byte[] FileData { set; get; }
        [NotMapped]
        public string Status { set; get; }
    }
}
