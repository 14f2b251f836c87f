/*
 * Flat item read model that joins the item's own keys with the display codes and names of its
 * group, measure, second measure, brand, category, vendor and conversion item, plus price, cost
 * and quantity figures; it holds no logic.
 */
using System;
namespace SolmeVik.RetailMobile.Entity
{
    public class ItemModel
    {
        public long PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }       
        public string Barcode { get; set; }

        public long ItemGroupPkId { get; set; }
        public string ItemGroupId { get; set; }        

        public long? MeasureGroupPkId { get; set; }

        public long? MeasurePkId { get; set; }
        public string MeasureId { get; set; }
        public string MeasureName { get; set; }

        /// <summary>
        /// A second measure key, code and name kept beside MeasurePkId; nothing here relates the
        /// two or converts quantities between them.
        /// </summary>
        public long? EquMeasurePkId { get; set; }
        public string EquMeasureId { get; set; }
        public string EquMeasureName { get; set; }

        public long? BrandPkId { get; set; }
        public string BrandId { get; set; }
        public string BrandName { get; set; }

        
        public long? ItemCategoryPkId { get; set; }
        public string ItemCategoryId { get; set; }
        public string ItemCategoryName { get; set; }
                
        public long? VendorPkId { get; set; }
        public string VendorName { get; set; }  
        
        public string Type { get; set; }

        /// <summary>
        /// Non-nullable, so an unset account reads as 0 rather than null.
        /// </summary>
        public long InventoryAccountPkId { get; set; }

        public decimal BasePrice { get; set; }
        public decimal SalePrice { get; set; }         
        public decimal WholeQty { get; set; }
        public decimal WholePrice { get; set; }
        public decimal UnitCost { get; set; }
        public decimal EndQty { get; set; }
        public decimal QtyInPackage { get; set; }

        /// <summary>
        /// ConvertItemPkId defaults to null and ConvertQty to 0 when no conversion item is filled
        /// in.
        /// </summary>
        public long? ConvertItemPkId { get; set; }
        public string ConvertItemId { get; set; }
        public string ConvertItemName { get; set; }
        public long? ConvertItemAccountPkId { get; set; }
        public decimal ConvertQty { get; set; }
        
    }
}
