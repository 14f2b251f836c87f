/*
 * Minimal id, name and amount triple, used as one labelled value in a simple series.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
  public class DashboardModel1
  {

    public string Id { get; set; }
    
    public string Name { get; set; }
    public decimal Amount { get; set; }
  }


}
