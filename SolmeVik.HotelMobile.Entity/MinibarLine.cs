/*
 * Database entity for one minibar charge line. It ties an item to a room and a check-in, and holds
 * price, quantity, currency rate, discount and accounting account links. The constructor attaches
 * a validation rule for Qty through the base class, so every instance has that rule from creation.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class MinibarLine : BaseAuditableEntity, IDocumentEntity
  {
    public MinibarLine()
    {
      // nameof keeps the rule bound to Qty if the property is renamed. The Mongolian text is the
      // message attached to this rule.
      this.AddRule(new ValidateNumber(nameof(Qty), "Тоо хэмжээ оруулаагүй байна"));
    }

    public long DocumentPkId { get; set; }
    public DateTime DocumentDate { get; set; }
    public string DocumentType { get; set; }
    public long RoomPkId { get; set; }
    public long CheckInHeaderPkId { get; set; }
    public long? ItemPkId { get; set; }
    public string ItemId { get; set; }
    public string ItemName { get; set; }
    public decimal? Price { get; set; }
    public decimal? Amount { get; set; }
    public decimal Rate { get; set; }
    public decimal? AmountFc { get; set; }
    public decimal DiscountPercent { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal BaseAmount { get; set; }
    public decimal Qty { get; set; }
    public long? MeasurePkId { get; set; }
    public long? WarehousePkId { get; set; }
    public long? AccountPkId { get; set; }
    public long? CostAccountPkId { get; set; }
    /// <summary>
    /// UnitCost and Status are NotMapped, so they never reach the table and must be filled in code
    /// after loading.
    /// </summary>
    [NotMapped] public decimal? UnitCost { get; set; }
    [NotMapped] public string Status { get; set; }
  }
}
