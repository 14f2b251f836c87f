/*
 * Binds one ItemModel to each row of the item list layout, showing name, code, barcode, sale price
 * and stock quantity. Base price and unit cost appear only for users without the ItemFilter
 * ShowOnlySalePrice permission.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    public class ItemListAdapter : BaseListRowAdapter<ItemModel>
    {
        public override string LayoutName => "item_list_row";

        public ItemListAdapter(Context context, List<ItemModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);

                var group = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llPrice");
                var itemName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemName");
                var itemId = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemId");
                var barcode = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBarcode");
                var basePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBasePrice");
                var salePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtSalePrice");
                var unitCost = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtUnitCost");
                var endQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtEndQty");

                // Datasource is the list passed to the constructor (listFiltered on the list
                // screen), so the position follows the rows that screen shows.
                var item = Datasource[position];

                itemName.Text = item.Name;
                itemId.Text = item.Id;
                barcode.Text = item.Barcode;
                salePrice.Text = Tools.AmountToText(item.SalePrice);
                endQty.Text = Tools.AmountToText(item.EndQty);

                // With the permission, the llPrice group is hidden and base price and unit cost
                // are left unset. Otherwise the group is made visible again, which matters when a
                // reused row view was hidden on an earlier bind.
                if (ApplicationUtils.HasPermission("ItemFilter", "ShowOnlySalePrice"))
                {
                    group.Visibility = ViewStates.Gone;
                }
                else
                {
                    group.Visibility = ViewStates.Visible;
                    basePrice.Text = Tools.AmountToText(item.BasePrice);
                    unitCost.Text = Tools.AmountToText(item.UnitCost);
                }

                // The row background is applied on every bind, for new and reused views alike.
                convertView.SetBackgroundResource(Resource.Drawable.rowBackground);
            }
            catch (Exception ex)
            {
                // Binding errors are shown through the adapter's Context and are not rethrown.
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
