/*
 * Shows employee leave requests in a grid with four status tabs (All, Pending, Approved,
 * Cancelled) and a date filter, and opens LeaveLineActivity to view, edit or create a request.
 * LoadData fetches the full list from the business layer and fills the four count labels. It then
 * either reapplies the date filter or filters by the selected tab, and rebinds the grid. State is
 * shared through fields: employeeLeavesList holds the fetched rows, dateFilteredList the
 * date-narrowed rows, filteredEmployeeLeaves what the grid shows, and directorStatus the selected
 * tab. Tab clicks, the date filter, swipe-to-refresh, OnResume and the start-up intent extras all
 * end in GetDataByStatus followed by RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using AndroidX.SwipeRefreshLayout.Widget;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Чөлөөний хүсэлт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LeaveRequestActivity : BaseAppCompatActivity
    {
        #region Global variables

        /// <summary>
        /// Full list from the last LoadData; DateFilterChanged always narrows from this list, not
        /// from an earlier narrowing.
        /// </summary>
        List<EmployeeLeave> employeeLeavesList;
        /// <summary>
        /// Rows bound to the grid, rebuilt by GetDataByStatus for the selected tab.
        /// </summary>
        List<EmployeeLeave> filteredEmployeeLeaves;
        /// <summary>
        /// Same list as employeeLeavesList until the date filter is used, after which it holds only
        /// rows whose dates overlap the chosen range.
        /// </summary>
        List<EmployeeLeave> dateFilteredList;
        LeaveListAdapter leaveListAdapter;
        /// <summary>
        /// Set on each click and passed to LeaveLineActivity as the isEditable extra.
        /// </summary>
        bool isEditable;
        /// <summary>
        /// Once true (from the date filter or the intent extras) it is never reset, so every later
        /// LoadData reapplies the date range and the All tab switches to the simple narrowed list.
        /// </summary>
        bool isDateFilterChanged;
        /// <summary>
        /// Selected tab, starting on Pending; any value other than Approved, Pending or Cancelled
        /// is treated as All by GetDataByStatus.
        /// </summary>
        string directorStatus = "Pending";

        #endregion

        #region Control variables

        SmartGridView sgvRequests;
        SmartTextView txtPendingCount, txtApprovedCount, txtCancelledCount, txtAllCount;
        SmartImageView imgNull;
        LinearLayout llPending, llApproved, llCancelled, llAll;
        FloatingActionButton btnAdd;
        SmartDateFilter dateFilter;
        SwipeRefreshLayout swipeRefreshLayout1;

        #endregion

        public LeaveRequestActivity()
        {
            LayoutName = "requests_list";
        }

        public override void InitControls()
        {
            base.InitControls();
            sgvRequests = this.FindViewById<SmartGridView>("sgvRequests");
            btnAdd = this.FindViewById<FloatingActionButton>("btnAdd");
            dateFilter = this.FindViewById<SmartDateFilter>("dateFilter");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            txtPendingCount = this.FindViewById<SmartTextView>("txtPendingCount");
            txtApprovedCount = this.FindViewById<SmartTextView>("txtApprovedCount");
            txtCancelledCount = this.FindViewById<SmartTextView>("txtCancelledCount");
            txtAllCount = this.FindViewById<SmartTextView>("txtAllCount");
            llPending = this.FindViewById<LinearLayout>("llPending");
            llApproved = this.FindViewById<LinearLayout>("llApproved");
            llCancelled = this.FindViewById<LinearLayout>("llCancelled");
            llAll = this.FindViewById<LinearLayout>("llAll");
            swipeRefreshLayout1 = this.FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");
            // AdjustNothing keeps the layout from resizing or panning when the soft keyboard
            // opens.
            Window.SetSoftInputMode(SoftInput.AdjustNothing);

            #region Control events

            sgvRequests.ItemClick += SgvRequests_ItemClick;
            btnAdd.Click += BtnAdd_Click;

            // LoadData is async void and returns at its first await, so Refreshing is cleared
            // before the fetch finishes; the loading overlay shown by LoadData covers the wait.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };

            // Each tab sets directorStatus, then refilters the rows already loaded and rebinds the
            // grid without fetching again.
            llAll.Click += (a, b) =>
            {
                directorStatus = "All";
                GetDataByStatus();
                RefreshData(filteredEmployeeLeaves);
            };
            llPending.Click += (a, b) =>
            {
                directorStatus = "Pending";
                GetDataByStatus();
                RefreshData(filteredEmployeeLeaves);
            };
            llApproved.Click += (a, b) =>
            {
                directorStatus = "Approved";
                GetDataByStatus();
                RefreshData(filteredEmployeeLeaves);
            };
            llCancelled.Click += (a, b) =>
            {
                directorStatus = "Cancelled";
                GetDataByStatus();
                RefreshData(filteredEmployeeLeaves);
            };

            dateFilter.EditValueChanged += (a, b) => 
            {
                DateFilterChanged();
            };

            // When started with a BeginDate extra, the screen opens on the given range and status;
            // setting isDateFilterChanged makes LoadData route through DateFilterChanged instead
            // of the plain status filter.
            if (Intent.Extras != null && Intent.HasExtra("BeginDate"))
            {
                dateFilter.BeginDate = Intent.GetObject<DateTime>("BeginDate");
                dateFilter.EndDate = Intent.GetObject<DateTime>("EndDate");
                directorStatus = Intent.GetObject<string>("RequestStatus");
                isDateFilterChanged = true;
            }

            #endregion
            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                // Reloads each time the screen returns to the foreground, so the list reflects
                // changes made after leaving it.
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it; any failure is caught here and shown in an
        /// error dialog rather than passed to the caller, and the loading overlay is closed in
        /// every case.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                employeeLeavesList = new List<EmployeeLeave>();
                string onlyRH = "N";

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeLeavesList = await businessLogic.GetEmployeeLeaves(onlyRH);
                }

                // With an empty result the count labels are not touched and keep their previous
                // text.
                if (employeeLeavesList.Count > 0)
                {
                    FillData(employeeLeavesList, "All", txtAllCount);
                    FillData(employeeLeavesList, "Approved", txtApprovedCount);
                    FillData(employeeLeavesList, "Cancelled", txtCancelledCount);
                    FillData(employeeLeavesList, "Pending", txtPendingCount);
                }
                // Reset to the full list; when the date filter has been used, DateFilterChanged
                // narrows it again straight after.
                dateFilteredList = employeeLeavesList;

                if(isDateFilterChanged)
                {
                    DateFilterChanged();
                }
                else
                {
                    GetDataByStatus();

                    RefreshData(filteredEmployeeLeaves);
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
        /// Writes one tab's count into control, with a null list showing "0". A row counts as in
        /// range when it begins on or before the filter's EndDate and ends on or after its
        /// BeginDate, so a leave ending on the first filter day is included.
        /// </summary>
        private void FillData(List<EmployeeLeave> countList, string id, SmartTextView control)
        {
            if (countList == null)
            {
                control.Text = "0";
                return;
            }
            if(id == "All")
            {
                // After a date filter, countList is already the narrowed list, so All is simply
                // its size.
                if (isDateFilterChanged)
                {
                    int allCount = countList.Count();
                    control.Text = allCount.ToString();
                    return;
                }
                // Before any date filter, All is the in-range rows minus the in-range pending rows
                // plus every pending row whatever its dates. Example: 10 rows in range, 3 of them
                // pending, and 2 more pending out of range gives 10 − 3 + 5 = 12.
                int count = countList.Where(a => (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList().Count;
                int pendingCancelledCount = countList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled" && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate))).ToList().Count;
                int pendingCount = countList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled")).ToList().Count;
                control.Text = (count - pendingCancelledCount + pendingCount).ToString();
            }
            else if (id == "Approved")
            {
                // Approved only when both the director and HR status are Approved, and only within
                // the date range.
                int allCount = countList.Count(a => a.DirectorEmployeeStatus == id && a.HREmployeeStatus == id && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate));
                control.Text = allCount.ToString();
            }
            else if(id == "Pending")
            {
                // Pending when either approver is still pending and neither has cancelled; there
                // is no date check, so pending rows outside the range are counted too.
                int pendingCount = countList.Count(a => (a.DirectorEmployeeStatus == id || a.HREmployeeStatus == id) && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled"));
                control.Text = pendingCount.ToString();
            }
            else if(id == "Cancelled")
            {
                // Cancelled when either side has cancelled, whatever the other side's status,
                // limited to the date range.
                int cancelledCount = countList.Count(a => (a.DirectorEmployeeStatus == id || a.HREmployeeStatus == id) && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate));
                control.Text = cancelledCount.ToString();
            }
            
        }

        /// <summary>
        /// Highlights the selected tab's background and builds filteredEmployeeLeaves from
        /// dateFilteredList with the same conditions FillData uses, so each tab's list matches the
        /// rules behind its count label.
        /// </summary>
        private void GetDataByStatus()
        {
            if (directorStatus == "Approved")
            {
                llApproved.SetBackgroundResource(Resource.Drawable.button_semi_square);
                llCancelled.SetBackgroundResource(Resource.Drawable.button_back);
                llPending.SetBackgroundResource(Resource.Drawable.button_back);
                llAll.SetBackgroundResource(Resource.Drawable.button_back);

                filteredEmployeeLeaves = dateFilteredList.Where(t => t.DirectorEmployeeStatus == directorStatus && t.HREmployeeStatus == directorStatus && (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
            }
            else if (directorStatus == "Pending")
            {
                llPending.SetBackgroundResource(Resource.Drawable.button_semi_square);
                llCancelled.SetBackgroundResource(Resource.Drawable.button_back);
                llApproved.SetBackgroundResource(Resource.Drawable.button_back);
                llAll.SetBackgroundResource(Resource.Drawable.button_back);

                filteredEmployeeLeaves = dateFilteredList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled")).ToList();
            }
            else if (directorStatus == "Cancelled")
            {
                llCancelled.SetBackgroundResource(Resource.Drawable.button_semi_square);
                llApproved.SetBackgroundResource(Resource.Drawable.button_back);
                llPending.SetBackgroundResource(Resource.Drawable.button_back);
                llAll.SetBackgroundResource(Resource.Drawable.button_back);

                filteredEmployeeLeaves = dateFilteredList.Where(t => (t.DirectorEmployeeStatus == directorStatus || t.HREmployeeStatus == directorStatus) && (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
            }
            else
            {
                llAll.SetBackgroundResource(Resource.Drawable.button_semi_square);
                llCancelled.SetBackgroundResource(Resource.Drawable.button_back);
                llPending.SetBackgroundResource(Resource.Drawable.button_back);
                llApproved.SetBackgroundResource(Resource.Drawable.button_back);

                // After a date filter, dateFilteredList is already narrowed, so All shows it as
                // is, unsorted.
                if (isDateFilterChanged)
                {
                    filteredEmployeeLeaves = dateFilteredList;
                    return;
                }

                // In-range pending rows are removed and then all pending rows added back, so each
                // pending request appears once whatever its dates; Remove finds items by equality
                // with entries taken from the same dateFilteredList.
                List<EmployeeLeave> pendingCancelledList = dateFilteredList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled" && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate))).ToList();
                List<EmployeeLeave> otherList = dateFilteredList.Where(a => (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();
                List<EmployeeLeave> pendingList = dateFilteredList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled")).ToList();
                foreach (var pendingCancelled in pendingCancelledList)
                {
                    otherList.Remove(pendingCancelled);
                }
                foreach (var pending in pendingList)
                {
                    otherList.Add(pending);
                }

                // Sorted by begin date because the added pending rows land at the end of
                // otherList.
                filteredEmployeeLeaves = otherList.OrderBy(a => a.BeginDate).ToList();

            }
        }
        /// <summary>
        /// A null or empty list hides the grid and shows the imgNull placeholder, leaving the
        /// previous adapter in leaveListAdapter; otherwise a new adapter is built on every call.
        /// </summary>
        private void RefreshData(List<EmployeeLeave> lstData, int position = 0)
        {
            if (lstData == null || lstData.Count < 1)
            {
                sgvRequests.Visibility = ViewStates.Gone;
                imgNull.Visibility = ViewStates.Visible;
                return;
            }
            
            sgvRequests.Visibility = ViewStates.Visible;
            imgNull.Visibility = ViewStates.Gone;
            leaveListAdapter = new LeaveListAdapter(this, lstData);
            sgvRequests.Adapter = leaveListAdapter;
        }

        private void DateFilterChanged()
        {
            // Marks the filter as used for the rest of this screen's life, so later LoadData calls
            // come back here.
            isDateFilterChanged = true;

            // Always narrowed from the full fetched list, so widening the range brings rows back.
            dateFilteredList = employeeLeavesList.Where(a => (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();

            // Counts are recomputed from the narrowed list, so Pending now counts only in-range
            // rows and All equals the list size.
            FillData(dateFilteredList, "All", txtAllCount);
            FillData(dateFilteredList, "Approved", txtApprovedCount);
            FillData(dateFilteredList, "Cancelled", txtCancelledCount);
            FillData(dateFilteredList, "Pending", txtPendingCount);

            GetDataByStatus();

            RefreshData(filteredEmployeeLeaves);
        }

        private void SgvRequests_ItemClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            // Indexes the current adapter, which RefreshData created from the same list the grid
            // displays.
            var employeeLeave = leaveListAdapter[e.Position];
            // Editable only while both the director and HR statuses are Pending; once either has
            // changed, false is passed instead.
            if(employeeLeave.DirectorEmployeeStatus == "Pending" && employeeLeave.HREmployeeStatus == "Pending")
            {
                isEditable = true;
            }
            else
            {
                isEditable = false;
            }

            ActivityUtils.StartActivity<LeaveLineActivity>(this, new Dictionary<string, object>()
            {
                { "EmployeeLeave", employeeLeave },
                { "isEditable", isEditable }
            });
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // A new request sends isNewLeave and isEditable as true and no EmployeeLeave extra.
            isEditable = true;
            bool isNewLeave = true;

            ActivityUtils.StartActivity<LeaveLineActivity>(this, new Dictionary<string, object>()
            {
                { "isNewLeave", isNewLeave },
                { "isEditable", isEditable }
            });
        }
    }
}
