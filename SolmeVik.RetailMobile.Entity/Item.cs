using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    //Бараа
    public class Item : BaseAuditableEntity, IStatusable
    {
        //Хэвлэгдэх нэр
        public string PrintName { get; set; }

        //Хэмжүүр
        public string Measure { get; set; }

        //Хэлтсийн дотоод код
        public long? DepartmentPkId { get; set; }

        //Барааны групп
        public long? ItemPickGroupPkId { get; set; }

        //Бутархай тоогоор зарагдах эсэх
        public string IsFraction { get; set; }

        //Хэмжүүр байх эсэх
        public string IsUnit { get; set; }

        //Бонус ашиглах эсэх
        public string UseBonus { get; set; }

        //Бонустай эсэх
        public string HasBonus { get; set; }

        //НӨАТ-ын төрөл
        public string VatType { get; set; }

        //Татвар төлөгч
        public long? TaxPayerPkId { get; set; }

        //Хямдралд хамаарагдах эсэх
        public string IsUseDiscount { get; set; }

        //U-Point-той эсэх
        public string HasUPoint { get; set; }

        //ТФ-д хамаарагдах эсэх
        public string IsUseTFinance { get; set; }

        //ТФ идэвхжсэн огноо
        public DateTime? TFinanceActiveDate { get; set; }

        //Төлөв Статусын төрөлд хамаарна.
        public string Status { get; set; }
    }
}
