/*
 * Info entity whose only addition, Status, is unmapped and lives only in memory.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
 

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class SupplyType : BaseInfoEntity, IStatusable
    {
      
        [NotMapped]
        public string Status { set; get; }  
    }
}
