using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    /// <summary>
    /// Warehouse with its posting accounts. Every account key is nullable, but WarehouseRegionPkId
    /// is not, so an unset region reads as 0 rather than null. CheckBalance is a string flag.
    /// </summary>
    public class BaseWarehouse : BaseInfoEntity, IStatusable
    {
        //Төрөл
        public string Type { get; set; }

        //Зардлын данс
        public long? CostAccountPkId { get; set; }

        //Борлуулалтын орлогын данс
        public long? SalesRevenueAccountPkId { get; set; }

        //Борлуулалт урамшууллын зардлын данс.
        public long? SalePromotionAccountPkId { get; set; }

        //Борлуулалтын Авлага данс
        public long? SalesCreditAccountPkId { get; set; }

        //Худалдан авалтын өглөгийн данс
        public long? PurchaseCreditAccountPkId { get; set; }

        //Зарлагын данс
        public long? ExpenseAccountPkId { get; set; }

        //Ялгаа
        public long? VarianceAccountPkId { get; set; }

        //Өргөрөг
        public decimal? Latitude { get; set; }

        //Уртраг
        public decimal? Longitude { get; set; }

        //Үнийн эрэмбэлэлтийн суваг
        public long? PriceChannelPkId { get; set; }

        //Бүс нутаг
        public long WarehouseRegionPkId { get; set; }

        //Үлдэгдэл шалгах эсэх
        public string CheckBalance { get; set; }

        //Өгөгдлийн сангийн нэр
        public string DatabaseName { get; set; }

        //Төлөв
        public string Status { get; set; }
    } 
}
