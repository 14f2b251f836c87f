/*
 * Abstract base for document records that adds a date, description, number, type and a second long
 * key to the audited fields; it is only used through subclasses.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Utils;
using System;

namespace SolmeVik.FENVOTRO.Common
{
    public abstract class BaseDocumentEntity : BaseAuditableEntity, IDocumentEntity
    {
        /// <summary>
        /// Not nullable, so an unset document date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DocumentDate { get; set; }

        public string DocumentDesc { get; set; }

        public string DocumentNumber { get; set; }

        public long DocumentPkId { get; set; }

        public string DocumentType { get; set; }
    }
}
