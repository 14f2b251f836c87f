/*
 * One evaluated value of a statistic property within a dated document, with a computed label.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class StatisticEvaluationListModel {
        public long DocumentPkId { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentDesc { get; set; }

        public DateTime DocumentDate { get; set; }
        public long StatisticPropertyPkId { get; set; }

        public string StatisticPropertyId { get; set; }

        public string StatisticPropertyName { get; set; }

        public decimal EvaluationValue { get; set; }
        /// <summary>
        /// Number, then " - ", then the date as year, month and day joined by the culture's date
        /// separator; a null number leaves only " - " and the date.
        /// </summary>
        [NotMapped]
        public string DocumentNumberAndDate { get { return DocumentNumber + " - " + DocumentDate.ToString("yyyy/MM/dd"); } }
    }
}
