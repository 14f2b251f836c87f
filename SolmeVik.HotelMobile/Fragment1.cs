/*
 * A test screen whose button counts its own clicks and, on each click, opens the taxpayer screen
 * with a callback for the chosen taxpayer.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;
using System;

namespace SolmeVik.HotelMobile
{
    public class Fragment1 : BaseLayout
    {
        Button btnTest;
        /// <summary>
        /// Click count shown on the button; it lives only as long as this instance.
        /// </summary>
        int index = 0;

        public Fragment1(Context context) : base(context)
        {
            ActivityId = typeof(Fragment1).Name;
            LayoutName = "fragment1";
            // Runs after ActivityId and LayoutName are set, and finds btnTest through View, which
            // must exist by then.
            InitControls();
        }

        public override void InitControls()
        {
            base.InitControls();
            btnTest = View.FindViewById<Button>(Resource.Id.btnTest);
            btnTest.Click += CdeRoom_Click;
            btnTest.Text = index.ToString() + string.Empty;
        }
        private void CdeRoom_Click(object sender, EventArgs e)
        {
            index++;
            btnTest.Text = index.ToString() + string.Empty;

            TaxPayerActivity.SetTaxPayer = SetTaxPayer;
            ActivityUtils.StartActivity(typeof(TaxPayerActivity), this.View.Context);
        }
        private void SetTaxPayer(bool isOrganization, string taxPayerId, string taxPayerName)
        {
        }
    }
}
