/*
 * Two small screens built on BaseAppCompatActivity. One edits a quantity that arrives in the
 * intent and hands the parsed value back through the static ChangeQty callback before closing. The
 * other lets the user choose dine-in, take-away or delivery. It stores the choice as a one-letter
 * code in the order header it received and passes that header on to the sale screen.
 */
using Android.App;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using Android.Content;
using Android.Views;
using System;
using Android.Webkit;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Widget;
using Android.Support.V7.App;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.Droid.UI;
using Android.Graphics;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.RestaurantPOSMobile.Entity;
using System.Linq;


namespace SolmeVik.RestaurantPOSMobile.View
{
    [Activity(Label = "Хөнгөлөлт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DiscountActivity : BaseAppCompatActivity
    {
        public DiscountActivity()
        {
            ActivityId = "DiscountActivity";
            LayoutName = "disount";
        }

        SmartEditText txtQty;

        /// <summary>
        /// This is static, so it must be assigned before the screen opens. It receives the edited
        /// value, and one caller's assignment replaces another's.
        /// </summary>
        public static Action<decimal> ChangeQty { get; set; }

        public override void InitControls()
        {
            base.InitControls();
            // When the configuration has no halls, the method returns before any control is found,
            // and no click handlers are attached.
            if (GeneralConfiguration.ConfigModel.Halls == null || !GeneralConfiguration.ConfigModel.Halls.Any()) { return; };
            var btnOk = FindViewById<SmartButton>(Resource.Id.btnOk);
            var btnCancel = FindViewById<SmartButton>(Resource.Id.btnCancel);
            txtQty = FindViewById<SmartEditText>(Resource.Id.txtQty);
            btnCancel.SetBackgroundTint("colorCancelTile");
            // The "##,##0.##" format shows, for example, 1234.5 as "1,234.5" and 0 as "0", with at
            // most two decimals.
            txtQty.Text = Intent.GetObject<decimal>("Qty").ToString("##,##0.##");
            btnCancel.Click += (s, e) =>
            {
                Finish();
            };
            btnOk.Click += (s, e) =>
            {
                decimal qty;
                // Parses with the current culture, whose default number style accepts group
                // separators, so the formatted text reads back. Unparsable text leaves the screen
                // open and calls nothing.
                if (!decimal.TryParse(txtQty.Text, out qty)) { return; }
                if (ChangeQty != null)
                {
                    ChangeQty(qty);
                }
                Finish();
            };
        }


    }

    [Activity(Label = "Захиалгын төрөл сонгох", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class OrderTypeChooseActivity : BaseAppCompatActivity
    {
        RelativeLayout btnDineIn;
        RelativeLayout btnTakeAway;
        RelativeLayout btnDelivery;
        SmartButton btnContinue;

        ImageView imgDineIn;
        ImageView imgTakeAway;
        ImageView imgDelivery;

        RestaurantPOS.OrderHeader orderHeader;
        /// <summary>
        /// Order type codes are "I" for dine-in, "T" for take-away and "D" for delivery. The
        /// default "I" matches dine-in being pre-selected below.
        /// </summary>
        string orderType = "I";

        public OrderTypeChooseActivity()
        {
            ActivityId = "OrderTypeChooseActivity";
            LayoutName = "order_type";
        }

        public override void InitControls()
        {
            base.InitControls();
            btnDineIn = FindViewById<RelativeLayout>(Resource.Id.btnDineIn);
            btnTakeAway = FindViewById<RelativeLayout>(Resource.Id.btnTakeAway);
            btnDelivery = FindViewById<RelativeLayout>(Resource.Id.btnDelivery);

            imgDineIn = FindViewById<ImageView>(Resource.Id.imgDineIn);
            imgTakeAway = FindViewById<ImageView>(Resource.Id.imgTakeAway);
            imgDelivery = FindViewById<ImageView>(Resource.Id.imgDelivery);

            btnContinue = FindViewById<SmartButton>(Resource.Id.btnContinue);

            btnDineIn.Selected = true;

            RunOnUiThread(delegate
            {
                // Each option's handler shows only its own image and marks only its own layout
                // selected. This keeps exactly one option visible and stored in orderType.
                btnDineIn.Click += (a, b) =>
                {
                    imgDineIn.Visibility = ViewStates.Visible;
                    imgTakeAway.Visibility = ViewStates.Gone;
                    imgDelivery.Visibility = ViewStates.Gone;

                    btnDineIn.Selected = true;
                    btnDelivery.Selected = false;
                    btnTakeAway.Selected = false;

                    orderType = "I";
                };
                btnTakeAway.Click += (a, b) =>
                {
                    imgTakeAway.Visibility = ViewStates.Visible;
                    imgDineIn.Visibility = ViewStates.Gone;
                    imgDelivery.Visibility = ViewStates.Gone;

                    btnTakeAway.Selected = true;
                    btnDelivery.Selected = false;
                    btnDineIn.Selected = false;

                    orderType = "T";
                };
                btnDelivery.Click += (a, b) =>
                {
                    imgDelivery.Visibility = ViewStates.Visible;
                    imgTakeAway.Visibility = ViewStates.Gone;
                    imgDineIn.Visibility = ViewStates.Gone;

                    btnDelivery.Selected = true;
                    btnTakeAway.Selected = false;
                    btnDineIn.Selected = false;

                    orderType = "D";
                };
            });
            // Relies on OnLoadActivity having read orderHeader from the intent. It writes the
            // chosen code into that header, hands it to SaleActivity, and closes this screen.
            btnContinue.Click += (a, b) =>
            {
                orderHeader.OrderType = orderType;
                ActivityUtils.StartActivity(typeof(SaleActivity), this, new Dictionary<string, object> { { "OrderHeader", orderHeader } });
                Finish();
            };
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            orderHeader = Intent.GetObject<RestaurantPOS.OrderHeader>("OrderHeader");
        }

    }
}
