/*
 * Lists the training and seminar records of an employee chosen in a code editor filter. A footer
 * shows the total employee amount. LoadData runs on every resume, on swipe-to-refresh, and
 * whenever the employee filter is filled or cleared. It fetches records for EmployeePkId and binds
 * a new adapter, or shows an empty-state image. Tapping a record opens SeminarGradeLineActivity
 * with that record under the key "EmployeeSeminar".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Сургалт, семинар", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeSeminarListActivity : BaseAppCompatActivity
    {
        SmartGridView sgvSeminar;
        SmartImageView imgNull;
        List<SeminarListModel> seminarLists;
        EmployeeSeminarListAdapter seminarListAdapter;
        SwipeRefreshLayout swipeRefreshLayout1;
        CardView footerView;
        SmartTextView txtSum;
        CodeEdit cdeEmployee;
        CardView llFilter;
        /// <summary>
        /// Returns 0 when the editor has no selected id, and that 0 is what GetEmployeeSeminars
        /// then receives.
        /// </summary>
        private long EmployeePkId { get => cdeEmployee.GetPkId() ?? 0; set => cdeEmployee.PkId = value; }
        public EmployeeSeminarListActivity()
        {
            LayoutName = "seminar_list";
        }

        public override void InitControls()
        {
            base.InitControls();
            sgvSeminar = FindViewById<SmartGridView>("sgvSeminar");
            imgNull = FindViewById<SmartImageView>("imgNull");
            swipeRefreshLayout1 = FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");
            footerView = FindViewById<CardView>("footerView");
            txtSum = FindViewById<SmartTextView>("txtSum");
            cdeEmployee = FindViewById<CodeEdit>("cdeEmployee");
            llFilter = FindViewById<CardView>("llFilter");

            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            sgvSeminar.ItemClick += SgvSeminar_ItemClick;
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                // LoadData is async void and returns here at its first await. The refresh spinner
                // is therefore stopped before the data arrives, and the loading overlay shown by
                // LoadData covers the rest of the wait.
                swipeRefreshLayout1.Refreshing = false;
            };
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            this.cdeEmployee.Filled += new System.EventHandler(this.CdeEmployeeSeminarList_Filled);
            this.cdeEmployee.Cleared += new System.EventHandler(this.CdeEmployeeSeminarList_Cleared);

            // Receives both the filter card and the editor.
            HRMobileUtils.IsShowEmployeeFilter(llFilter, cdeEmployee);
        }

        /// <summary>
        /// Runs on first show and again after returning from the grade screen, so the list is
        /// refetched each time the screen comes back into view.
        /// </summary>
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

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // A placeholder only: the awaited fetch below replaces it.
                seminarLists = new List<SeminarListModel>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    seminarLists = await businessLogic.GetEmployeeSeminars(EmployeePkId);
                }

                // The total is computed before the emptiness check. An empty list sums to 0, so
                // the footer text is still set even though the footer is then hidden.
                txtSum.Text = $"Нийт төсөв: {seminarLists.Sum(a => a.EmployeeAmount).ToCurrencyString()}";
                if (seminarLists != null && seminarLists.Count > 0)
                {
                    // A new adapter is built around each fetched list instead of updating the
                    // previous one.
                    seminarListAdapter = new EmployeeSeminarListAdapter(this, seminarLists);
                    sgvSeminar.Adapter = seminarListAdapter;
                    imgNull.Visibility = ViewStates.Gone;
                    // The chained assignment makes the grid and footer visible together, and the
                    // empty-state branch hides them together.
                    sgvSeminar.Visibility = footerView.Visibility = ViewStates.Visible;
                    seminarListAdapter.NotifyDataSetChanged();
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvSeminar.Visibility = footerView.Visibility = ViewStates.Gone;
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

        private void SgvSeminar_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Takes the record at the tapped position through the adapter's indexer, so it reads
            // from the adapter bound by the latest load.
            var seminar = seminarListAdapter[e.Position];
            ActivityUtils.StartActivity<SeminarGradeLineActivity>
                (this,
                new Dictionary<string, object>()
                {
                    {"EmployeeSeminar", seminar }
                });
        }

        private void CdeEmployeeSeminarList_Filled(object sender, EventArgs e)
        {
            // Reloads using the newly selected employee's id.
            LoadData();
        }

        private void CdeEmployeeSeminarList_Cleared(object sender, EventArgs e)
        {
            // After clearing, EmployeePkId falls back to 0, and the reload fetches with that
            // value.
            LoadData();
        }
    }
}
