/*
 * Running total for one service category on a room under a check-in. ServiceTypeStr gives a
 * Mongolian label for the category code.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class ServiceAmountLine : BaseEntity, IStatusable
  {
    public long CheckInHeaderPkId { get; set; }
    public long RoomPkId { get; set; }
    public string ServiceType { get; set; }
    public decimal TotalAmount { get; set; }
    public string Status { get; set; }
    public string ServiceTypeStr
    {
      get
      {
        // These codes differ from the document types in ServiceDocumentListModel, for example
        // "MiniBar" here versus "MinibarDocument" there. Unknown or null codes give an empty
        // string.
        switch(ServiceType)
        {
          case "MiniBar":
            return "Минибар";
          case "RoomService":
            return "Өрөөний үйлчилгээ";
          case "Laundry":
            return "Угаалга";
          case "Restaurant":
            return "Ресторан";
          default:
            return "";
        }
      }
    }
  }
}
