/*
 * Holds one guest on a booking document: keys and text ids for guest and country, personal
 * details, stay dates, and yes/no flags stored as strings. It repeats the document's date and type
 * beside DocumentPkId, and the Document navigation loads the document row through that key. Status
 * is kept only in memory.
 */
using SolmeVik.HotelMobile.Entity.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class BookingLine : BaseAuditableEntity, IDocumentEntity, IStatusable, ICalculateView
    {
        /// <summary>
        /// 1.Үндсэн талбарууд
        /// </summary>
        public long DocumentPkId { get; set; }
        /// <summary>
        /// Copied alongside DocumentPkId, so it can differ from the Document row if only one side
        /// is changed.
        /// </summary>
        public DateTime DocumentDate { get; set; }
        public string DocumentType { get; set; }

        /// <summary>
        /// Зочин
        /// </summary>
        public long? GuestPkId { get; set; }
        public string GuestId { get; set; }
        public long? CountryPkId { get; set; }
        public string CountryId { get; set; }
        /// <summary>
        /// Зочны Эцэг/эх/-ийн нэр
        /// </summary>
        public string ParentName { get; set; }
        /// <summary>
        /// Зочны нэр
        /// </summary>
        public string Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Зочны паспорт
        /// </summary>
        public string Passport { get; set; }
        public string RegisterNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public DateTime CheckInDate { get; set; }
        public DateTime CheckOutDate { get; set; }
        public int DayQty { get; set; }
        /// <summary>
        /// These flags are strings, not bools, so any check compares text values.
        /// </summary>
        public string HasAdditionalBed { get; set; }
        public string IsAddPerson { get; set; }
        public string IsChild { get; set; }

        [NotMapped]
        public string Status { get; set; }
        [ForeignKey("DocumentPkId")]
        public virtual Document Document { get; set; }
    }
}
