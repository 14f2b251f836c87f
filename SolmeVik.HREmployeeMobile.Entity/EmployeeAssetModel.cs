/*
 * Row for an asset held by an employee, with type, measure, location, usage figures and ending
 * quantity, plus two computed display strings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeeAssetModel
    {
        public Int64 AssetPkId { get; set; }
        public String AssetTypeId { get; set; }
        public String AssetTypeName { get; set; }
        public String AssetId { get; set; }
        public String MeasureId { get; set; }
        public String MeasureName { get; set; }
        public String AssetLocationId { get; set; }
        public String AssetLocationName { get; set; }
        public DateTime? ServeDate { get; set; }
        public Int16 UsageYear { get; set; }
        public Int16 UsageNorm { get; set; }
        public Decimal EndQty { get; set; }

        /// <summary>
        /// Joins location id and name; a null part becomes empty, so both null give " - ".
        /// </summary>
        [NotMapped]
        public String WarehouseName { get { return AssetLocationId + " - " + AssetLocationName; } }
        /// <summary>
        /// Groups thousands and keeps at most two decimals, dropping trailing zeros: 1234.567 gives
        /// 1,234.57 and 0 gives 0. The separators come from the current culture.
        /// </summary>
        [NotMapped]
        public String Quantity { get { return this.EndQty.ToString("##,##0.##"); } }
    }
}
