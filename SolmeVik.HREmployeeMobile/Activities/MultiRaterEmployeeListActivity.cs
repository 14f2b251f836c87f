/*
 * Lists the employees the user is to rate for one multi-rater document and opens
 * MultiRaterEvaluateEmployeeActivity for the tapped employee. The document id arrives as the
 * "DocumentPkId" intent extra and is read in InitControls before the first load. Every later load
 * through OnResume or pull-to-refresh reuses it. The adapter built by LoadData is also what the
 * click handler indexes into.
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
using SolmeVik.HREmployeeMobile.Activities;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Үнэлэх ажилтнууд", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MultiRaterEmployeeListActivity : BaseAppCompatActivity
    {
        List<MultiRaterEvaluationLine> multiRaterEmployees;
        EvaluateEmployeeListAdapter employeeListAdapter;
        /// <summary>
        /// Set once from the intent and never changed afterwards. Every call to
        /// GetMultiRaterEmployees uses this id.
        /// </summary>
        long documentPkId;
        SmartGridView sgvList;
        SmartImageView imgNull;
        SwipeRefreshLayout swipeRefreshLayout1;

        public MultiRaterEmployeeListActivity()
        {
            LayoutName = "seminar_list";
        }

        public override void InitControls()
        {
            base.InitControls();
            sgvList = this.FindViewById<SmartGridView>("sgvSeminar");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            swipeRefreshLayout1 = this.FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");

            sgvList.ItemClick += SgvSeminar_ItemClick;

            // The spinner stops as soon as the async LoadData reaches its first await, not when
            // the employee list has arrived.
            swipeRefreshLayout1.Refresh += delegate (object sender, EventArgs e)
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };
            Window.SetSoftInputMode(SoftInput.StateHidden);

            // This must be read before the LoadData call below, because LoadData sends
            // documentPkId to the server. The key has to match the one written by
            // MultiRaterDocumentListActivity.
            documentPkId = IntentExtension.GetObject<long>(Intent, "DocumentPkId");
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
        /// Fetches the evaluation lines for documentPkId. With at least one line, it builds a new
        /// adapter and shows the grid. With none, it shows imgNull instead. Exceptions are reported
        /// as an error, and the loading indicator is closed in finally either way.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                multiRaterEmployees = new List<MultiRaterEvaluationLine>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    multiRaterEmployees = await businessLogic.GetMultiRaterEmployees(documentPkId);
                }
                if (multiRaterEmployees.Count > 0)
                {
                    employeeListAdapter = new EvaluateEmployeeListAdapter(this, multiRaterEmployees);
                    sgvList.Adapter = employeeListAdapter;
                    imgNull.Visibility = ViewStates.Gone;
                    sgvList.Visibility = ViewStates.Visible;
                    employeeListAdapter.NotifyDataSetChanged();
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
        void SgvSeminar_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The whole MultiRaterEvaluationLine object is passed under "MultiRaterLine", not just
            // an id. The next screen therefore receives this line as it was loaded here.
            var employee = employeeListAdapter[e.Position];
            ActivityUtils.StartActivity<MultiRaterEvaluateEmployeeActivity>(this, new Dictionary<string, object>()
            {
                { "MultiRaterLine", employee }
            });
        }
    }
}
