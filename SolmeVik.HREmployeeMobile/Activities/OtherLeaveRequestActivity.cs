/*
 * Lists "other leave" requests fetched through HREmployeeMobileBusinessLogic, writes per-status
 * counts into four tab labels, and shows the requests for the selected tab, limited by a date
 * range. InitControls binds the views, wires the tab, refresh and date-filter events, and may
 * preset the range and tab from intent extras before the first LoadData. LoadData fetches and
 * counts, then hands off to DateFilterChanged or to GetDataByStatus followed by RefreshData; both
 * paths share the three request lists and the directorStatus and isDateFilterChanged fields.
 * Tapping a row or the add button opens OtherLeaveLineActivity.
 */
using Android.App;
using Android.Content.PM;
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
    [Activity(Label = "Бусад цагийн хүсэлт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OtherLeaveRequestActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Every request returned by the last LoadData, before any date or status filtering.
        /// </summary>
        private List<EmployeeRequest> employeeOthersList = null;
        /// <summary>
        /// The rows currently bound to the grid, rebuilt by GetDataByStatus from dateFilteredList.
        /// </summary>
        private List<EmployeeRequest> filteredEmployeeOthers = null;
        /// <summary>
        /// Same list instance as employeeOthersList until the date filter is applied; after that,
        /// only requests that overlap the selected range.
        /// </summary>
        private List<EmployeeRequest> dateFilteredList = null;
        OtherLeaveRequestListAdapter otherRequestListAdapter;

        #region Controls

        private SmartGridView sgvRequests;
        private FloatingActionButton btnAdd;
        private SmartTextView txtPendingCount;
        private SmartTextView txtApprovedCount;
        private SmartTextView txtCancelledCount;
        private SmartTextView txtAllCount;
        private SmartImageView imgNull;
        private Android.Widget.LinearLayout llPending;
        private Android.Widget.LinearLayout llApproved;
        private Android.Widget.LinearLayout llCancelled;
        private Android.Widget.LinearLayout llAll;
        private SmartDateFilter dateFilter;

        #endregion

        /// <summary>
        /// Selected tab: "All", "Pending", "Approved" or "Cancelled"; GetDataByStatus treats any
        /// other value, such as an unexpected RequestStatus extra, as "All".
        /// </summary>
        private string directorStatus = "Pending";
        private bool isEditable;
        /// <summary>
        /// This class only ever sets this to true, so once a range has been applied, later reloads
        /// keep re-filtering by date and the "All" tab stops adding out-of-range pending requests.
        /// </summary>
        private bool isDateFilterChanged = false;
        AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout1;
        public OtherLeaveRequestActivity()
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
            llPending = this.FindViewById<Android.Widget.LinearLayout>("llPending");
            llApproved = this.FindViewById<Android.Widget.LinearLayout>("llApproved");
            llCancelled = this.FindViewById<Android.Widget.LinearLayout>("llCancelled");
            llAll = this.FindViewById<Android.Widget.LinearLayout>("llAll");
            swipeRefreshLayout1 = this.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>("swipeRefreshLayout1");
            // Keeps the soft keyboard hidden when the screen opens.
            this.Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

            sgvRequests.ItemClick += SgvRequests_ItemClick;
            btnAdd.Click += BtnAdd_Click;
            // LoadData is async void, so Refreshing is cleared as soon as LoadData reaches its
            // first await, not after the data has arrived.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };
            // Each tab handler records the tab, then re-filters and rebinds from the lists already
            // loaded, without fetching again.
            llAll.Click += (a, b) =>
            {
                directorStatus = "All";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            llPending.Click += (a, b) =>
            {
                directorStatus = "Pending";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            llApproved.Click += (a, b) =>
            {
                directorStatus = "Approved";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            llCancelled.Click += (a, b) =>
            {
                directorStatus = "Cancelled";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            dateFilter.EditValueChanged += (a, b) =>
            {
                DateFilterChanged();
            };

            // A caller can open this screen on a given range and tab through the BeginDate,
            // EndDate and RequestStatus extras; setting the flag makes LoadData apply that range.
            if (Intent.Extras != null && Intent.HasExtra("BeginDate"))
            {
                dateFilter.BeginDate = Intent.GetObject<DateTime>("BeginDate");
                dateFilter.EndDate = Intent.GetObject<DateTime>("EndDate");
                directorStatus = Intent.GetObject<string>("RequestStatus");
                isDateFilterChanged = true;
            }
            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                // Reloads whenever the activity resumes, so changes made in OtherLeaveLineActivity
                // appear on return.
                LoadData();
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                this.ShowLoading();

                string activeFlag = "N";

                employeeOthersList = new List<EmployeeRequest>();
                filteredEmployeeOthers = new List<EmployeeRequest>();


                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeOthersList = await businessLogic.GetEmployeeOtherLeaveRequests(activeFlag);
                }
                // When the fetch returns nothing, the count labels keep whatever they showed
                // before.
                if (employeeOthersList.Count > 0)
                {
                    FillData(employeeOthersList, "All", txtAllCount);
                    FillData(employeeOthersList, "Approved", txtApprovedCount);
                    FillData(employeeOthersList, "Cancelled", txtCancelledCount);
                    FillData(employeeOthersList, "Pending", txtPendingCount);
                }

                // Assigns the reference, not a copy, so until DateFilterChanged runs,
                // dateFilteredList and employeeOthersList are the same list.
                dateFilteredList = employeeOthersList;

                // DateFilterChanged does its own counting, filtering and binding, so the status
                // path below is skipped.
                if (isDateFilterChanged)
                {
                    DateFilterChanged();
                    return;
                }
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Writes into control the number of requests in countList that belong to tab id; a null
        /// list shows "0". A request is in range when BeginDate &lt;= filter EndDate and EndDate
        /// &gt;= filter BeginDate, so a request from the 5th to the 7th overlaps a filter from the
        /// 7th to the 31st.
        /// </summary>
        private void FillData(List<EmployeeRequest> countList, string id, SmartTextView control)
        {
            if (countList == null)
            {
                control.Text = "0";
                return;
            }
            if (id == "All")
            {
                // After a date change countList is already limited to the range, so the "All" tab
                // simply shows its size.
                if (isDateFilterChanged)
                {
                    int cnt = countList.Count();
                    control.Text = cnt.ToString();
                    return;
                }

                // Counts in-range requests, swaps the in-range pending ones for all pending ones
                // regardless of date, matching the list GetDataByStatus builds for "All". With 10
                // in range, 3 of them pending, and 5 pending overall: 10 - 3 + 5 = 12.
                int listCnt = countList.Where(a => (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList().Count;
                int pendingCnt = countList.Where(a => ((a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled"))
                                                                                        && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList().Count;
                int pendingOriginalCnt = countList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled")).ToList().Count;
                control.Text = (listCnt - pendingCnt + pendingOriginalCnt).ToString();
            }
            else if (id == "Approved")
            {
                // Approved needs both the director and the HR status to be "Approved".
                int cnt = countList.Count(a => a.DirectorEmployeeStatus == id && a.HREmployeeStatus == id && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate));
                control.Text = cnt.ToString();
            }
            else if (id == "Pending")
            {
                // Pending when either status is "Pending" and neither is "Cancelled"; no date test
                // here, so out-of-range pending requests are counted until the date filter narrows
                // countList.
                int cnt = countList.Count(a => (a.DirectorEmployeeStatus == id || a.HREmployeeStatus == id) && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled"));
                control.Text = cnt.ToString();
            }
            else if (id == "Cancelled")
            {
                // Cancelled when either status is "Cancelled", limited to the date range.
                int cnt = countList.Count(a => (a.DirectorEmployeeStatus == id || a.HREmployeeStatus == id) && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate));
                control.Text = cnt.ToString();
            }
        }

        /// <summary>
        /// Highlights the selected tab with the green outline, grays the other three, and sets
        /// filteredEmployeeOthers using the same status rules as FillData.
        /// </summary>
        private void GetDataByStatus()
        {
            if (directorStatus == "Approved")
            {
                llApproved.SetBackgroundResource(Resource.Drawable.rect_6dp_green_outline);
                llCancelled.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llPending.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llAll.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                filteredEmployeeOthers = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Approved" && t.HREmployeeStatus == "Approved" &&
                                                                         (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
            }
            else if (directorStatus == "Pending")
            {
                llPending.SetBackgroundResource(Resource.Drawable.rect_6dp_green_outline);
                llCancelled.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llApproved.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llAll.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                filteredEmployeeOthers = dateFilteredList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled")).ToList();
            }
            else if (directorStatus == "Cancelled")
            {
                llCancelled.SetBackgroundResource(Resource.Drawable.rect_6dp_green_outline);
                llApproved.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llPending.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llAll.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                filteredEmployeeOthers = dateFilteredList.Where(t => (t.DirectorEmployeeStatus == "Cancelled" || t.HREmployeeStatus == "Cancelled") && (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
            }
            else
            {
                llAll.SetBackgroundResource(Resource.Drawable.rect_6dp_green_outline);
                llCancelled.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llPending.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                llApproved.SetBackgroundResource(Resource.Drawable.rect_6dp_gray_outline);
                // With a date range applied, "All" is exactly the date-filtered list, in fetch
                // order.
                if (isDateFilterChanged)
                {
                    filteredEmployeeOthers = dateFilteredList;
                    return;
                }
                // Builds "All" as in FillData: start from the in-range requests, remove the
                // in-range pending ones, then append every pending request so that none is dropped
                // or listed twice, and sort by BeginDate.
                var cntEmployeeRequests = dateFilteredList.Where(a => ((a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled"))
                                                                                        && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();

                List<EmployeeRequest> ConversionList = dateFilteredList.Where(a => (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();
                List<EmployeeRequest> pendingRequests = dateFilteredList.Where(a => (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && (a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled")).ToList();
                // Both lists are filtered from dateFilteredList, so each pending in-range item
                // removed here is added back once by the loop below.
                foreach (var item in cntEmployeeRequests)
                {
                    ConversionList.Remove(item);
                }
                foreach (var conv in pendingRequests)
                {
                    ConversionList.Add(conv);
                }
                filteredEmployeeOthers = ConversionList.OrderBy(a => a.BeginDate).ToList();
            }
        }

        /// <summary>
        /// Shows the placeholder image instead of the grid when there is nothing to list; otherwise
        /// binds a new adapter on each call.
        /// </summary>
        private void RefreshData(List<EmployeeRequest> lstData, int position = 0)
        {
            if (lstData == null || lstData.Count < 1)
            {
                sgvRequests.Visibility = Android.Views.ViewStates.Gone;
                imgNull.Visibility = Android.Views.ViewStates.Visible;
                return;
            }
            sgvRequests.Visibility = Android.Views.ViewStates.Visible;
            imgNull.Visibility = Android.Views.ViewStates.Gone;
            // SgvRequests_ItemClick reads rows from this adapter, so it always reflects the last
            // bound list.
            otherRequestListAdapter = new OtherLeaveRequestListAdapter(this, lstData);
            sgvRequests.Adapter = otherRequestListAdapter;
        }
        /// <summary>
        /// Restricts dateFilteredList to the range, recounts every tab from that subset, then
        /// re-filters and rebinds the selected tab.
        /// </summary>
        private void DateFilterChanged()
        {
            isDateFilterChanged = true;
            // Filters employeeOthersList, not dateFilteredList, so widening the range brings back
            // requests a narrower range had removed.
            dateFilteredList = employeeOthersList.Where(a => (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();

            FillData(dateFilteredList, "All", txtAllCount);
            FillData(dateFilteredList, "Approved", txtApprovedCount);
            FillData(dateFilteredList, "Cancelled", txtCancelledCount);
            FillData(dateFilteredList, "Pending", txtPendingCount);

            GetDataByStatus();
            RefreshData(filteredEmployeeOthers);
        }

        #region Events

        /// <summary>
        /// Opens the tapped request in OtherLeaveLineActivity, passing the request and whether it
        /// may be edited.
        /// </summary>
        private void SgvRequests_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            EmployeeRequest employeeRequest = otherRequestListAdapter[e.Position];
            // Editable only while neither the director nor HR has acted, meaning both statuses are
            // still "Pending".
            if (employeeRequest.DirectorEmployeeStatus == "Pending" && employeeRequest.HREmployeeStatus == "Pending")
            {
                isEditable = true;
            }
            else
            {
                isEditable = false;
            }

            this.StartActivity<OtherLeaveLineActivity>(new Dictionary<string, object>
            {
                { "EmployeeRequest", employeeRequest },
                { "isEditable", isEditable }
            });
        }

        /// <summary>
        /// Opens OtherLeaveLineActivity with no request, flagged as a new and editable leave.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            isEditable = true;
            bool isNewLeave = true;

            this.StartActivity<OtherLeaveLineActivity>(new Dictionary<string, object>
            {
                { "isNewLeave", isNewLeave },
                { "isEditable", isEditable }
            });
        }

        #endregion
    }
}
