/*
 * Wraps a single Company reference so it can be passed as one extra payload object.
 */
namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
  public class AdditionalModel 
  {
    public Company Company { get; set; }
  }
}
