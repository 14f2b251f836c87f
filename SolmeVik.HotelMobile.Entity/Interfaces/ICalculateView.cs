using System;

namespace SolmeVik.HotelMobile.Entity.Interfaces
{
    /// <summary>
    /// Өрөөний үнэ бодох хугацаатай мөр (захиалгын болон байрлуулалтын зочин)
    /// </summary>
    public interface ICalculateView
    {
        /// <summary>
        /// Both dates are non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        DateTime CheckInDate { get; set; }
        DateTime CheckOutDate { get; set; }
    }
}
