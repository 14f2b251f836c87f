/*
 * Flattened read model of a sale item: prices, tax and kitchen flags, pick-group placement,
 * modifier data and picture. Flag-like fields such as HasVat are strings. Three members are
 * computed rather than stored. CurrentUnitCost falls back to zero, ItemShowName is clipped to 50
 * characters, and IsActiveTime checks whether the current clock time lies in the BeginTime–EndTime
 * window. The computed members that have setters ignore any value assigned to them.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class ItemView : BaseInfoEntity
    {
        public string Type { get; set; }

        public decimal BasePrice { get; set; }

        public decimal SalePrice { get; set; }

        public string ActiveStatus { get; set; }

        public string Barcode { get; set; }

        public string VatpsCategoryId { get; set; }

        public string PrintName { get; set; }

        public string HasVat { get; set; }

        public string HasCityTax { get; set; }

        public long? ItemGroupPkId { get; set; }

        public long? ItemPickGroupPkId { get; set; }

        public long? ItemCategoryPkId { get; set; }

        public byte[] Picture { get; set; }

        public string Measure { get; set; }

        public int PickViewOrder { get; set; }

        public string PickColor { get; set; }

        public decimal? EndQty { get; set; }

        public decimal? UnitCost { get; set; }

        /// <summary>
        /// A null UnitCost reads as 0, so callers always get a plain decimal; a missing cost and a
        /// stored 0 look the same here.
        /// </summary>
        public decimal CurrentUnitCost
        {
            get
            {
                if (UnitCost.HasValue)
                {
                    return UnitCost.Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        public string IsPrintToKitchen { get; set; }

        public long? InventoryAccountPkId { get; set; }

        public string IsUseDiscount { get; set; }

        public long? PrinterPkId { get; set; }

        public string UseBonus { get; set; }

        public string HasBonus { get; set; }

        public string BeginTime { get; set; }

        public string EndTime { get; set; }

        public decimal FeeItemPercent { get; set; }
        /// <summary>
        /// Modifier-н нэмэрт дугаар
        /// </summary>
        public long? ModifierPkId { get; set; }

        public string IsModifier { get; set; }

        public int ViewOrder { get; set; }

        public string IsTime { get; set; }

        public string ItemType { get; set; }

        public decimal ModifierMinQty { get; set; }

        public string ModifierName { get; set; }

        public decimal ConvertQty { get; set; }

        public string IsProduct { get; set; }

        /// <summary>
        /// Name + String.Empty turns a null Name into "" so Length cannot throw; a null Name then
        /// takes the else branch and is returned as null. A 60-character name keeps its first 50
        /// characters.
        /// </summary>
        public string ItemShowName
        {
            get
            {
                if ((Name + String.Empty).Length > 50)
                {
                    return Name.Substring(0, 50);
                }
                else
                {
                    return Name;
                }
            }
            set { }
        }

        public long? WarehouseTypePkId { get; set; }

        public object FoodPicture { get; set; }

        /// <summary>
        /// If either bound is missing, is "00:00" or is not exactly five characters long, there is
        /// no time limit and the item counts as active.
        /// </summary>
        public bool IsActiveTime
        {
            get
            {
                if (String.IsNullOrEmpty(BeginTime) || BeginTime == "00:00" || BeginTime.Length != 5)
                {
                    return true;
                }
                if (String.IsNullOrEmpty(EndTime) || EndTime == "00:00" || EndTime.Length != 5)
                {
                    return true;
                }

                // Both bounds are placed on today's date with ":59" seconds. The window therefore
                // opens 59 seconds into the BeginTime minute and closes at the last second of the
                // EndTime minute.
                DateTime now = DateTime.Now;
                var beginTime = DateTime.Parse(now.Date.ToString("yyyy/MM/dd") + " " + BeginTime + ":59");
                var endTime = DateTime.Parse(now.Date.ToString("yyyy/MM/dd") + " " + EndTime + ":59");

                // A begin later than the end means the window crosses midnight. Take 22:00–02:00.
                // At 23:30, now is past 02:00:59, so the end moves to tomorrow and the result is
                // true. At 01:00, the begin moves to yesterday and the result is true. At 12:00,
                // the end moves to tomorrow, but 12:00 is before 22:00:59, so the result is false.
                if (beginTime > endTime)
                {
                    if (now > endTime)
                    {
                        endTime = endTime.AddDays(1);
                    }
                    else
                    {
                        beginTime = beginTime.AddDays(-1);
                    }
                }

                if (now >= beginTime && now <= endTime)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set { }
        }

        /// <summary>
        /// [NotMapped] excludes PictureUrl from database mapping, so it holds a value only when
        /// code assigns one.
        /// </summary>
        [NotMapped]
        public string PictureUrl { get; set; }
    }
}
