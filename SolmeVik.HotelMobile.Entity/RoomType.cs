/*
 * Room type definition holding base price, guest capacity, room and bed counts, surcharges for
 * extra beds and guests, half-room prices, a linked item and floor area. Status and IsClicked are
 * NotMapped, so they are not stored.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;



namespace SolmeVik.HotelMobile.Entity
{
  public class RoomType : BaseInfoEntity, IStatusable, IListViewInfo
  {
    public decimal Price { get; set; }
    public int GuestMinQty { get; set; }
    public int GuestMaxQty { get; set; }
    public int RoomQty { get; set; }
    public decimal AddBedPrice { get; set; }
    public decimal AddPersonPrice { get; set; }
    public decimal AddPersonHalfRoomPrice { get; set; }
    public decimal HalfRoomPrice { get; set; }
    public long? ItemPkId { get; set; }
    public string ItemId { get; set; }
    public int BedQty { get; set; }
    public decimal Square { get; set; }
    public string Description { get; set; }
    [NotMapped]
    public string Status { get; set; }
    [NotMapped] public bool IsClicked { get; set; }
  }
}
