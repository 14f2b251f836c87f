using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
namespace SolmeVik.RetailMobile.Entity
{
    //Хямдралын загварын мөр
    public class DiscountTemplateLine : BaseAuditableEntity, IStatusable
    {
        //Толгой (Хямдралын загвар)-ын PkId
        public long? DiscountTemplatePkId { get; set; }

        //Агуулах
        public long? WarehousePkId { get; set; }

        //Барааны бүлэг
        public long? ItemGroupPkId { get; set; }

        //Брэнд
        public long? BrandPkId { get; set; }

        //Барааны ангилал
        public long? ItemCategoryPkId { get; set; }

        //Хэмжих нэгж
        public long? MeasurePkId { get; set; }

        //Барааны онцлог
        public long? ItemSpecialFeaturePkId { get; set; }

        //Ямар үеээс эхэлж хямдралын тооцоо хийх
        public string BeginTime { get; set; }

        //Хямдралын тооцооны төгсгөл
        public string EndTime { get; set; }

        //Хямдралын хувь
        public decimal DiscountPercent { get; set; }

        //Хямдралын дүн
        public decimal DiscountAmount { get; set; }

        //Хямдралын тоо хэмжээ
        public decimal DiscountQty { get; set; }

        //Аль өдөр хамаарах вэ 1,2,3,4,5,6,7 зэрэг утга авна.
        public string DayOfWeek { get; set; }

        //Төлөв Статусын төрөлд хамаарна.
        public string Status { get; set; }
        /// <summary>
        /// The ids and names below sit beside the PkId filters above for display. Nothing in this
        /// type keeps them in step with those keys.
        /// </summary>
        public string BrandId { get; set; }
        public string BrandName { get; set; }
        public string WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        public string ItemCategoryId { get; set; }
        public string ItemCategoryName { get; set; }
        /// <summary>
        /// Unlike its neighbours, this has no Id/Name pair. It is one string for the group, whose
        /// key is ItemGroupPkId.
        /// </summary>
        public string ItemGroup { get; set; }


    }
}
