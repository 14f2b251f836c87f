/*
 * Carries the price figures for one room type, the room and service discounts as both amount and
 * percent, and an optional discount template key. It only holds data and computes nothing itself.
 */
namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
  public class CalculateAmountModel 
  {
    public long RoomTypePkId { get; set; }
    public decimal HalfRoomAmount { get; set; }
    public decimal RoomAmount { get; set; }
    public decimal AdditionalBedAmount { get; set; }
    public decimal TotalAmount { get; set; }
    public decimal RoomDiscountAmount { get; set; }
    public decimal RoomDiscountPercent { get; set; }
    public decimal ServiceDiscountAmount { get; set; }
    public decimal ServiceDiscountPercent { get; set; }
    public long? DiscountTemplatePkId { get; set; }
  }
}
