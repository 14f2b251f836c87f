/*
 * Room master record that points to its block, floor, type, status, housekeeping status, warehouse
 * and cost account. It also holds capacity and several price figures. Unlike most entities here,
 * Status is a mapped column, and only IsClicked is kept out of the database.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class Room : BaseInfoEntity, IStatusable, IListViewInfo
  {
    public long? CheckInHeaderPkId { get; set; }
    public long? HotelBlockPkId { get; set; }
    public long? HotelFloorPkId { get; set; }
    public long? RoomTypePkId { get; set; }
    public long? RoomStatusPkId { get; set; }
    public long? HouseKeepingStatusPkId { get; set; }
    public long? WarehousePkId { get; set; }
    public long? CostAccountPkId { get; set; }
    public decimal Price { get; set; }
    /// <summary>
    /// GuestMinQty and GuestMaxQty give the capacity range; nothing here checks that the minimum
    /// does not exceed the maximum.
    /// </summary>
    public int GuestMinQty { get; set; }
    public int GuestMaxQty { get; set; }
    public decimal AddPersonPrice { get; set; }
    public decimal AddBedPrice { get; set; }
    public decimal HalfRoomPrice { get; set; }
    public decimal AddPersonHalfRoomPrice { get; set; }
    public string Status { get; set; }
    [NotMapped]
    public bool IsClicked { get; set; }
  }
}
