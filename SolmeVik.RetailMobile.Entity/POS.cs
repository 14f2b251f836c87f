using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    //Касс 
    public class POS : BaseInfoEntity, IStatusable
    {
        //Хямдралын Загвар
        public long? DiscountTemplatePkId { get; set; }

        //Дэлгүүр
        public long? RetailPkId { get; set; }

        //Төхөөрөмжийн Hardware Id
        public string HardwareId { get; set; }

        //Компьютерийн нэр
        public string ComputerName { get; set; }

        //IP хаяг
        public string IpAddress { get; set; }

        //Сүүлд мэдээлэл шинэчилсэн огноо
        public DateTime? LastInfoRefreshedDate { get; set; }

        //Сүүлд баримт хадгалсан огноо
        public DateTime? LastBillSavedDate { get; set; }

        //Сүүлд бүртгэгдсэн огноо
        public DateTime? LastRegisterDate { get; set; }

        //Холбогдсон эсэх
        public string IsConnected { get; set; }

        //SQL-тэй холбогдсон эсэх
        public string IsSqlConnected { get; set; }

        //Програмын хувилбарын дугаар
        public string Version { get; set; }

        //Мэдээлэл татсан эсэх
        public string IsDownloadInfo { get; set; }

        //Candy токен
        public string CandyToken { get; set; }

        //Candy мерчантын нэр
        public string CandyMerchantName { get; set; }

        //Candy мерчантын Id
        public string CandyMerchantId { get; set; }

        //Candy мерчантын данс
        public string CandyMerchantAccount { get; set; }

        //ТФ хэрэглэгчийн нэр
        public string TFinanceEmail { get; set; }

        //ТФ хэрэглэгчийн нууц үг
        public string TFinancePassword { get; set; }

        //Pocket апп-н id
        public string PocketClientId { get; set; }

        //Pocket апп-н нууц түлхүүр
        public string PocketClientSecret { get; set; }

        //HiPay entity id
        public string HiPayEntityId { get; set; }

        //HiPay токен
        public string HiPayToken { get; set; }

        //QPay нэхэмжлэхийн id
        public string QPayInvoiceId { get; set; }

        //SuperUp апп-н Id
        public string SuperUpClientId { get; set; }

        //SuperUp нууц түлхүүр
        public string SuperUpClientSecret { get; set; }

        //Төлөв Статусын төрөлд хамаарна.
        public string Status { get; set; }
    }
}
