/*
 * Binds a menu item row: it reads the item at a position as an ItemView and shows its name and
 * price. When the item has a picture, it loads it from the current application server with
 * FFImageLoading. Otherwise it tints the image with the item's pick colour and centres the text
 * block in black on a transparent background.
 */
using System.Collections.Generic;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RestaurantPOSMobile.Entity;
using Android.Widget;
using Android.Graphics;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.RestaurantPOSMobile.Adapters
{
    public class TableFoodListAdapter<T> : BaseRowAdapter<T>
    {
        public TableFoodListAdapter(Android.Content.Context context, List<T> connectionInfos, System.Action dismiss) : base(context, connectionInfos, dismiss)
        {
        }
        public override string LayoutName
        {
            get { return "table_food_list_row"; }
        }

        public override void InitilizeControls(int position, Android.Views.View convertView, ViewGroup parent)
        {
            SmartTextView txtName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtName");
            SmartTextView txtPrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPrice");
            ImageView imgFood = ResourcesUtils.FindViewById<ImageView>(convertView, "imgFood");
            RelativeLayout relativeLayout = ResourcesUtils.FindViewById<RelativeLayout>(convertView, "relativeLayout");
            LinearLayout llText = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llText");

            var item = Datasource[position] as ItemView;
            txtName.Text = item.Name;
            // SalePrice uses its default ToString, with no grouping or rounding, unlike the total
            // in the order list.
            txtPrice.Text = $"{item.SalePrice}₮";

            if (!string.IsNullOrEmpty(item.PictureUrl))
            {
                try
                {
                    string imagePath = $"http://{ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.PictureUrl}";
                    FFImageLoading.ImageService.Instance.LoadUrl(imagePath).LoadingPlaceholder("loading.png", FFImageLoading.Work.ImageSource.ApplicationBundle).Into(imgFood);
                }
                catch
                {
                    // Exceptions raised while the URL is built or the load is started fall back to
                    // the splash drawable.
                    imgFood.SetImageResource(Resource.Drawable.splash);
                }
            }
            else
            {
                if(!string.IsNullOrEmpty(item.PickColor))
                {
                    imgFood.SetColorFilter(Color.ParseColor(item.PickColor));
                }
                // Width matches the parent and height wraps the text, and CenterInParent places
                // the block in the middle of its RelativeLayout parent.
                RelativeLayout.LayoutParams params_ = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                params_.AddRule(LayoutRules.CenterInParent);
                llText.LayoutParameters = params_;
                llText.SetBackgroundColor(Color.Transparent);
                txtName.SetTextColor(Color.Black);
                txtPrice.SetTextColor(Color.Black);
            }
        }

        public T GetRow(int posotion)
        {
            return Datasource[posotion];
        }
    }
}
