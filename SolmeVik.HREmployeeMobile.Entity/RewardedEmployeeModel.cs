/*
 * Read row pairing one reward with the rewarded employee's name, department, position and picture.
 * ImageUrl sits beside the raw picture bytes, and nothing here fills one from the other.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class RewardedEmployeeModel
    {
        public string RewardType { set; get; }
        public Int64 EmployeePkId { set; get; }
        public string EmployeeName { set; get; }
        public string DepartmentName { set; get; }
        public string PositionName { set; get; }
        public string RewardName { set; get; }
        public DateTime RewardedDate { set; get; }
        public Byte[] Picture { set; get; }
        public string ImageUrl { set; get; }
    }
}
