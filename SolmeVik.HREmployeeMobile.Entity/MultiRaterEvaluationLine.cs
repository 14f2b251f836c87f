/*
 * One employee row in a multi-rater evaluation document, linked by DocumentPkId. It holds
 * organization, department, position and template data and an average value.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MultiRaterEvaluationLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public Int64 DocumentPkId { set; get; }
        public Int64 OrganizationPkId { set; get; }
        public string OrganizationName { set; get; }
        public Int64? DepartmentPkId { set; get; }
        public string DepartmentName { set; get; }
        public Int64? PositionPkId { set; get; }
        public string PositionName { set; get; }
        public Int64 EmployeePkId { set; get; }
        public string EmployeeId { set; get; }
        public string EmployeeName { set; get; }
        public Int64? MultiRaterTemplatePkId { set; get; }
        public string MultiRaterTemplateName { get; set; }
        /// <summary>
        /// This count is stored as a string, not a number.
        /// </summary>
        public string EvaluateEmployeesCount { set; get; }
        /// <summary>
        /// AverageValue is nullable, so a row with no average reads null rather than 0.
        /// </summary>
        public decimal? AverageValue { set; get; }

        /// <summary>
        /// Status, ImageUrl and the two key fields below are unmapped, so they are never saved. The
        /// two keys read 0 until set.
        /// </summary>
        [NotMapped]
        public string Status { set; get; }
        [NotMapped]
        public string ImageUrl { set; get; }
        [NotMapped]
        public Int64 MultiRaterSaveHeaderPkId { set; get; }
        [NotMapped]
        public Int64 HeaderPkId { set; get; }
    }
}
