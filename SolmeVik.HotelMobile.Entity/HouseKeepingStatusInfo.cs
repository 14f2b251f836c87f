/*
 * Records the housekeeping status a room had between BeginDate and EndDate, together with a user
 * key; Status is unmapped and held only in memory.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class HouseKeepingStatusInfo : BaseAuditableEntity
    {
        public long RoomPkId { get; set; }
        public long CurrentHouseKeepingStatusPkId { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public long UserPkId { get; set; }

        [NotMapped]
        public string Status { get; set; }
    }
}
