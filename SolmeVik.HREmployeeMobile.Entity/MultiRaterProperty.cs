/*
 * Info entity whose Status and AverageValue are unmapped, so both are set in memory and never
 * saved.
 */
using SolmeVik.FENVOTRO.Common;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MultiRaterProperty : BaseInfoEntity, IStatusable
    {
        [NotMapped]
        public string Status { set; get; }
        [NotMapped]
        public decimal AverageValue { set; get; }
    }
}
