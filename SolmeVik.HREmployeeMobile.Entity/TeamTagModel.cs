/*
 * Info entity with a team count and a selection flag. Neither field carries NotMapped.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class TeamTagModel : BaseInfoEntity
    {
        public int TeamCount { get; set; }
        public bool IsSelected { get; set; }
    }
}
