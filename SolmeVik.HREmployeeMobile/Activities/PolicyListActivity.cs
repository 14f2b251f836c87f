/*
 * Shows the company policy files in a grid view, ordered by Id, and opens PolicyLineActivity for
 * the tapped file. The list is loaded from InitControls, from every OnResume and from
 * pull-to-refresh, and each load replaces fileDesigns and the adapter. The click handler passes
 * the tapped file's PkId under "FileDesignPkId".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.BusinessLogic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Дүрэм, журам", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PolicyListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// This keeps the order in which the server returned the files. The adapter gets a sorted
        /// copy, so click positions index the adapter, not this list.
        /// </summary>
        List<FileDesign> fileDesigns;
        PolicyListAdapter policyListAdapter;
        SmartGridView sgvSeminar;
        SmartImageView imgNull;
        SwipeRefreshLayout swipeRefreshLayout1;

        public PolicyListActivity()
        {
            LayoutName = "seminar_list";
        }

        public override void InitControls()
        {
            base.InitControls();
            sgvSeminar = this.FindViewById<SmartGridView>("sgvSeminar");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            swipeRefreshLayout1 = this.FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");

            sgvSeminar.ItemClick += SgvSeminar_ItemClick;

            // Refreshing is turned off as soon as LoadData returns at its first await, while the
            // fetch is still running.
            swipeRefreshLayout1.Refresh += delegate (object sender, EventArgs e)
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };
            Window.SetSoftInputMode(SoftInput.StateHidden);

            LoadData();
        }
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Fetches the policy files. With at least one file, a new adapter is built over the sorted
        /// copy and the grid is shown. With none, imgNull is shown instead. Errors are reported,
        /// and the loading indicator is always closed in finally.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                fileDesigns = new List<FileDesign>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    fileDesigns = await businessLogic.GetCompanyPolicies();
                }
                if (fileDesigns.Count > 0)
                {
                    // Sorts by ascending Id, so files with ids 3, 1 and 2 are listed as 1, 2 and
                    // 3. Files with equal ids keep the order the server returned.
                    policyListAdapter = new PolicyListAdapter(this, fileDesigns.
                        OrderBy(a=>a.Id).ToList());
                    sgvSeminar.Adapter = policyListAdapter;
                    imgNull.Visibility = ViewStates.Gone;
                    sgvSeminar.Visibility = ViewStates.Visible;
                    policyListAdapter.NotifyDataSetChanged();
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvSeminar.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        void SgvSeminar_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Items are read through the adapter, whose list is in sorted order, so the position
            // matches what the user sees. The next screen gets PkId, not the Id used for sorting.
            var fileDesign = policyListAdapter[e.Position];
            ActivityUtils.StartActivity<PolicyLineActivity>(this, new Dictionary<string, object>()
            {
                { "FileDesignPkId", fileDesign.PkId },
            });
        }
    }
}
