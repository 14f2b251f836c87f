/*
 * Pairs one hotel service key with the discount percent and amount that apply to it.
 */
namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
  public class CalculateServiceDiscountModel 
  {
    public long HotelServicePkId { get; set; }
    public decimal ServiceDiscountPercent { get; set; }
    public decimal ServiceDiscountAmount { get; set; }
  }
}
