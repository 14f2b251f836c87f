/*
 * Fills each info row by writing the item's Id and Name into the two text views of the
 * info_listview_row layout, after the base adapter's own setup. It then shades the row's container
 * from IsClicked and attaches a ViewClick touch listener that carries the row position.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.Droid.UI.Adapters
{
    public class InfoListViewAdapter<T> : BaseListViewRowAdapter<T> where T : IListViewInfo, IInfoEntity
    {
        public InfoListViewAdapter(Context context, List<T> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override string LayoutName => "info_listview_row";

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);
            var linearLayout = ResourcesUtils.FindViewById<LinearLayout>(convertView, "linearLayout");
            var txtId = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtId");
            var txtName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtName");

            // Each text view and the container is looked up by name and used only if found, so a
            // layout missing one of them still binds the others.
            var item = Datasource[position];
            if (txtId != null)
            {
                txtId.Text = item.Id;
            }

            if (txtName != null)
            {
                txtName.Text = item.Name;
            }

            if (linearLayout != null)
            {
                linearLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, item.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                AddTouchListener(linearLayout, "ViewClick", position);
            }
        }
    }
}
