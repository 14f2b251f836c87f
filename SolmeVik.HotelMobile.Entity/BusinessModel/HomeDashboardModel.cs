/*
 * Summary figures for the home dashboard. It holds room occupancy counts, revenue split by source
 * and by payment method, booking counts over three periods, and guest counts.
 */
using System;

namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
  public class HomeDashboardModel
  {
    public string DataType { get; set; }

    public int TotalRoomQty { get; set; }

    public int ActiveRoomQty { get; set; }

    public int EmptyRoomQty { get; set; }

    /// <summary>
    /// The amounts are nullable but the counts are not, so a missing sum stays null while a missing
    /// count reads as 0.
    /// </summary>
    public decimal? TotalAmount { get; set; }

    public decimal? RoomAmount { get; set; }

    public decimal? ServiceAmount { get; set; }

    public decimal? MinibarAmount { get; set; }

    public decimal? LaundryAmount { get; set; }

    public decimal? RoomServiceAmount { get; set; }

    public decimal? CashAmount { get; set; }

    public decimal? BankAmount { get; set; }

    public decimal? LoanAmount { get; set; }

    public int BookingQtyToday { get; set; }

    public int BookingQtyThisWeek { get; set; }

    public int BookingQtyThisMonth { get; set; }

    public int TotalGuestQty { get; set; }

    public int CheckedInGuestQty { get; set; }

    public int CheckedOutGuestQty { get; set; }

    /// <summary>
    /// Generic id, name, count and type fields for list-style entries that sit beside the fixed
    /// totals.
    /// </summary>
    public string Id { get; set; }
    public string Name { get; set; }
    public int? Count { get; set; }
    public string Type { get; set; }
  }
}
