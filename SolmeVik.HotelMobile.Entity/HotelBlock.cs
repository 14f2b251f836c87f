/*
 * Hotel block record with an optional location key and its text id; Status has no NotMapped
 * attribute, so it stays mapped.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class HotelBlock : BaseInfoEntity, IStatusable
    {
        public long? LocationPkId { get; set; }
        public string LocationId { get; set; }
        public string Status { get; set; }
    }
}
