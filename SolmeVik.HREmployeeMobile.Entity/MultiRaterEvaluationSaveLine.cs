/*
 * One property score within a saved evaluation document, linked by DocumentPkId and the template.
 * The property key and the value are optional, so a line can exist without a score.
 */
using SolmeVik.FENVOTRO.Common;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MultiRaterEvaluationSaveLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public long DocumentPkId { get; set; }
        public long MultiRaterTemplatePkId { get; set; }
        public long? MultiRaterPropertyPkId { get; set; }
        public string MultiRaterPropertyName { get; set; }
        public decimal? MultiRaterEvaluationValue { get; set; }

        [NotMapped]
        public string Status { set; get; }
    }
}
