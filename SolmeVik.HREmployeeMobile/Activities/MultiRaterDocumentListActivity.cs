/*
 * Shows the user's multi-rater evaluation documents in a grid view. Tapping a document opens
 * MultiRaterEmployeeListActivity with that document's DocumentPkId. The list is loaded from
 * InitControls, from every OnResume and from pull-to-refresh. LoadData replaces both
 * multiRaterEvaluations and documentListAdapter, and the click handler reads items through
 * whichever adapter was set last.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "360 үнэлгээ", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MultiRaterDocumentListActivity : BaseAppCompatActivity
    {
        List<MultiRaterEvaluationHeader> multiRaterEvaluations;
        /// <summary>
        /// The adapter is replaced on every non-empty load, so a click position always refers to
        /// the most recently loaded list.
        /// </summary>
        MultiRaterDocumentListAdapter documentListAdapter;
        SmartGridView sgvList;
        SmartImageView imgNull;
        SwipeRefreshLayout swipeRefreshLayout1;

        public MultiRaterDocumentListActivity()
        {
            // This screen reuses the seminar_list layout. The view ids looked up in InitControls,
            // such as sgvSeminar, come from that layout.
            LayoutName = "seminar_list";
        }

        public override void InitControls()
        {
            base.InitControls();
            sgvList = this.FindViewById<SmartGridView>("sgvSeminar");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            swipeRefreshLayout1 = this.FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");

            sgvList.ItemClick += SgvSeminar_ItemClick;

            // LoadData is async void and returns at its first await. The refresh spinner therefore
            // stops right away while the fetch is still running.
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
        /// Fetches the document list. A non-empty result gets a new adapter, the grid is shown and
        /// imgNull is hidden. An empty result does the reverse, so a screen that changes between
        /// the two states across refreshes shows only one of them. Errors are reported, and the
        /// loading indicator is always closed in finally.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                multiRaterEvaluations = new List<MultiRaterEvaluationHeader>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    multiRaterEvaluations = await businessLogic.GetMultiRaterDocumentList();
                }
                if (multiRaterEvaluations.Count > 0)
                {
                    documentListAdapter = new MultiRaterDocumentListAdapter(this, multiRaterEvaluations);
                    sgvList.Adapter = documentListAdapter;
                    imgNull.Visibility = ViewStates.Gone;
                    sgvList.Visibility = ViewStates.Visible;
                    documentListAdapter.NotifyDataSetChanged();
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvList.Visibility = ViewStates.Gone;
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
        /// <summary>
        /// The id is passed under the key "DocumentPkId", which MultiRaterEmployeeListActivity
        /// reads back with the same key.
        /// </summary>
        void SgvSeminar_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var document = documentListAdapter[e.Position];

            ActivityUtils.StartActivity<MultiRaterEmployeeListActivity>(this, new Dictionary<string, object>()
            {
                { "DocumentPkId", document.DocumentPkId }
            });
        }
    }
}
