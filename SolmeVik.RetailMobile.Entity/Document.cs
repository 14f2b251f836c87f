/*
 * Auditable document record that exposes PkId as DocumentPkId and starts every new instance with
 * Status set to EntityStatus.ADDED.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    public class Document : BaseAuditableEntity, IStatusable, IDocumentListModel
    {
        /// <summary>
        /// Aliases PkId; assigning either one changes the other.
        /// </summary>
        public long DocumentPkId { set { PkId = (long)value; } get { return (long)PkId; } }       
        public DateTime DocumentDate { get; set; }
        public string DocumentDesc { get; set; }
        public string DocumentType { get; set; }
        public string Status { get; set; }

        public string DocumentNumber { get; set; }
        public string DocumentNumberSeriesId { get; set; }

        public string BatchId { get; set; }
        public string SystemName { get; set; }


        /// <summary>
        /// Object initializers and later setters can overwrite this initial status.
        /// </summary>
        public Document()
        {
            Status = EntityStatus.ADDED;
        }  

    }
}
