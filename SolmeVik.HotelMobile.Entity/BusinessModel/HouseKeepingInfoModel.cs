using System;

namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
    /// <summary>
    /// Өрөөний цэвэрлэгээний түүх
    /// </summary>
    public class HouseKeepingInfoModel
    {
        public string RoomId { get; set; }
        public string CurrentHouseKeepingStatus { get; set; }
        /// <summary>
        /// Both dates are nullable, so readers must check HasValue before using them.
        /// </summary>
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string ModifiedBy { get; set; }
    }
}
