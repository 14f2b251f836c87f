/*
 * One KPI property line of an evaluation document, linked by DocumentPkId. It holds KPIPercent,
 * the actual percent and the actual value as separate stored decimals, and nothing here derives
 * one from another.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class KPIEvaluationLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public Int64 DocumentPkId { set; get; }
        public Int64 KPIPropertyPkId { set; get; }
        public string KPIPropertyId { set; get; }
        public string KPIPropertyName { set; get; }
        public decimal KPIPercent { set; get; }
        public decimal ActualPercent { set; get; }
        public decimal ActualValue { set; get; }
        /// <summary>
        /// PropertyDescription is unmapped, so it lives only in memory and is never saved.
        /// </summary>
        [NotMapped]
        public string PropertyDescription { set; get; }
        [NotMapped]
        public string Status { set; get; }
    }
}
