/*
 * Generic document record with date, type, number and batch fields. Its constructor sets a
 * starting status, and DocumentPkId is a second name for the inherited key.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class Document : BaseAuditableEntity, IStatusable, IDocumentListModel {
        /// <summary>
        /// Every new instance starts as EntityStatus.ADDED; an object initializer runs after the
        /// constructor and can replace it.
        /// </summary>
        public Document() {
            Status = EntityStatus.ADDED;
        }
        public DateTime DocumentDate { get; set; }
        public String DocumentDesc { get; set; }
        public String DocumentType { get; set; }
        public String Status { get; set; }
        public String DocumentNumber { get; set; }
        public String DocumentNumberSeriesId { get; set; }
        public String BatchId { get; set; }

        /// <summary>
        /// Reads and writes the inherited PkId, so setting either name changes both.
        /// </summary>
        public Int64 DocumentPkId {
            get
            {
                return PkId;
            }
            set
            {
                PkId = value;
            }
        }

    }
}
