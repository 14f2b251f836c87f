/*
 * Saved evaluation document linking the header, the employee, the evaluated employee and the
 * template used, with an optional overall value. All four keys are required.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MultiRaterEvaluationSaveHeader : BaseDocumentEntity, IStatusable
    {
        public Int64 MultiRaterEvaluationHeaderPkId { set; get; }
        public Int64 EmployeePkId { set; get; }
        public Int64 EvaluateEmployeePkId { set; get; }
        public Int64 MultiRaterTemplatePkId { set; get; }
        public decimal? MultiRaterEvaluationValue { set; get; }
        /// <summary>
        /// Document navigation resolved through the key property named DocumentPkId.
        /// </summary>
        [ForeignKey("DocumentPkId")]
        public virtual Document Document { get; set; }
        [NotMapped]
        public string Status { set; get; }
    }
}
