/*
 * Broad item view used as one flat record: it mixes catalogue text, tax and bonus flags, group,
 * measure, brand, category and department keys, picture bytes, pick-screen order and colour, costs
 * and stock, whole-sale pricing and print quantities. Flags such as HasVat and IsSelected are
 * strings, and stock and cost figures are nullable where a missing value must differ from zero.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
namespace SolmeVik.RetailMobile.Entity
{
    public class ItemView : BaseInfoEntity, IStatusable
    {
        public string ViewId { get; set; }
        public string Type { get; set; }
        public decimal BasePrice { get; set; }
        public decimal SalePrice { get; set; }        
        public string ActiveStatus { get; set; }

        public string Barcode { get; set; }
        public string VatpsCategoryId { get; set; }
        public string PrintName { get; set; }
        
        public string DepartmentName { get; set; }

        public string HasVat { get; set; }
        public string HasCityTax { get; set; }       
        public long? ItemGroupPkId { get; set; }
        public long? ItemPickGroupPkId { get; set; }
        public long? DepartmentPkId { get; set; }
        public long? MeasurePkId { get; set; }
        public string Measure { get; set; }

        public long? BrandPkId { get; set; }
        public string BrandId { get; set; }
        public string BrandName { get; set; }

        public byte[] Picture { get; set; }
        public int PickViewOrder { get; set; }
        public string PickColor { get; set; }
        public decimal? UnitCost { get; set; }
        public string IsFraction { get; set; }
        public string IsUnit { get; set; }
        public string UseBonus { get; set; }
        public string HasBonus { get; set; }
        public string IsUseDiscount { get; set; }
        public decimal? EndQty { get; set; }
        public string IsLocal { get; set; }


        public long? ItemCategoryPkId { get; set; }
        /// <summary>
        /// Nullable, so null means no count was set, which differs from a count of 0.
        /// </summary>
        public int? DepartmentCount { get; set; }
        public string ManufacturerName { get; set; }
        public string ItemCategoryName { get; set; }
        public long? InventoryAccountPkId { get; set; }
        public string SortedOrder { get; set; }

        public string VendorName { get; set; }
        public string TaxPayerName { get; set; }
        public string IsUseTFinance { get; set; }
        public DateTime? TFinanceActiveDate { get; set; }

        public decimal ProfitCategoryPercent { get; set; }
        public decimal ContractDiscountPercent { get; set; }
        public string BarCodeNote {get;set;}
        public string IsSelected{get;set;}
        public decimal WholeQty { get; set; }
        public decimal WholePrice { get; set; }
        public decimal ConvertQty { get; set; }
        public decimal PrintQty { get; set; }


        /// <summary>
        /// Read-only cost that never returns null: it yields UnitCost when set and 0 otherwise, so
        /// callers can do arithmetic without checking HasValue. For example, UnitCost = 12.5 gives
        /// 12.5, and UnitCost = null gives 0.
        /// </summary>
        public decimal CurrentUnitCost
        {
            get
            {
                // A null cost and a real cost of zero both come out as 0 here; read UnitCost
                // directly to tell them apart.
                if(UnitCost.HasValue)
                {
                   return UnitCost.Value;
                }
                return 0;
            }
        }

        /// <summary>
        /// Qty and WarehousePkId are separate from EndQty, and nothing in this class links them.
        /// </summary>
        public decimal Qty { get; set; }      
        public long? WarehousePkId { get; set; }
        public string Status { get; set; }
    }
}
