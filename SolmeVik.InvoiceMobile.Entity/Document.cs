/*
 * Generic document header on BaseAuditableEntity that serves both as an IDocumentListModel row and
 * as an IStatusable object.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class Document : BaseAuditableEntity, IDocumentListModel, IStatusable
    {
        public string DocumentType { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentNumberSeriesId { get; set; }
        public string DocumentDesc { get; set; }
        public string BatchId { get; set; }
        /// <summary>
        /// Alias for the inherited PkId: both names read and write the same value, so setting
        /// DocumentPkId to 5 makes PkId 5.
        /// </summary>
        public long DocumentPkId { get => PkId; set => PkId = value; }
        public DateTime OldDocumentDate { get; set; }
        public string Status { get; set; }
    }
}
