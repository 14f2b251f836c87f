/*
 * Team within a department, with a required DepartmentPkId. Status and IsClicked are unmapped, so
 * both live only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Team : BaseInfoEntity, IStatusable, IListViewInfo
    {
        public Int64 DepartmentPkId { set; get; }
        [NotMapped]
        public string Status { set; get; }
        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
