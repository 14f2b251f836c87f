/*
 * Item document header on BaseDocumentEntity that holds totals, bank amount, paid and saved
 * states, due date, an optional bank and a serial number. Status is NotMapped, so it is not stored
 * with the rest.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class ItemHeader : BaseDocumentEntity, IStatusable, IDocumentListModel
    {
        public decimal TotalAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal BankAmount { get; set; }
        public string PaidStatus { get; set; }
        public DateTime DueDate { get; set; }
        public long? BankPkId { get; set; }
        public string SerialNo { get; set; }
        public string SavedStatus { get; set; }
        [NotMapped]
        public string Status { get; set; }
        /// <summary>
        /// These three explicit implementations meet IDocumentListModel by forwarding to the
        /// inherited DocumentDate, DocumentType and DocumentDesc, so both routes read and write the
        /// same value; the explicit members are reachable only through an IDocumentListModel
        /// reference.
        /// </summary>
        DateTime IDocumentListModel.DocumentDate { get => base.DocumentDate; set => base.DocumentDate = value; }
        string IDocumentListModel.DocumentType { get => base.DocumentType; set => base.DocumentType = value; }
        string IDocumentListModel.DocumentDesc { get => base.DocumentDesc; set => base.DocumentDesc = value; }
    }
}
