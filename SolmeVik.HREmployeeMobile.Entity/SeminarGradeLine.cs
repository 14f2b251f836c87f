/*
 * Stored grade for one employee on one line of a seminar document, where the line is identified by
 * key and table name. Status is not mapped and lives only in memory.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class SeminarGradeLine : BaseAuditableEntity,  IStatusable {
        public Int64 DocumentPkId { get; set; }  // Сургалтын хуваарь
        public Int64 LinePkId { get; set; }  // Дүн оноосон тестийн мөр
        public String LineTableName { get; set; }
        public Int64 EmployeePkId { get; set; }
        public Decimal Grade { get; set; }    // Дүн
        public String Note { get; set; }         // Тайлбар
        [NotMapped]
        public string Status { get; set; }
    }
}
