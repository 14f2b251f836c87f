/*
 * Shows the signed-in employee's "other requests" in a grid, with four status tabs (All, Pending,
 * Approved, Cancelled) that each show a count, plus a date-range filter. LoadData fetches the full
 * list into employeeOtherRequests and fills the tab counts with FillData. GetDataByStatus then
 * narrows dateFilteredList into filteredOtherRequests for the current directorStatus and
 * highlights that tab, and RefreshData binds the result to the grid. Once the date filter has been
 * touched, isDateFilterChanged stays true and switches both counting and filtering to the
 * pre-filtered list. Tapping a row or the add button opens OtherRequestLineActivity, and OnResume
 * reloads when the user comes back.
 */
using Android.App;
using Android.OS;
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Бусад хүсэлт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OtherRequestActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Drawable resource ids passed to SetBackgroundResource: the first marks the active status
        /// tab and the second resets the other three.
        /// </summary>
        private const int SelectedBackgroundResource = 2131230820;
        private const int DefaultBackgroundResource = 2131230819;

        SmartGridView sgvRequests;
        FloatingActionButton btnAdd;
        /// <summary>
        /// Full result of the last fetch; DateFilterChanged always filters from this list, never
        /// from an already filtered one.
        /// </summary>
        List<EmployeeOtherRequest> employeeOtherRequests;
        /// <summary>
        /// The list currently bound to the grid, rebuilt by GetDataByStatus on every tab change,
        /// date change or reload.
        /// </summary>
        List<EmployeeOtherRequest> filteredOtherRequests;
        /// <summary>
        /// Starts as the same list instance as employeeOtherRequests after each load and becomes a
        /// date-range subset once DateFilterChanged runs.
        /// </summary>
        List<EmployeeOtherRequest> dateFilteredList;
        OtherRequestListAdapter otherRequestListAdapter;
        SmartTextView txtPendingCount;
        private bool isEditable;
        /// <summary>
        /// Never reset to false in this class, so after the first date change every later reload
        /// takes the DateFilterChanged path.
        /// </summary>
        private bool isDateFilterChanged = false;
        private SmartTextView txtApprovedCount;
        private SmartTextView txtCancelledCount;
        private SmartTextView txtAllCount;
        private SmartImageView imgNull;
        private Android.Widget.LinearLayout llPending;
        private Android.Widget.LinearLayout llApproved;
        private Android.Widget.LinearLayout llCancelled;
        private Android.Widget.LinearLayout llAll;
        private SmartDateFilter dateFilter;
        /// <summary>
        /// Holds the active tab and defaults to "Pending", so the first display shows pending
        /// requests. Any value other than the three named statuses falls into the "All" branch of
        /// GetDataByStatus.
        /// </summary>
        string directorStatus = "Pending";
        private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout1;

        public OtherRequestActivity()
        {
            LayoutName = "requests_list";
        }
        public override void InitControls()
        {
            base.InitControls();

            this.sgvRequests = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvRequests");
            this.btnAdd = ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnAdd");
            this.dateFilter = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilter");
            this.imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            this.txtPendingCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPendingCount");
            this.txtApprovedCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtApprovedCount");
            this.txtCancelledCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCancelledCount");
            this.txtAllCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAllCount");
            this.llPending = ResourcesUtils.FindViewById<Android.Widget.LinearLayout>(this, "llPending");
            this.llApproved = ResourcesUtils.FindViewById<Android.Widget.LinearLayout>(this, "llApproved");
            this.llCancelled = ResourcesUtils.FindViewById<Android.Widget.LinearLayout>(this, "llCancelled");
            this.llAll = ResourcesUtils.FindViewById<Android.Widget.LinearLayout>(this, "llAll");
            this.swipeRefreshLayout1 = ResourcesUtils.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(this, "swipeRefreshLayout1");
            // Lets the window resize instead of panning when the soft keyboard opens.
            this.Window.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);
            this.sgvRequests.ItemClick += SgvRequests_ItemClick;
            this.btnAdd.Click += BtnAdd_Click;
            // LoadData is async void, so it returns at its first await and the spinner is cleared
            // before the data arrives; the loading overlay from LoadData covers the rest of the
            // wait.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };
            // Each tab handler only changes which status is shown and refilters the loaded data.
            // Counts are not recomputed and nothing is fetched again.
            this.llAll.Click += (a, b) =>
            {
                directorStatus = "All";
                GetDataByStatus();
                RefreshData(filteredOtherRequests, 0);
            };
            this.llPending.Click += (a, b) =>
            {
                directorStatus = "Pending";
                GetDataByStatus();
                RefreshData(filteredOtherRequests, 0);
            };
            this.llApproved.Click += (a, b) =>
            {
                directorStatus = "Approved";
                GetDataByStatus();
                RefreshData(filteredOtherRequests, 0);
            };
            this.llCancelled.Click += (a, b) =>
            {
                directorStatus = "Cancelled";
                GetDataByStatus();
                RefreshData(filteredOtherRequests, 0);
            };
            this.dateFilter.EditValueChanged += (a, b) => { DateFilterChanged(); };
            // This first load runs during setup; OnResume loads again, so the fetch can run twice
            // when the activity first opens.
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
        /// Runs the fetch, count and display steps in that order, with any failure shown as an
        /// error dialog. The finally block closes the loading overlay on success and on error
        /// alike.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                employeeOtherRequests = new List<EmployeeOtherRequest>();
                filteredOtherRequests = new List<EmployeeOtherRequest>();
                // "N" is sent to the business layer as the director flag for this employee view.
                string isDirector = "N";

                using (var hrBusinessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeOtherRequests = await hrBusinessLogic.GetEmployeeOtherRequests(isDirector);
                }
                // When the fetch returns no rows the count labels are not touched and keep
                // whatever they showed before.
                if (employeeOtherRequests.Count > 0)
                {
                    FillData(employeeOtherRequests, "All", txtAllCount);
                    FillData(employeeOtherRequests, "Approved", txtApprovedCount);
                    FillData(employeeOtherRequests, "Cancelled", txtCancelledCount);
                    FillData(employeeOtherRequests, "Pending", txtPendingCount);
                }

                // Must be set before either branch below, because GetDataByStatus reads
                // dateFilteredList.
                dateFilteredList = employeeOtherRequests;
                if (isDateFilterChanged == true)
                {
                    // When a date range is already active, it is reapplied to the fresh data; that
                    // recomputes the counts from the filtered list and also refreshes the grid.
                    DateFilterChanged();
                }
                else
                {
                    GetDataByStatus();
                    RefreshData(filteredOtherRequests, 0);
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
        /// Writes one tab's count into its label. Pending requests are counted whatever their date,
        /// while Approved and Cancelled are counted only inside dateFilter's BeginDate..EndDate. A
        /// null list writes "0", and an id not matched below leaves the label unchanged.
        /// </summary>
        private void FillData(List<EmployeeOtherRequest> countList, string id, SmartTextView control)
        {
            if (countList == null)
            {
                control.Text = "0";
                return;
            }
            if (id == "All")
            {
                // After a date change the incoming list is already limited to the range, including
                // pending items, so its plain Count is used.
                if (isDateFilterChanged)
                {
                    int allCount1 = countList.Count();
                    control.Text = allCount1.ToString();
                }
                else
                {
                    // Before any date change, All is non-pending items in range plus every pending
                    // item. For example, with a range of 1–31 January, a pending request from 10
                    // December is counted, but an approved one from 5 February is not.
                    int allCount1 = countList.Where(a => a.DirectorEmployeeStatus != "Pending" && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate).ToList().Count;
                    int allCount2 = countList.Where(a => a.DirectorEmployeeStatus == ("Pending")).ToList().Count;
                    control.Text = (allCount1 + allCount2).ToString();
                }
                return;
            }
            if (id == "Approved")
            {
                var sellerCount = countList.Count(a => a.DirectorEmployeeStatus == (id) && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate);
                control.Text = sellerCount.ToString();
                return;
            }
            if (id == "Pending")
            {
                var buyerCount = countList.Count(a => a.DirectorEmployeeStatus == (id));
                control.Text = buyerCount.ToString();
                return;
            }
            if (id == "Cancelled")
            {
                var propertyCount = countList.Count(a => a.DirectorEmployeeStatus == (id) && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate);
                control.Text = propertyCount.ToString();
                return;
            }
        }

        /// <summary>
        /// Highlights the active tab, then picks the rows to show using the same rules FillData
        /// uses for counting. This keeps each tab's list length in line with its count label.
        /// </summary>
        private void GetDataByStatus()
        {
            if (directorStatus == "Approved")
            {
                this.llApproved.SetBackgroundResource(SelectedBackgroundResource);
                this.llCancelled.SetBackgroundResource(DefaultBackgroundResource);
                this.llPending.SetBackgroundResource(DefaultBackgroundResource);
                this.llAll.SetBackgroundResource(DefaultBackgroundResource);
                filteredOtherRequests = dateFilteredList.Where(t => t.DirectorEmployeeStatus == ("Approved") && t.Date >= dateFilter.BeginDate && t.Date <= dateFilter.EndDate).ToList();
            }
            else if (directorStatus == "Pending")
            {
                this.llPending.SetBackgroundResource(SelectedBackgroundResource);
                this.llCancelled.SetBackgroundResource(DefaultBackgroundResource);
                this.llApproved.SetBackgroundResource(DefaultBackgroundResource);
                this.llAll.SetBackgroundResource(DefaultBackgroundResource);
                // Pending rows ignore the date range, so an open request stays visible however the
                // range is set.
                filteredOtherRequests = dateFilteredList.Where(a => a.DirectorEmployeeStatus == ("Pending")).ToList();
            }
            else if (directorStatus == "Cancelled")
            {
                this.llCancelled.SetBackgroundResource(SelectedBackgroundResource);
                this.llApproved.SetBackgroundResource(DefaultBackgroundResource);
                this.llPending.SetBackgroundResource(DefaultBackgroundResource);
                this.llAll.SetBackgroundResource(DefaultBackgroundResource);
                filteredOtherRequests = dateFilteredList.Where(t => t.DirectorEmployeeStatus == ("Cancelled") && t.Date >= dateFilter.BeginDate && t.Date <= dateFilter.EndDate).ToList();
            }
            else
            {
                this.llAll.SetBackgroundResource(SelectedBackgroundResource);
                this.llCancelled.SetBackgroundResource(DefaultBackgroundResource);
                this.llPending.SetBackgroundResource(DefaultBackgroundResource);
                this.llApproved.SetBackgroundResource(DefaultBackgroundResource);
                // After a date change, dateFilteredList already holds only in-range rows of every
                // status, so it is shown as is and no re-sort is applied here.
                if (isDateFilterChanged == true)
                {
                    filteredOtherRequests = dateFilteredList;
                }
                else
                {
                    // Rows outside the range are dropped unless they are pending; the pending ones
                    // are appended and the combined list is sorted by Date in ascending order.
                    List<EmployeeOtherRequest> approvedSellerList = dateFilteredList.Where(a => a.DirectorEmployeeStatus != ("Pending") && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate).ToList();
                    List<EmployeeOtherRequest> pendingSellerList = dateFilteredList.Where(a => a.DirectorEmployeeStatus == ("Pending")).ToList();
                    foreach (var item in pendingSellerList)
                    {
                        approvedSellerList.Add(item);
                    }
                    filteredOtherRequests = approvedSellerList.OrderBy(a => a.Date).ToList();
                }

            }
        }

        /// <summary>
        /// An empty or null list hides the grid and shows the imgNull view. Otherwise a new adapter
        /// is built over the list each time, so the grid always reflects the latest filter.
        /// </summary>
        private void RefreshData(List<EmployeeOtherRequest> lstData, int position = 0)
        {
            if (lstData == null || lstData.Count < 1)
            {
                this.sgvRequests.Visibility = Android.Views.ViewStates.Gone;
                this.imgNull.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                this.sgvRequests.Visibility = Android.Views.ViewStates.Visible;
                this.imgNull.Visibility = Android.Views.ViewStates.Gone;
                this.otherRequestListAdapter = new OtherRequestListAdapter(this, lstData);
                this.sgvRequests.Adapter = this.otherRequestListAdapter;
            }
        }

        /// <summary>
        /// Marks the date filter as active, re-derives dateFilteredList from the full fetched list,
        /// recounts all four tabs from that subset and redraws the grid for the current tab.
        /// </summary>
        private void DateFilterChanged()
        {
            isDateFilterChanged = true;
            dateFilteredList = employeeOtherRequests.Where(a => a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate).ToList();

            FillData(dateFilteredList, "All", txtAllCount);
            FillData(dateFilteredList, "Approved", txtApprovedCount);
            FillData(dateFilteredList, "Cancelled", txtCancelledCount);
            FillData(dateFilteredList, "Pending", txtPendingCount);
            GetDataByStatus();
            RefreshData(filteredOtherRequests, 0);
        }

        /// <summary>
        /// The item is read from the adapter by position, so it comes from the list currently
        /// shown, not from the full fetched list.
        /// </summary>
        private void SgvRequests_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            var otherRequest = otherRequestListAdapter[e.Position];
            // Only pending requests open as editable in the line screen; approved and cancelled
            // ones are passed as read-only.
            if (otherRequest.DirectorEmployeeStatus == "Pending")
            {
                isEditable = true;
            }
            else
            {
                isEditable = false;
            }

            // The request object and the edit flag go to OtherRequestLineActivity under these
            // keys, which that screen has to read by the same names.
            ActivityUtils.StartActivity<OtherRequestLineActivity>(this, new Dictionary<string, object>()
            {
                { "EmployeeOtherRequest", otherRequest },
                { "isEditable", isEditable},
            });
        }

        /// <summary>
        /// Opens the line screen with no request object. The isNewRequest flag, together with
        /// editing turned on, tells it to create a new request.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            this.isEditable = true;
            var isNewRequest = true;
            ActivityUtils.StartActivity<OtherRequestLineActivity>(this, new Dictionary<string, object>()
            {
                { "isNewRequest", isNewRequest},
                { "isEditable", isEditable},
            });
        }
    }
}
