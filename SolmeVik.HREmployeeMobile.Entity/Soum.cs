/*
 * Info entity with a required AimagPkId, an optional parent and sort order, and optional decimal
 * latitude and longitude. IsClicked is unmapped.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Soum : BaseInfoEntity, IListViewInfo
    {
        public Int64? ParentPkId { set; get; } 
        public string SortedOrder { set; get; }
        public Int64 AimagPkId { set; get; } 
        public decimal? Latitude  { set; get; } 
        public decimal? Longitude  { set; get; } 
        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
