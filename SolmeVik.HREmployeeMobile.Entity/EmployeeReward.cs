/*
 * Reward record for one employee, linked by EmployeePkId, with an optional type id and name, date,
 * rewarded work and amount. Status is excluded from database mapping, so it stays in memory only.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeeReward : BaseAuditableEntity
    {
        public Int64 EmployeePkId { set; get; }
        public Int64? RewardTypePkId { set; get; }
        public string RewardTypeName { set; get; }
        public string RewardName { set; get; }
        public DateTime? RewardedDate { set; get; }
        public string RewardedWork { set; get; }
        public decimal? Amount { set; get; }
        [NotMapped]
        public string Status { set; get; }
    }
}
