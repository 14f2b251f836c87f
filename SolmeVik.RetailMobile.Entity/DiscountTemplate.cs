using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    //Хямдрал үүсгэх загвар
    public class DiscountTemplate : BaseInfoEntity, IStatusable
    {
        //Идвэхжэх огноо
        public DateTime BeginDate { get; set; }

        //Дуусах огноо
        public DateTime EndDate { get; set; }

        //Барааны тухайн зөвхөн иймэрхүү хямдралтай эсэх
        public string IsWholeItemDiscount { get; set; }

        //Тоймлох арга
        public string RoundMethod { get; set; }

        //Төлөв Статусын төрөлд хамаарна.
        public string Status { get; set; }
    }
}
