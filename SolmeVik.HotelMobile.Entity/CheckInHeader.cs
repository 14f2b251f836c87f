/*
 * Holds one room stay on a check-in document: the reception, an optional source booking, the
 * customer, room type, booked and current room, stay dates, loyalty-card data, and the full set of
 * room, bed, tax, discount, voucher and service-charge amounts. No property computes a value, so
 * totals and discount amounts stay consistent only if the code that fills the object writes them
 * together. Three in-memory properties carry working values that are never saved, and the Document
 * navigation joins through DocumentPkId.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class CheckInHeader : BaseDocumentEntity, IStatusable
    {
        public long ReceiptionPkId { get; set; }
        /// <summary>
        /// Both booking fields are optional, so a check-in can exist without a booking; when a
        /// booking is present, its number is copied beside the key.
        /// </summary>
        public long? BookingDocumentPkId { get; set; }
        public string BookingDocumentNumber { get; set; }
        public long? CustomerPkId { get; set; }
        public long? GroupPkId { get; set; }
        public long RoomTypePkId { get; set; }
        public long RoomPkId { get; set; }
        /// <summary>
        /// Kept apart from RoomPkId, so the room a stay started in and the current room can hold
        /// different values.
        /// </summary>
        public long CurrentRoomPkId { get; set; }
        public DateTime CheckInDate { get; set; }
        public DateTime CheckOutDate { get; set; }
        public string CheckInTime { get; set; }
        public string CheckOutTime { get; set; }
        public long? PricePolicePkId { get; set; }
        public int GuestQty { get; set; }
        public int ChildQty { get; set; }
        public int BedQty { get; set; }
        public int DayQty { get; set; }
        public string CardId { get; set; }
        public string CardCustomerName { get; set; }
        public string CardPassword { get; set; }
        public string CardSearchType { get; set; }
        public string POSId { get; set; }
        public string LoyaltyType { get; set; }
        public decimal RoomAmount { get; set; }
        /// <summary>
        /// Named AddBedAmount here but BedAddAmount on BookingHeader, so copying between the two
        /// must map the names explicitly.
        /// </summary>
        public decimal AddBedAmount { get; set; }
        public decimal ServiceAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        /// <summary>
        /// 0 - Өрөөний үнэ дээр хувь хямдрал
        /// 1 - Тооцооны үнэ дээр хувь хямдрал
        /// </summary>
        public string DiscountType { get; set; }
        public decimal RoomDiscountPercent { get; set; }
        public decimal RoomDiscountAmount { get; set; }
        public decimal ServiceDiscountPercent { get; set; }
        public decimal ServiceDiscountAmount { get; set; }
        public decimal CardDiscountPercent { get; set; }
        public decimal CardDiscountAmount { get; set; }
        /// <summary>
        /// Vouchers and card discounts are stored as both an amount and a percent; nothing here
        /// derives one from the other.
        /// </summary>
        public decimal ServiceVoucherAmount { get; set; }
        public decimal ServiceVoucherPercent { get; set; }
        public decimal RoomVoucherAmount { get; set; }
        public decimal RoomVoucherPercent { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal BaseTotalAmount { get; set; }
        public decimal TotalAmountNonVat { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal RoomServiceChargeAmount { get; set; }
        public decimal ServiceChargeAmount { get; set; }
        public decimal RoomServiceChargePercent { get; set; }
        public decimal ServiceChargePercent { get; set; }
        public string Description { get; set; }
        public string IsActive { get; set; }
        public string HasHalfRoomPrice { get; set; }
        /// <summary>
        /// Paired with the HasHalfRoomPrice string flag; BookingHeader names the same amount
        /// HalfRoomPrice.
        /// </summary>
        public decimal HalfRoomAmount { get; set; }

        //Вариант талбарууд
        public string ReceiptionCheckInTime { get; set; }
        public string ReceiptionCheckOutTime { get; set; }
        public long? CheckInUserPkId { get; set; }
        public long? CheckOutUserPkId { get; set; }
        public string CheckInNote { get; set; }
        public string CheckOutNote { get; set; }
        public long? DiscountTemplatePkId { get; set; }
        public string IsHandByDiscount { get; set; }
        public string IsExpense { get; set; }
        public string IsAllowPost { get; set; }
        public string IsFreeVat { get; set; }
        public string VatFreeVatpsCategoryId { get; set; }

        /// <summary>
        /// UsedVoucher, RoomTypeItemId and Status are NotMapped, so they hold working values that
        /// are never persisted and are at their defaults after a load.
        /// </summary>
        [NotMapped]
        public decimal UsedVoucher { get; set; }
        [NotMapped]
        public string RoomTypeItemId { get; set; }
        [NotMapped]
        public string Status { get; set; }

        [ForeignKey("DocumentPkId")]
        public virtual Document Document { get; set; }
    }
}
