/*
 * Season period defined by a begin and end month and day, plus a day count. Nothing here checks
 * that the days fit their months or that DayQty matches the range.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class Season : BaseInfoEntity, IStatusable
  {
    public int BeginMonth { get; set; }
    public int EndMonth { get; set; }
    public int EndDay { get; set; }
    public int BeginDay { get; set; }
    public int DayQty { get; set; }

    [NotMapped]
    public string Status { get; set; }
  }
}
