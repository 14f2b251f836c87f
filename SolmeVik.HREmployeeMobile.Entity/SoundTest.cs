/*
 * Audited row holding raw sound bytes. Status is unmapped and never saved.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class SoundTest : BaseAuditableEntity, IStatusable
    {
        public byte[] Sound { get; set; }  
        [NotMapped]
        public string Status { set; get; }
    }
}
