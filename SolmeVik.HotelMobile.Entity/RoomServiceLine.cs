/*
 * Database entity for one room service charge line. It links a hotel service to a room and
 * check-in, with price, quantity, rate, discount and amounts. Its constructor registers validation
 * rules for the service key and for the quantity.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;

namespace SolmeVik.HotelMobile.Entity
{
    public class RoomServiceLine : BaseAuditableEntity, IDocumentEntity
    {
    public long DocumentPkId { get; set; }
    public DateTime DocumentDate { get; set; }

    public string DocumentType { get; set; }

    public string DocumentDesc { get; set; }

    public string DocumentNumber { get; set; }

    public long? HotelServicePkId { get; set; }

    public string HotelServiceId { get; set; }

    public string HotelServiceName { get; set; }

    public long? HotelServiceTypePkId { get; set; }

    public long? RoomPkId { get; set; }

    public long? CheckInHeaderPkId { get; set; }

    public decimal Price { get; set; }

    public decimal? Amount { get; set; }

    public decimal Rate { get; set; }

    public decimal? AmountFc { get; set; }

    public decimal Qty { get; set; }

    public decimal DiscountPercent { get; set; }

    public decimal DiscountAmount { get; set; }

    public decimal BaseAmount { get; set; }


    /// <summary>
    /// These four properties are NotMapped working values and are never persisted.
    /// </summary>
    [NotMapped] public string ServiceItemId { get; set; }
    [NotMapped] public string DiscountType { get; set; }
    [NotMapped] public decimal UsedVoucher { get; set; }
    [NotMapped] public string Status { get; set; }
    public RoomServiceLine()
    {
      // The property names are written as string literals here, not nameof. Renaming
      // HotelServicePkId or Qty therefore also needs these strings changed, or the rules will name
      // a property that no longer exists.
      this.AddRule(new ValidateNumber("HotelServicePkId", "Үйлчилгээ сонгоогүй байна!"));
      this.AddRule(new ValidateNumber("Qty", "Тоо хэмжээ 0 байна!"));
      }
  }
}
