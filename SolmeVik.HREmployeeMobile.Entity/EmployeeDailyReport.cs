/*
 * Daily work report written by one employee, built on the document base with a free-text
 * description; its Status is not mapped.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeDailyReport : BaseDocumentEntity, IStatusable {
        public Int64 EmployeePkId { get; set; }
        public String Description { get; set; }
        [NotMapped]
        public string Status { get; set; }
    }
}
