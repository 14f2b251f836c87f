using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HotelMobile.Entity
{
    /// <summary>
    /// Uses the same DocumentType code list as InventoryHeader; nothing here checks that a line's
    /// type matches its header.
    /// </summary>
    public class InventoryLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        /// <summary>
        /// 1. Үндсэн талбарууд
        /// </summary>
        public long DocumentPkId { get; set; }
        public System.DateTime DocumentDate { get; set; }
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
        /// <summary>
        /// ItemPkId, MeasurePkId and WarehousePkId are non-nullable, so unset values read as 0.
        /// </summary>
        public long ItemPkId { get; set; }
        public long MeasurePkId { get; set; }
        public long WarehousePkId { get; set; }
        public long? AccountPkId { get; set; }
        public long? CostAccountPkId { get; set; }
        public long? OppAccountPkId { get; set; }
        /// <summary>
        /// Quantities and amounts are kept as separate in and out columns beside the IsDebit flag;
        /// this class does not tie them together or derive amounts from UnitCost.
        /// </summary>
        public decimal UnitCost { get; set; }
        public string IsDebit { get; set; }
        public decimal InQty { get; set; }
        public decimal OutQty { get; set; }
        public decimal InAmt { get; set; }
        public decimal OutAmt { get; set; }
        public decimal SaleAmtNonVat { get; set; }
        public decimal SaleRefundAmtNonVat { get; set; }
        public long? ProductPkId { get; set; }
        public long? DepartmentPkId { get; set; }
        public long? SaleLinePkId { get; set; }
        public string IsLocked { get; set; }
        public string Status { get; set; }
    }
}
