/*
 * Flat row describing one decision document for list display: decision type, optional validity
 * period, employee counts, attached file and audit values. DecisionInfo is the only computed
 * value.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class DecisionListModel {
        public Int64 DocumentPkId { get; set; }
        public String DocumentNumber { get; set; }
        public String DocumentDesc { get; set; }
        public String DocumentType { get; set; }
        public DateTime DocumentDate { get; set; }
        public String HasAttachedFile { get; set; }

        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// The type key is nullable, so a row can exist without a decision type, and DecisionInfo
        /// then shows an empty name slot.
        /// </summary>
        public Int64? DecisionTypePkId { get; set; }
        public String DecisionTypeId { get; set; }
        public String DecisionTypeName { get; set; }

        public Int32 EmployeeCount { get; set; }
        public Int32 InvestigateEmployeeCount { get; set; }


        public String FileName { get; set; }
        public String FileType { get; set; }

        public DateTime? CreatedDate { get; set; }
        public String CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public String ModifiedBy { get; set; }

        /// <summary>
        /// Read-only label of number, type name and DocumentDate. An unset DocumentDate prints as
        /// DateTime.MinValue, and the date separator follows the current culture.
        /// </summary>
        [NotMapped]
        public string DecisionInfo
        {
            get
            {
                return $"{DocumentNumber} - {DecisionTypeName} /{DocumentDate.ToString("yyyy/MM/dd")}/";
            }
        }

    }
}
