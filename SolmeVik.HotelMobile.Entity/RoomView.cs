/*
 * Room record flattened with the names of its block, floor, type, status, housekeeping state and
 * location. It carries both keys and display names, so a list can show a room without further
 * lookups. Unlike Room, it has no Status property of its own. BeginDate, EndDate and CleanedBy are
 * NotMapped, so code must set them; they are not loaded.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class RoomView : BaseInfoEntity, IListViewInfo
  {
    public long? HotelBlockPkId { get; set; }
    public long? HotelFloorPkId { get; set; }
    public long? RoomTypePkId { get; set; }
    public long? RoomStatusPkId { get; set; }
    public long? HouseKeepingStatusPkId { get; set; }
    public long? CheckInHeaderPkId { get; set; }
    public long? WarehousePkId { get; set; }
    public decimal Price { get; set; }
    public int GuestMinQty { get; set; }
    public int GuestMaxQty { get; set; }
    public decimal AddPersonPrice { get; set; }
    public decimal AddBedPrice { get; set; }
    /// <summary>
    /// RoomStatus and HouseKeepingStatus are plain strings held beside their matching key and name
    /// fields.
    /// </summary>
    public string RoomStatus { get; set; }
    public string HotelBlockName { get; set; }
    public string HotelFloorName { get; set; }
    public string RoomTypeName { get; set; }
    public string RoomStatusName { get; set; }
    public string HouseKeepingStatusName { get; set; }
    public string HouseKeepingStatus { get; set; }

    public long? LocationPkId { get; set; }
    public string LocationId { get; set; }
    public string LocationName { get; set; }
    public long? CostAccountPkId { get; set; }
    public string HouseKeeperId { get; set; }
    public string HouseKeeperName { get; set; }
    public decimal HalfRoomPrice { get; set; }
    public decimal AddPersonHalfRoomPrice { get; set; }

    /// <summary>
    /// The dates are nullable, so an unset period stays null instead of becoming DateTime.MinValue.
    /// </summary>
    [NotMapped]
    public DateTime? BeginDate { get; set; }
    [NotMapped]
    public DateTime? EndDate { get; set; }
    [NotMapped]
    public string CleanedBy { get; set; }
    [NotMapped] public bool IsClicked { get; set; }
  }
}
