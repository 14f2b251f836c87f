/*
 * Ledger line for an employee's account, holding beginning, debit, credit and ending figures in
 * two sets, an Fc-suffixed set and a plain set, plus a computed label.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeePayRecLineModel {
        public Int64 DocumentPkId { get; set; }
        public DateTime? DocumentDate { get; set; }
        public String DocumentNumber { get; set; }
        public String DocumentDesc { get; set; }
        public Int64 AccountId { get; set; }
        public String AccountName { get; set; }
        public String AccountType { get; set; }
        public String CustomerId { get; set; }
        public String CustomerName { get; set; }
        public Decimal BegBalFc { get; set; }
        public Decimal BegBal { get; set; }
        public Decimal DebitAmtFc { get; set; }
        public Decimal DebitAmt { get; set; }
        public Decimal CreditAmtFc { get; set; }
        public Decimal CreditAmt { get; set; }
        public Decimal EndAmtFc { get; set; }
        public Decimal EndAmt { get; set; }

        public Decimal EndBalFc { get; set; }
        public Decimal EndBal { get; set; }

        public Decimal CustomerEndBal { get; set; }

        /// <summary>
        /// With no date, the label is just DocumentDesc. Otherwise it is the date as yyyy-MM-dd
        /// with literal hyphens, then " / ", then the description, so a null description leaves a
        /// trailing " / ".
        /// </summary>
        [NotMapped]
        public string DocumentDescAndDate { get { return (DocumentDate == null ? "" : DocumentDate?.ToString("yyyy-MM-dd") + " / ") + DocumentDesc; } }

    }
}
