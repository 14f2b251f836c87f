/*
 * Flat list row for one service charge document, with its room, room type, cashier, location,
 * service item and pricing figures. The document types it recognises are minibar, room service,
 * restaurant and laundry. DocumentTypeStr is the only property with logic: it turns the stored
 * DocumentType code into a Mongolian display label on each read. Status and IsClicked are excluded
 * from database mapping, so they exist only on the in-memory object.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity.Business
{
  public class ServiceDocumentListModel : IDocumentListModel, IStatusable, IListViewInfo
  {
    public long DocumentPkId { get; set; }
    public string DocumentNumber { get; set; }
    public DateTime DocumentDate { get; set; }
    public string DocumentDesc { get; set; }
    public string DocumentType { get; set; }
    public long DocumentSequence { get; set; }
    public string DocumentStatus { get; set; }
    public long? RoomPkId { get; set; }
    public string RoomId { get; set; }
    public string RoomName { get; set; }
    public long? RoomTypePkId { get; set; }
    public string RoomTypeId { get; set; }
    public string RoomTypeName { get; set; }
    public string CashierId { get; set; }
    public long? CashierPkId { get; set; }
    public string CashierName { get; set; }
    public long? LocationPkId { get; set; }
    public string LocationId { get; set; }
    public string LocationName { get; set; }

    public long? ItemPkId { get; set; }
    public long? HotelServicePkId { get; set; }
    public string HotelServiceId { get; set; }
    public string HotelServiceName { get; set; }
    public string ItemName { get; set; }
    public DateTime BeginDate { get; set; }
    public decimal? Price { get; set; }
    public decimal? Qty { get; set; }
    public decimal? Amount { get; set; }
    public decimal? DiscountAmount { get; set; }
    public decimal? DiscountPercent { get; set; }

    public decimal? RoomPrice { get; set; }
    public decimal? GuestAddPrice { get; set; }
    public decimal? BedAddPrice { get; set; }
    public string ItemId { get; set; }
    public string Note { get; set; }
    public string Type { get; set; }
    /// <summary>
    /// The empty setter throws away any assignment, so the label always follows DocumentType.
    /// Matching is exact and case-sensitive: "LaundryDocument" gets the laundry label, but
    /// "laundryDocument" falls to the default case.
    /// </summary>
    public string DocumentTypeStr
    {
      get
      {
        switch(DocumentType)
        {
          case "MinibarDocument":
            return "Минибар үйлчилгээ";
          case "RoomServiceDocument":
            return "Өрөөний үйлчилгээ";
          case "SaleRestaurant":
            return "Рестораны үйлчилгээ";
          case "LaundryDocument":
            return "Угаалгын үйлчилгээ";
          // Null or any unlisted type code returns an empty string rather than throwing.
          default:
            return "";
        }
      }
      set { }
    }

    public string CreatedBy { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string ModifiedBy { get; set; }
    public DateTime? ModifiedDate { get; set; }

    /// <summary>
    /// NotMapped keeps these two out of the table, so their values are lost when the row is
    /// reloaded.
    /// </summary>
    [NotMapped]
    public string Status { get; set; }
    [NotMapped]
    public bool IsClicked { get; set; }
  }
}
