/*
 * Document header shape that extends the auditable base with date, type, numbering, batch and
 * posting fields, and exposes its own key under a second name for the IDocumentListModel contract.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

using System;

namespace SolmeVik.RetailMobile.Entity
{
    public class BaseDocument : BaseAuditableEntity, IStatusable, IDocumentListModel
    {
        /// <summary>
        /// Aliases PkId, so setting either property changes both.
        /// </summary>
        public long DocumentPkId { set { PkId = (long)value; } get { return (long)PkId; } }     //Ширээний компьютерийн documentPkId нь энэ тухайн төхөөрөмжий өгөгдлийг хүлээж авах үед энэ талбарт утга оноож өгнө.
        public DateTime DocumentDate { get; set; }
        public string DocumentDesc { get; set; }
        public string DocumentType { get; set; }
        public string Status { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentNumberSeriesId { get; set; }
        public string BatchId { get; set; }
        public string DocumentStatus { get; set; }
        public string IsPosted { get; set; }
        public long? SystemPkId { get; set; }
    }
}
