/*
 * Position record with an optional type, organization and two design links, one for employee
 * definitions and one for routing slips. Status is unmapped.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Position : BaseInfoEntity, IStatusable
    {
        public Int64? PositionTypePkId { set; get; }
        public Int64? OrganizationPkId { set; get; }
        public Int64? EmployeeDefinitionDesignPkId { set; get; }
        public Int64? RoutingSlipDesignPkId { set; get; }
        [NotMapped]
        public string Status { set; get; }
    }
}
