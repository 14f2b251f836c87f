using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    /// <summary>
    /// Per-item discount. DiscountTemplatePkId is nullable, so a discount may have no template.
    /// BeginTime, EndTime and DayOfWeek are strings, so their format is not enforced here.
    /// </summary>
    public class ItemDiscount : BaseAuditableEntity, IStatusable
    {
        public long? WarehousePkId { get; set; }

        //Эхлэх хугацаа
        public DateTime BeginDate { get; set; }

        //Дуусах хугацаа
        public DateTime EndDate { get; set; }

        //Хямдрах хувь
        public decimal DiscountPercent { get; set; }

        //Хямдрах хэмжээ
        public decimal DiscountAmount { get; set; }

        //Хямдрах бараа
        public long ItemPkId { get; set; }

        //Хэмжих нэгж
        public long? MeasurePkId { get; set; }

        //Ямар хямдралын загвараас үүссэн бэ
        public long? DiscountTemplatePkId { get; set; }

        //Хамаарах гарагууд
        public string DayOfWeek { get; set; }

        //Дуусах цаг
        public string EndTime { get; set; }

        //Эхлэх цаг
        public string BeginTime { get; set; }

        //Төлөв
        public string Status { get; set; }
    }
}
