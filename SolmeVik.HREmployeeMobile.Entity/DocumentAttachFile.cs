/*
 * Stores one file attached to a document, keyed by document id and type, with name, file type,
 * size and raw bytes.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class DocumentAttachFile : BaseAuditableEntity , IDocumentEntity, IStatusable
    {
        public Int64 DocumentPkId { get; set; }
        public String DocumentType { get; set; }
        public String FileName { get; set; }
        public String FileType { get; set; }
        public Int64 FileSize { get; set; }
        public Byte[] FileData { get; set; }
        /// <summary>
        /// Not mapped, so this status exists only in memory.
        /// </summary>
        [NotMapped]
        public string Status { get; set; }
    }
}
