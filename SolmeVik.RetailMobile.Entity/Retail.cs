using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    //Дэлгүүрийн тохиргоо
    public class Retail : BaseInfoEntity, IStatusable
    {
        //Нээх цаг
        public DateTime? OpenTime { get; set; }

        //Хямдралын загвар
        public long? DiscountTemplatePkId { get; set; }

        //Зардлын данс
        public long? CostAccountPkId { get; set; }

        //Үнийн эрэмбэлэлтийн суваг
        public long? PriceChannelPkId { get; set; }

        //Баркодын эхлэх index
        public int BarCodeStartIndex { get; set; }

        //Баркодын урт
        public int BarCodeLenght { get; set; }

        //Тоо хэмжээний эхлэх index
        public int QtyStartIndex { get; set; }

        //Тоо хэмжээний урт
        public int QtyLenght { get; set; }

        //Уншсан баркодын урт
        public int BarcodeReadLenght { get; set; }

        //Candy хувь
        public decimal CandyPercent { get; set; }

        //Candy нэмэх эсэх
        public string IsAddCandy { get; set; }

        //Candy ашиглах эсэх
        public string IsUseCandy { get; set; }

        //Баримтын загварууд
        public long? BillDesignPkId { get; set; }
        /// <summary>
        /// Invoice and receipt layouts have their own keys beside BillDesignPkId. Each is nullable
        /// independently, so any of the three can be left unset.
        /// </summary>
        public long? InvoiceDesignPkId { get; set; }
        public long? ReceiptDesignPkId { get; set; }

        //Төлөв Статусын төрөлд хамаарна.
        public string Status { get; set; }
       
    }
}
