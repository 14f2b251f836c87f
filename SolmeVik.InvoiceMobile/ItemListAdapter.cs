/*
 * Fills each row of the item list layout from one Item in the data source. InitilizeControls lets
 * the base adapter prepare the row first. It then looks up the text views by resource name and
 * writes the item at the given position into them. Errors during binding go to
 * UserInterfaceUtils.ShowError instead of propagating out of the list.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.Entity;
using Syncfusion.SfDataGrid;

namespace SolmeVik.InvoiceMobile
{
    public class ItemListAdapter : BaseListRowAdapter<Item>
    {
        public override string LayoutName => "item_list_row";

        public ItemListAdapter(Android.Content.Context context, List<Item> listModels, Action dismiss)
               : base(context, listModels, dismiss)
        {

        }
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                SmartTextView txtName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtName");
                SmartTextView txtBarcode = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBarcode");
                SmartTextView txtSalePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtSalePrice");
                SmartTextView txtItemCategory = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemCategory");

                var item = Datasource[position];

                // Shows Id and Name joined by a dash, so Id 7 and Name "Pen" gives "7 - Pen".
                txtName.Text = item.Id + " - " + item.Name;
                // Interpolation turns a null barcode into an empty string instead of failing.
                txtBarcode.Text = $"{item.Barcode}";
                // The sale price uses its default formatting under the current culture.
                txtSalePrice.Text = $"{item.SalePrice}";
            }
            catch (Exception ex)
            {
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
