/*
 * Binds each Menu entry to a home menu row, setting its name, an optional count badge and an icon
 * looked up by drawable name. When custom colored icons are enabled, the icon is tinted with the
 * brand color, and a generic list icon is used if the name matches no drawable.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Util;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.Droid.UI.Adapters
{
    public class HomeMenuAdapter : BaseRowAdapter<Menu>
    {
        public HomeMenuAdapter(Context context, List<Menu> menus, Action dismiss) : base(context, menus, dismiss) { }

        public override string LayoutName => "ui_homemenu_row";

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            var txtMenuName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtMenuName");

            var llCount = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llCount");

            var txtCount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCount");

            var imgView = ResourcesUtils.FindViewById<ImageView>(convertView, "imageView");

            Menu menu = Datasource[position];
            txtMenuName.Text = menu.Name;

            // The badge is made visible only when counting is enabled and the count is positive.
            // For example, a count of 0 leaves the layout's visibility as it was.
            if (menu.ShowMenuCount)
            {
                if (menu.MenuCount > 0)
                {
                    llCount.Visibility = ViewStates.Visible;
                    txtCount.Text = menu.MenuCount.ToString();
                }
            }

            // A result of 0 means no drawable named by ImageSource was found.
            int resourceId = ResourcesUtils.GetIdentifier(convertView.Context, menu.ImageSource, "drawable");
            if (ControlUtils.IsUseCustomColorIcon)
            {
                Drawable drawable = ResourcesUtils.GetColoredImage(ResourcesUtils.GetDrawable(convertView.Context, menu.ImageSource, 128, 128), ControlUtils.BrandColor);
                // When ImageSource names no drawable, the generic ic_list icon is shown instead,
                // tinted the same way.
                if (resourceId == 0)
                {
                    drawable = ResourcesUtils.GetColoredImage(ResourcesUtils.GetDrawable(convertView.Context, "ic_list", 128, 128), ControlUtils.BrandColor);
                }
                imgView.SetImageDrawable(drawable);
            }
            else
            {
                imgView.SetImageResource(resourceId);
            }
            convertView.SetBackgroundResource(Resource.Drawable.click_list_white);
        }
    }
}
