/*
 * Holds one laundry service line on a document, tied to an optional check-in and room. It stores
 * the price, quantity, amounts, foreign-currency amount, rate and discount. The constructor
 * attaches a validation rule for Qty to every new instance, and no amount is computed in the
 * class.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class LaundryLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public LaundryLine()
            : base()
        {
            // The rule is added per instance through AddRule, keyed by the property name "Qty",
            // and carries the message reported when it fails.
            AddRule(new ValidateId("Qty", "Тоо хэмжээ оруулаагүй байна"));
        }

        //Үндсэн талбарууд
        public long DocumentPkId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentType { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDesc { get; set; }
        public long? HotelServicePkId { get; set; }
        public string HotelServiceId { get; set; }
        public decimal? Price { get; set; }
        public decimal? Amount { get; set; }
        public decimal? Qty { get; set; }
        public string Note { get; set; }
        public long? CheckInHeaderPkId { get; set; }
        public long? RoomPkId { get; set; }
        public decimal Rate { get; set; }
        public decimal? AmountFc { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal BaseAmount { get; set; }


        /// <summary>
        /// HotelServiceName and Status are NotMapped and never saved.
        /// </summary>
        [NotMapped]
        public string HotelServiceName { get; set; }
        [NotMapped]
        public string Status { get; set; }
    }
}
