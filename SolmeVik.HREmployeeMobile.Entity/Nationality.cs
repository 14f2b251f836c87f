/*
 * Info entity implementing IListViewInfo, with an IsClicked flag kept out of database mapping.
 */
using SolmeVik.FENVOTRO.Common;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Nationality : BaseInfoEntity, IListViewInfo
    {
        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
