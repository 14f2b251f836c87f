/*
 * Binds each row of the action menu shown in a dialog. InitilizeControls fills the row layout
 * named by LayoutName with the row's caption and icon, and gives the delete action a red card.
 * GetRow hands the underlying item back to click handlers.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.RestaurantPOSMobile.Entity;

namespace SolmeVik.RestaurantPOSMobile.Adapters
{
    public class MenuListAdapter<T> : BaseRowAdapter<T>
    {
        public MenuListAdapter(Context context, List<T> connectionInfos, Action dismiss)
        : base(context, connectionInfos, dismiss)
        {
        }

        public override string LayoutName
        {
            get
            {
                return "dialog_menu_row";
            }
        }

        public override void InitilizeControls(int position, Android.Views.View convertView, ViewGroup parent)
        {
            var txtButton = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtButton");
            CardView cardView = ResourcesUtils.FindViewById<CardView>(convertView, nameof(cardView));
            SmartImageView imgButton = ResourcesUtils.FindViewById<SmartImageView>(convertView, nameof(imgButton));

            // Rows are read through an as-cast, so every item must be a ButtonListModel; any other
            // T gives a null row here.
            var row = this.Datasource[position] as ButtonListModel;
            txtButton.Text = row.Name;
            if (string.IsNullOrEmpty(row.ImageName))
            {
                imgButton.SetImageResource(Resource.Mipmap.ic_launcher_round);
            }
            else
            {
                // ImageName is looked up by reflection as a field name on Resource.Drawable, so it
                // must match a drawable's name exactly, e.g. "trash". An unknown name makes
                // GetField return null, and reading its value then fails.
                int resId = (int)typeof(Resource.Drawable).GetField(row.ImageName).GetValue(null);
                imgButton.SetImageResource(resId);
            }

            if (row.Id == "btnDelete")
            {
                cardView.SetCardBackgroundColor(Color.Red);
            }
        }

        public T GetRow(int posotion)
        {
            return this.Datasource[posotion];
        }
    }
}
