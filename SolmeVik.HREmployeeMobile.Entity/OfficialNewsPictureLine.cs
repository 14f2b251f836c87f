/*
 * One picture of a news document, linked by DocumentPkId, with a ViewOrder number, picture bytes
 * and a description. PictureURL is unmapped and never saved.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class OfficialNewsPictureLine : BaseAuditableEntity
    {
        public Int64 DocumentPkId { set; get; }
        public int ViewOrder { set; get; }
        public Byte[] Picture { set; get; }
        public string Description { set; get; }
        [NotMapped]
        public string PictureURL { get; set; }
    }
}
