using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    //Харилцагч
    public class Customer : BaseInfoEntity, IStatusable
    {
        //Иргэн эсэх
        public string IsCitizen { get; set; }

        //Утасны дугаар
        public string Mobile { get; set; }

        //Хаяг
        public string Address { get; set; }

        //Регистрийн дугаар
        public string RegistryNumber { get; set; }

        //Үнийн эрэмбэлэлтийн суваг
        public long? PriceChannelPkId { get; set; }

        //Харилцагчийн бүлэг
        public long? CustomerGroupPkId { get; set; }
        
        //Өглөгийн данс
        public long? PayableAccountPkId { get; set; }

        //Авлагын данс
        public long? ReceivableAccountPkId { get; set; }

        //НӨАТ-аас чөлөөлөгдсөн эсэх
        public string IsVatFree { get; set; }

        //Борлуулалтын орлогын данс
        public long? SalesRevenueAccountPkId { get; set; }

        //Борлуулалтын Авлага данс
        public long? SalesCreditAccountPkId { get; set; }

        //Төлөв Статусын төрөлд хамаарна.
        public string Status { get; set; }
    }
}
