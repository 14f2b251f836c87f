/*
 * News document header for an optional organization, with a caption, short notes and full notes.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class OfficialNewsHeader : BaseAuditableEntity
    {
        public DateTime DocumentDate { set; get; }
        public string DocumentNumber { set; get; }
        public string DocumentDesc { set; get; } 
        public Int64 DocumentPkId { set; get; }
        public string DocumentType { set; get; }
        public Int64? OrganizationPkId { set; get; }
        public string Caption { set; get; }
        public string ShortNotes { set; get; }
        public string Notes { set; get; }
        /// <summary>
        /// Picture and PictureURL are unmapped, so header images are not saved with this row.
        /// </summary>
        [NotMapped]
        public Byte[] Picture { set; get; }
        [NotMapped]
        public  string PictureURL {get; set;}
    }
}
