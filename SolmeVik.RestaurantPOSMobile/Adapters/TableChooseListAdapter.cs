/*
 * Binds a name row on a coloured background for mixed item types. ItemPickGroup rows use their Id
 * and Color. Other rows use BaseInfoEntity.Name and, when they are a MenuCategory, its Color.
 * TableView rows also show a has-document icon.
 */
using System.Collections.Generic;
using SolmeVik.Droid.Core;
using SolmeVik.RestaurantPOSMobile.Entity;
using Android.Views;
using SolmeVik.RestaurantPOS;
using Android.Widget;
using Android.Graphics;

namespace SolmeVik.RestaurantPOSMobile.Adapters
{
    public class TableChooseListAdapter<T> : BaseRowAdapter<T>
    {
        public TableChooseListAdapter(Android.Content.Context context, List<T> connectionInfos, System.Action dismiss) : base(context, connectionInfos, dismiss)
        {
        }
        public override string LayoutName
        {
            get { return "room_row"; }
        }

        public override void InitilizeControls(int position, Android.Views.View convertView, ViewGroup parent)
        {
            LinearLayout llMenu = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llMenu");
            TextView txtName = ResourcesUtils.FindViewById<TextView>(convertView, "txtName");
            ImageView imgHasDocument = ResourcesUtils.FindViewById<ImageView>(convertView, "imgHasDocument");
            // The icon starts hidden on every bind, and only a TableView with HasDocument set
            // makes it visible again below.
            imgHasDocument.Visibility = ViewStates.Gone;
            var row = Datasource[position];
            if (row is ItemPickGroup)
            {
                var item = row as ItemPickGroup;
                txtName.Text = (row as ItemPickGroup).Id;
                // Color.ParseColor throws on text it cannot parse, so a non-empty colour must be a
                // valid colour string such as #FF0000.
                if (!string.IsNullOrEmpty(item.Color))
                {
                    llMenu.SetBackgroundColor(Color.ParseColor(item.Color));
                }
            }
            else
            {
                var menuCat = row as MenuCategory;
                // Any row that is not an ItemPickGroup must derive from BaseInfoEntity, because
                // otherwise the cast gives null and reading Name throws.
                txtName.Text = (row as FENVOTRO.Common.BaseInfoEntity).Name;
                if (menuCat != null && !string.IsNullOrEmpty(menuCat.Color))
                {
                    llMenu.SetBackgroundColor(Color.ParseColor(menuCat.Color));
                }
            }
            // This check runs after the name and colour step, whichever branch the row took there.
            if (row is TableView)
                imgHasDocument.Visibility = (row as TableView).HasDocument ? ViewStates.Visible : ViewStates.Gone;
        }

        public T GetRow(int posotion)
        {
            return Datasource[posotion];
        }
    }
}
