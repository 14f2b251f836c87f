/*
 * Shared header row that booking, check-in and guest lines reach through their Document
 * navigation. A new instance starts with Status set to EntityStatus.ADDED. Four properties carry
 * XML element names in a fixed order from 0 to 3 for serialization, and DocumentPkId is an
 * unmapped alias of the base PkId.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SolmeVik.HotelMobile.Entity
{
    [Serializable]
    [XmlType(Namespace = "http://solmevik/", TypeName = "document")]
    public class Document : BaseAuditableEntity, IStatusable, IDocumentListModel
    {
        public Document()
        {
            Status = EntityStatus.ADDED;
        }

        [XmlElement(ElementName = "documentDate", Order = 0, Form = XmlSchemaForm.Unqualified)]
        public DateTime DocumentDate { get; set; }

        [XmlElement(ElementName = "documentDesc", Order = 1, Form = XmlSchemaForm.Unqualified)]
        public string DocumentDesc { get; set; }

        [XmlElement(ElementName = "documentType", Order = 2, Form = XmlSchemaForm.Unqualified)]
        public string DocumentType { get; set; }

        /// <summary>
        /// Status is serialized into XML but excluded from the database mapping, so it travels in
        /// messages without being stored.
        /// </summary>
        [XmlElement(ElementName = "status", Order = 3, Form = XmlSchemaForm.Unqualified)]
        [NotMapped]
        public string Status { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentNumberSeriesId { get; set; }

        /// <summary>
        /// 0 - Lock хийгээгүй
        /// 1 - Lock хийсэн
        /// </summary>
        public string IsLocked { get; set; }

        /// <summary>
        /// Lock хийсэн хэрэглэгч
        /// </summary>
        public string LockedBy { get; set; }

        public string BatchId { get; set; }

        /// <summary>
        /// NotMapped keeps this alias from becoming a second column; reads and writes go straight
        /// to PkId.
        /// </summary>
        [NotMapped]
        public long DocumentPkId
        {
            get { return base.PkId; }
            set { base.PkId = value; }
        }
    }
}
