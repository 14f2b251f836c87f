/*
 * Payment document header linked either to a check-in or to a booking. It records the payment
 * type, currency rate, bank, customer, paid amount and balance. Several NotMapped properties
 * derive display values. IsCheckIn depends only on whether CheckInHeaderPkId has a value, and
 * DocumentNumberDesc uses IsCheckIn to choose between the check-in and booking document numbers.
 * Both ignore assignments, so they always reflect the current keys.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HotelMobile.Entity
{
  public class PaymentHeader : BaseDocumentEntity, IStatusable
  {
    public long? CheckInHeaderPkId { get; set; }
    public string PaymentSelection { get; set; }
    public long? RoomPkId { get; set; }
    public string RoomId { get; set; }
    public long? BookingDocumentPkId { get; set; }
    public string BookingDocumentNumber { get; set; }
    public string PaymentType { get; set; }     // B-Bank, C- Cash, E-Loan
    public long? CurrencyPkId { get; set; }
    public decimal Rate { get; set; }
    public long? CashierPkId { get; set; }
    // Bank
    public long? BankPkId { get; set; }
    public string BankName { get; set; }  

    // Customer
    public long? CustomerPkId { get; set; }
    
    public decimal AmountFC { get; set; }
    public decimal Amount { get; set; }
    public decimal PaidAmount { get; set; }
    public decimal PaymentBalance { get; set; }

    public long ReceiptionPkId { get; set; }
    public string IsPrePay { get; set; }

    public long? BatchPaymentDocumentPkId { get; set; }

    [NotMapped]
    public string PaymentSelectionStr
    {
      get
      {
        return (PaymentSelection == "M") ? "Үндсэн" : "B";
      }
      set
      {
        // Only the exact label that the getter returns for "M" is stored back as "M". Any other
        // text, including null, stores "B".
        PaymentSelection = (value == "Үндсэн") ? "M" : "B";
      }
    }
    [NotMapped]  
    public string PaymentTypeStr
    {
      get
      {
        switch (PaymentType)
        {
          case "C":
            return "Бэлэн";
          case "B":
            return "Банк";
          case "E":
            return "Зээл";
          default:
            return "";
        }
      }
    }
    [NotMapped] public string DocumentNumberDesc
    {
      get
      {
        // For example, with CheckInHeaderPkId = 5, IsCheckIn is YES and CheckInDocumentNumber is
        // returned; with it null, BookingDocumentNumber is returned. CheckInDocumentNumber is
        // unmapped, so it reads null until code sets it.
        return (IsCheckIn == EntityValue.YES) ? CheckInDocumentNumber : BookingDocumentNumber;
      }
      set { }
    }

    [NotMapped] public string Status { get; set; }
    [NotMapped] public string CheckInDocumentNumber { get; set; }
    [NotMapped] public string IsCheckIn
    {
      get
      {
        return (CheckInHeaderPkId.HasValue) ? EntityValue.YES : EntityValue.NO;
      }
      set { }
    }

    #region Room amounts
    [NotMapped] public decimal TotalAmount { get; set; }
    [NotMapped] public decimal ServiceAmount { get; set; }
    [NotMapped] public decimal RoomAmount { get; set; }
    [NotMapped] public string TaxStatus { get; set; }
    #endregion

    /// <summary>
    /// Navigation to the Document row whose key is held in DocumentPkId.
    /// </summary>
    [ForeignKey("DocumentPkId")]
    public virtual Document Document { get; set; }
  }
}
