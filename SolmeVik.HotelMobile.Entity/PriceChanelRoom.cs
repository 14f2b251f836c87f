/*
 * Price row that ties a season and a price policy to a room type from BeginDate onward. It holds
 * full and half room prices plus surcharges for an added guest or bed. All prices are non-nullable
 * decimals, so unset values read as 0 rather than null.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class PriceChanelRoom : BaseAuditableEntity, IStatusable
  {
    public long? SeasonPkId { get; set; }
    public string SeasonId { get; set; }
    public string SeasonName { get; set; }
    public long PricePolicePkId { get; set; }
    public string PricePoliceId { get; set; }
    public string PricePoliceName { get; set; }
    public long? RoomTypePkId { get; set; }
    public string RoomTypeId { get; set; }
    public string RoomTypeName { get; set; }
    public DateTime BeginDate { get; set; }
    public decimal RoomPrice { get; set; }
    public decimal GuestAddPrice { get; set; }
    public decimal BedAddPrice { get; set; }
    public decimal HalfRoomPrice { get; set; }
    public decimal AddPersonHalfRoomPrice { get; set; }
    /// <summary>
    /// DayOfWeek is a free-form string, and nothing here limits its format or values.
    /// </summary>
    public string DayOfWeek { get; set; }


    [NotMapped] public string Status { get; set; }
  }
}
