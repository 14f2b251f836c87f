/*
 * Header document of a multi-rater evaluation for one organization and department, with a document
 * status.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MultiRaterEvaluationHeader : BaseDocumentEntity, IStatusable
    {
        public Int64 OrganizationPkId { set; get; }
        public Int64 DepartmentPkId { set; get; }
        public string DocumentStatus { set; get; }
        /// <summary>
        /// Ties the Document navigation to the key property named DocumentPkId.
        /// </summary>
        [ForeignKey("DocumentPkId")]
        public virtual Document Document { get; set; }
        [NotMapped]
        public string Status { set; get; }
    }
}
