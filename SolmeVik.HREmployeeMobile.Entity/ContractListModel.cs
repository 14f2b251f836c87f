/*
 * Flat row describing one contract document for list display: document fields, contract type and
 * state, validity period, attached file details and audit values. ContractInfo is the only
 * computed value; every other property is set by whoever fills the row.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class ContractListModel {
        public Int64 DocumentPkId { get; set; }
        public String DocumentNumber { get; set; }
        public String DocumentDesc { get; set; }
        public String DocumentType { get; set; }
        public String DocumentTypeName { get; set; }
        public DateTime DocumentDate { get; set; }
        public Int64 ContractTypePkId { get; set; }
        public String ContractTypeId { get; set; }
        public String ContractTypeName { get; set; }
        public String ContractState { get; set; }
        public String HasEndDate { get; set; }
        public String FileName { get; set; }
        public String FileType { get; set; }

        public DateTime BeginDate { get; set; }
        public DateTime? EndDate { get; set; }


        public String HasAttachedFile { get; set; }

        public DateTime? CreatedDate { get; set; }
        public String CreatedBy { get; set; }


        /// <summary>
        /// Builds the label on each read from number, type name and date, and a null part leaves an
        /// empty slot. The '/' in a custom date format is the culture's date separator, so the date
        /// shows as a four-digit year with a two-digit month and day joined by that separator.
        /// </summary>
        [NotMapped]
        public string ContractInfo
        {
            get
            {
                return $"{DocumentNumber} - {DocumentTypeName} /{DocumentDate.ToString("yyyy/MM/dd")}/";
            }
        }


    }
}
