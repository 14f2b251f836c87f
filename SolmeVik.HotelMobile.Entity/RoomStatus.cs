/*
 * Room status lookup with a mapped Status column and an IsSystem flag shown as one of two
 * Mongolian labels.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
namespace SolmeVik.HotelMobile.Entity
{
  public class RoomStatus : BaseInfoEntity, IStatusable
  {
    public string IsSystem { get; set; }
    public string Status { get; set; }
    public string IsSystemName
    {
      get
      {
        // Only an exact "Y" gives the first label. Null, "y" or any other value falls through to
        // the second.
        if (this.IsSystem == "Y") return "Тийм";
        return "Үгүй";
      }
    }
  }
}
