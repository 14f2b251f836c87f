/*
 * Voucher line applied to a check-in. It records the item, the voucher id and type, a percent or
 * amount, and how much of it has been used. Status and VoucherTypeDesc are NotMapped, so any
 * description must be set in code after loading.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class SaleVoucherLine : BaseAuditableEntity, IDocumentEntity
  {
    public long DocumentPkId { get; set; }
    public DateTime DocumentDate { get; set; }
    public long CheckInHeaderPkId { get; set; }
    public long? ItemPkId { get; set; }
    public string ItemId { get; set; }
    public string ItemName { get; set; }
    public decimal Percent { get; set; }
    public decimal Amount { get; set; }
    public decimal UsedAmount { get; set; }
    public string VoucherId { get; set; }
    public string VoucherType { get; set; }
    [NotMapped] public string Status { get; set; }
    [NotMapped] public string VoucherTypeDesc { get; set; }
  }
}
