using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.HotelMobile.Entity
{
    /// <summary>
    /// DocumentType holds the codes listed below as strings, so comparisons must use the text, such
    /// as "5000", not a number.
    /// </summary>
    public class InventoryHeader : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        /// <summary>
        /// 1. Үндсэн талбарууд
        /// </summary>
        public long DocumentPkId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDesc { get; set; }
        /// <summary>
        /// 0 - Барааны дэлгэрэнгүй түүх;
        /// 1 - Нэхэмжлэл;
        /// 2 - УОМ хөрвүүлэлтийн журнал;
        /// 3 - Барааны үнийн журнал;
        /// 4 - Гарах баримт;
        /// 5 – Предтурын баримт;
        /// 8 – Зар коммунал баримт;
        /// 9 – И-бараа баримт;
        /// 11 – Ашиглалтаас хасах баримт;
        /// 21 – Агуулахын хоорондын шилжилт;
        /// 22 – Дотоод хөдөлгөөн;
        /// 31 – Эрэлт хэрэгцээ;
        /// 32 – Эрэлт хэрэгцээ батлах;
        /// 33 – Эрэлт хэрэгцээ батлах;
        /// 40 – Агуулахын бүртгэл;
        /// 98 – Үлдэгдэл тооллого;
        /// 99 – Эхний үлдэгдэл;
        /// 5000 – Захиалга;
        /// 6000 – Тогтмол зардлын загвар;
        /// 10000 - Авлага, өр төвлөрүүлэлт;
        /// 10001 – Төлбөр;
        /// 10002 – Бэлэн/Бэлэн бус мөнгө;
        /// 10003 – Чек;
        /// 10004 – Шилжүүлэг;
        /// 10005 - Тайлан нийлэх;
        /// 99001 – Data import;
        /// 99999 – Ангилал хоорондын шилжилт;
        /// 99002 - FinanceData import; 
        /// </summary>
        public string DocumentType { get; set; }
        public long? WarehousePkId { get; set; }
        public long? ToWarehousePkId { get; set; }
        public long? AccountPkId { get; set; }
        /// <summary>
        /// Non-nullable, so every header carries a check-in key; an unset value reads as 0.
        /// </summary>
        public long CheckInHeaderPkId { get; set; }
        /// <summary>
        /// Status has no NotMapped attribute, so unlike Document it is part of the mapped entity.
        /// </summary>
        public string Status { get; set; }

    }
}
