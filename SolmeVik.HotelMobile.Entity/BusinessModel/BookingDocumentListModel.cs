/*
 * Flat row for booking document lists. It combines document header fields, the customer and bank,
 * guest identity, the booked room and item, stay dates and amount totals. The three ...Str
 * properties at the end turn the single-letter codes in ApproveStatus, Gender and Type into
 * Mongolian display text. They have no setter and are excluded from mapping, so they are computed
 * again on every read. IsClicked is also in-memory only.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
  public class BookingDocumentListModel : IDocumentListModel
  {
    public long PkId { get; set; }
    public long DocumentPkId { get; set; }
    public long? BatchDocumentPkId { get; set; }
    public string DocumentNumber { get; set; }
    public DateTime DocumentDate { get; set; }
    public string DocumentDesc { get; set; }
    public string DocumentType { get; set; }
    public string DocumentStatus { get; set; }
    public DateTime DueDate { get; set; }
    public string BankAccountNumber { get; set; }

    public long? CustomerPkId { get; set; }
    public string CustomerName { get; set; }
    public string CustomerAddress { get; set; }

    public long? BankPkId { get; set; }
    public string BankName { get; set; }
    public long? GuestPkId { get; set; }
    public string GuestId { get; set; }
    public string GuestName { get; set; }
    public string ParentName { get; set; }
    public string Gender { get; set; }
    public string RegistryNumber { get; set; }
    public string GuestPhoneNumber { get; set; }
    public long? CountryPkId { get; set; }
    public string CountryId { get; set; }

    public long? ItemPkId { get; set; }
    public string ItemId { get; set; }
    public string ItemName { get; set; }
    public long? RoomTypePkId { get; set; }
    public string RoomTypeName { get; set; }
    public long? RoomPkId { get; set; }
    public string RoomId { get; set; }
    public long? GroupPkId { get; set; }
    public DateTime CheckInDate { get; set; }
    public DateTime CheckOutDate { get; set; }
    public int DayQty { get; set; }
    public int GuestQty { get; set; }
    public int BedQty { get; set; }
    public decimal Price { get; set; }
    public decimal Qty { get; set; }
    public decimal Amount { get; set; }
    public decimal AmountNonVat { get; set; }
    public decimal VatAmount { get; set; }

    public string ApproveStatus { get; set; }
    
    public string CreatedBy { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string ModifiedBy { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public long? ReasonForCancellationPkId { get; set; }
    public string ReasonForCancellationName { get; set; }
    public decimal RoomAmount { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal TotalAmount { get; set; }
    public int RoomQty { get; set; }
    public string Type { get; set; }


    #region Calculate Fields
    /// <summary>
    /// Four uppercase codes, "N", "A", "U" and "C", each map to their own Mongolian status label.
    /// Matching is case-sensitive, so "a" or a null ApproveStatus gives an empty string.
    /// </summary>
    [NotMapped] public string ApproveStatusStr
    {
      get
      {
        switch (ApproveStatus)
        {
          case "N":
            return "Шинэ";
          case "A":
            return "Баталгаажсан";
          case "U":
            return "Цуцлагдсан";
          case "C":
            return "Биелэгдсэн";
          // Any unknown code falls here, so an unexpected value shows as a blank rather than an
          // error.
          default:
            return "";
        }
      }
    }

    /// <summary>
    /// Only the exact uppercase codes "F" and "M" get a label. An unset or lowercase Gender yields
    /// an empty string.
    /// </summary>
    [NotMapped] public string GenderStr
    {
      get
      {
        switch (Gender)
        {
          case "F":
            return "Эмэгтэй";
          case "M":
            return "Эрэгтэй";
          default:
            return "";
        }
      }
    }
    /// <summary>
    /// Type uses "Y" and "N" codes that map to two different labels. For example, Type = "Y"
    /// returns the first label, and null returns an empty string.
    /// </summary>
    [NotMapped] public string TypeStr
    {
      get
      {
        switch (Type)
        {
          case "Y":
            return "Багц";
          case "N":
            return "Энгийн";
          default:
            return "";
        }
      }
    }
    #endregion

    /// <summary>
    /// NotMapped, so this flag is never read from or written to the database.
    /// </summary>
    [NotMapped]
    public bool IsClicked { get; set; }
   
  }
}
