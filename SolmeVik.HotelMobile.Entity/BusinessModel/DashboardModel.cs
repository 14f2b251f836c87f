/*
 * Generic dashboard data row. Almost every numeric field is nullable, so a row can carry only the
 * dimensions and figures that apply to it, tagged by the DataType and Type strings.
 */
using System;

namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
  public class DashboardModel
  {
    public int? Month { get; set; }
    public string DataType { get; set; }
    public string Id { get; set; }
    public string CountryName { get; set; }
    public string Gender { get; set; }
    public string Type { get; set; }
    public decimal? Amount { get; set; }
    public int? Qty { get; set; }
    public int? Day { get; set; }
    public string RoomType { get; set; }
    public string WeekDay { get; set; }
    public int? Count { get; set; }
    public int? DayOrder { get; set; }
  }
}
