/*
 * Fills one row of an item list from an Item, using the layout info_item_row. It writes the id,
 * the name and the sale price, then sets a background and a touch listener on the outer
 * LinearLayout. It follows the same base-adapter pattern as the housekeeping row adapter: the base
 * setup runs first, then the Item at the position fills the views that were found.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Utils;
namespace SolmeVik.HotelMobile.Views.Adapter
{
    public class ItemsListRowAdapter : BaseListViewRowAdapter<Item>
    {
        public override string LayoutName
        {
            get { return "info_item_row"; }
        }

        public ItemsListRowAdapter(Context context, List<Item> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        #region Abstracts

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            var linerLayout = convertView.FindViewById<LinearLayout>("linearLayout");
            SmartTextView txtItemId = convertView.FindViewById<SmartTextView>("txtItemId");
            SmartTextView txtItemName = convertView.FindViewById<SmartTextView>("txtItemName");
            SmartTextView txtSalePrice = convertView.FindViewById<SmartTextView>("txtSalePrice");

            // Datasource is indexed directly, so position must be within the list passed to the
            // constructor.
            var row = base.Datasource[position];

            if (txtItemId != null)
            {
                txtItemId.Text = row.Id;
            }
            if (txtItemName != null)
            {
                txtItemName.Text = row.Name;
            }
            if (txtSalePrice != null)
            {
                // The price is shown with two decimal places by the shared currency formatter.
                txtSalePrice.Text = Conversion.ToCurrencyString(row.SalePrice, 2);
            }

            if (linerLayout != null)
            {

                // The highlight is set only here from IsClicked, so the row must be bound again
                // after that flag changes for the selection to show.
                linerLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, row.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));

                // The listener carries the action name ViewClick and this row's position.
                AddTouchListener(linerLayout, "ViewClick", position);
            }
        }

        #endregion Abstracts
    }
}
