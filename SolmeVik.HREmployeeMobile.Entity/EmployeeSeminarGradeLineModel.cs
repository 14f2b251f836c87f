/*
 * Display row for one grade line, carrying the same line reference, grade and note as
 * SeminarGradeLine plus type and line names, with an unmapped Status for the shared status
 * contract.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeSeminarGradeLineModel :  IStatusable  {
        public Int64 SeminarGradeLinePkId { get; set; }
        public Int64 LinePkId { get; set; }  // Дүн оноосон тестийн мөр
        public String Note { get; set; }         // Тайлбар
        public Decimal Grade { get; set; }    // Дүн
        public String TypeName { get; set; }    // Төрөл
        public String LineName { get; set; }
        public String LineTableName { get; set; }
        [NotMapped]
        public string Status { get; set; }
    }
}
