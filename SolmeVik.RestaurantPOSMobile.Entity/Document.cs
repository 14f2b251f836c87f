/*
 * Generic document record that starts out with its Status set to EntityStatus.ADDED. It exposes
 * its inherited primary key a second time as DocumentPkId.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class Document : BaseAuditableEntity, IStatusable, IDocumentListModel
    {
        public Document()
        {
            Status = EntityStatus.ADDED;
        }

        public DateTime DocumentDate { get; set; }

        public string DocumentDesc { get; set; }

        public string DocumentType { get; set; }

        public string Status { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentNumberSeriesId { get; set; }

        public string BatchId { get; set; }

        /// <summary>
        /// Reads and writes the inherited PkId, so both names always hold the same value.
        /// </summary>
        public long DocumentPkId { get { return PkId; } set { PkId = value; } }
    }
}
