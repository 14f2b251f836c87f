using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    //Бараа харах борлуулах цэг, дэлгүүр, зочид буудал, оператор г.м
    public class StoreView : BaseInfoEntity, IStatusable
    {
        /// <summary>
        /// Nullable, so a store may have no channel. Customer, Retail and BaseWarehouse carry a
        /// PriceChannelPkId of the same type.
        /// </summary>
        public long? PriceChannelPkId { get; set; }

        //Хямдралын загвар
        public long? DiscountTemplatePkId { get; set; }

        //Зардлын данс
        public long? CostAccountPkId { get; set; }

        //Борлуулалтын орлогын данс
        public long? SalesRevenueAccountPkId { get; set; }

        //Борлуулалт урамшууллын зардлын данс.
        public long? SalePromotionAccountPkId { get; set; }

        //Борлуулалтын Авлага данс
        public long? SalesCreditAccountPkId { get; set; }

        //Төрөл: Агуулах, дэлгүүр, оператор, зочид буудал г.м
        public string Type { get; set; }

        //Төлөв
        public string Status { get; set; }
    }
}
