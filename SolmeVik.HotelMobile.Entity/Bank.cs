/*
 * Bank reference record: the base info fields plus two in-memory flags, Status and IsClicked, both
 * excluded from database mapping by NotMapped.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class Bank : BaseInfoEntity, IStatusable, IListViewInfo
    {
        [NotMapped]
        public string Status { get; set; }
        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
