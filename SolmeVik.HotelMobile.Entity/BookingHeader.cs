/*
 * Holds one reservation header: optional keys to customer, room type, room, group, price policy
 * and location, the stay dates and guest counts, and the room, bed, tax, discount and
 * service-charge amounts. No member computes a value, so totals stay consistent only if the code
 * that fills the object writes them together. The Document navigation joins through DocumentPkId.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class BookingHeader : BaseDocumentEntity, IStatusable
    {
        //Үндсэн талбарууд
        public long? CustomerPkId { get; set; }
        public long? RoomTypePkId { get; set; }
        public long? RoomPkId { get; set; }
        public long? GroupPkId { get; set; }
        public long? PricePolicePkId { get; set; }
        public long? LocationPkId { get; set; }
        public DateTime BookingDate { get; set; }
        public DateTime CheckInDate { get; set; }
        public DateTime CheckOutDate { get; set; }
        /// <summary>
        /// Times are strings kept beside the DateTime dates, so no date and time are combined here.
        /// </summary>
        public string CheckInTime { get; set; }
        public string CheckOutTime { get; set; }
        public int GuestQty { get; set; }
        public int ChildQty { get; set; }
        public int BedQty { get; set; }
        /// <summary>
        /// DayQty is stored, and nothing here keeps it in step with CheckInDate and CheckOutDate.
        /// </summary>
        public int DayQty { get; set; }
        public decimal RoomAmount { get; set; }
        public decimal BedAddAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal ServiceAmount { get; set; }
        /// <summary>
        /// 0 - Өрөөний үнэ дээр хувь хямдрал
        /// 1 - Тооцооны үнэ дээр хувь хямдрал
        /// </summary>
        public string DiscountType { get; set; }
        public decimal RoomDiscountPercent { get; set; }
        public decimal RoomDiscountAmount { get; set; }
        public decimal ServiceDiscountPercent { get; set; }
        public decimal ServiceDiscountAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal BaseTotalAmount { get; set; }
        public decimal RoomServiceChargeAmount { get; set; }
        public decimal ServiceChargeAmount { get; set; }
        public decimal RoomServiceChargePercent { get; set; }
        public decimal ServiceChargePercent { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// 0 - Хүлээгдэж байна
        /// 1 - Батлагдсан
        /// 2 - Буцаагдсан
        /// </summary>
        public string ApproveStatus { get; set; }
        /// <summary>
        /// HalfRoomPrice below holds the amount for this string flag; CheckInHeader names the same
        /// amount HalfRoomAmount.
        /// </summary>
        public string HasHalfRoomPrice { get; set; }
        public long? ReasonForCancellationPkId { get; set; }
        public decimal HalfRoomPrice { get; set; }

        /// <summary>
        /// Not nullable, unlike the other keys, so an unset reception key reads as 0.
        /// </summary>
        public long ReceiptionPkId { get; set; }

        public long? BatchDocumentPkId { get; set; }

        //Нэмэлт талбарууд
        public string Note { get; set; }


        public long? BatchBookingRoomLinePkId { get; set; }
        /// <summary>
        /// Excluded from mapping, so Status is never saved and is null on a loaded row until code
        /// sets it.
        /// </summary>
        [NotMapped]
        public string Status { get; set; }

        [ForeignKey("DocumentPkId")]
        public virtual Document Document { get; set; }
    }
}
