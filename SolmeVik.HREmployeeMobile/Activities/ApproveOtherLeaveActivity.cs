/*
 * Lists other-leave requests for a director to approve. Each request has a status of Pending,
 * Approved or Cancelled. LoadData fetches the requests through HREmployeeMobileBusinessLogic and
 * fills the four count labels with FillData. GetDataByStatus then picks the rows for the selected
 * tab into filteredEmployeeOthers, and RefreshData binds those rows to the grid. Before the date
 * filter is first changed, pending requests are counted and shown whatever their dates, while
 * other statuses must overlap the filter range. Tapping a row opens the detail screen, and a long
 * press can send a request back to Pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Activities;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Бусад цагийн зөвшөөрөл", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ApproveOtherLeaveActivity : BaseAppCompatActivity
    {
        #region Properties

        /// <summary>
        /// Full result of the last fetch. LoadData replaces it with a new list before each fetch,
        /// and it is null if the business logic returns null.
        /// </summary>
        private List<EmployeeRequest> employeeOthersList;
        /// <summary>
        /// Rows currently bound to the grid. Only GetDataByStatus rebuilds it, or LoadData resets
        /// it.
        /// </summary>
        private List<EmployeeRequest> filteredEmployeeOthers;
        /// <summary>
        /// Set to the same reference as employeeOthersList by LoadData. DateFilterChanged replaces
        /// it with only the requests that overlap the date range.
        /// </summary>
        private List<EmployeeRequest> dateFilteredList;
        /// <summary>
        /// Selected status tab. Any value other than Approved, Pending or Cancelled falls through
        /// to the All branch of GetDataByStatus.
        /// </summary>
        private string directorStatus = "Pending";

        /// <summary>
        /// Rebuilt on every RefreshData call that has rows. The click handlers read rows from it by
        /// position, so it must match what the grid shows.
        /// </summary>
        private ApproveOtherLeaveListAdapter approveOtherRequestListAdapter;

        private bool isEditable;
        /// <summary>
        /// Set to true by DateFilterChanged and never reset. Once true, the All count and the All
        /// tab use the date-filtered list as it is, so pending requests outside the range are
        /// dropped.
        /// </summary>
        private bool isDateFilterChanged;

        #endregion

        #region Controls

        private SmartGridView sgvRequests;
        private SmartTextView txtPendingCount;
        private SmartTextView txtApprovedCount;
        private SmartTextView txtCancelledCount;
        private SmartTextView txtAllCount;
        private SmartImageView imgNull;
        private FloatingActionButton btnAdd;
        private SmartDateFilter dateFilter;
        private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout1;

        LinearLayout llPending;
        LinearLayout llApproved;
        LinearLayout llCancelled;
        LinearLayout llAll;

        #endregion

        public ApproveOtherLeaveActivity() : base()
        {
            // Names the layout resource whose views InitControls looks up.
            LayoutName = "requests_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            // Views are found by string id, so each name must match an id in the requests_list
            // layout.
            sgvRequests = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvRequests");
            btnAdd = ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnAdd");
            dateFilter = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilter");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            txtPendingCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPendingCount");
            txtApprovedCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtApprovedCount");
            txtCancelledCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCancelledCount");
            txtAllCount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAllCount");
            llPending = ResourcesUtils.FindViewById<LinearLayout>(this, "llPending");
            llApproved = ResourcesUtils.FindViewById<LinearLayout>(this, "llApproved");
            llCancelled = ResourcesUtils.FindViewById<LinearLayout>(this, "llCancelled");
            llAll = ResourcesUtils.FindViewById<LinearLayout>(this, "llAll");
            swipeRefreshLayout1 = ResourcesUtils.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(this, "swipeRefreshLayout1");

            #region event

            Window.SetSoftInputMode(SoftInput.StateHidden);
            sgvRequests.ItemClick += SgvRequests_ItemClick;
            sgvRequests.ItemLongClick += SgvRequests_ItemLongClick;

            // The add button from the shared layout is hidden on this screen.
            btnAdd.Visibility = ViewStates.Gone;
            // LoadData is async void and cannot be awaited, so the refresh spinner stops as soon
            // as the fetch starts. The loading dialog covers the wait.
            swipeRefreshLayout1.Refresh += delegate
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };
            // The tab handlers refilter the cached dateFilteredList without fetching again, then
            // rebind the grid.
            llAll.Click += delegate
            {
                directorStatus = "All";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            llPending.Click += delegate
            {
                directorStatus = "Pending";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            llApproved.Click += delegate
            {
                directorStatus = "Approved";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            llCancelled.Click += delegate
            {
                directorStatus = "Cancelled";
                GetDataByStatus();
                RefreshData(filteredEmployeeOthers);
            };
            // Any change to the date range marks the filter as changed and recomputes both the
            // counts and the rows.
            dateFilter.EditValueChanged += delegate
            {
                DateFilterChanged();
            };

            #endregion

            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // Reloads every time the activity comes to the foreground, for example after the
                // detail screen closes, so status changes made there appear.
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        #region Events

        /// <summary>
        /// Shows the loading dialog, fetches the requests, updates the counts, and then either
        /// reapplies the date filter or filters by the current tab. Errors are shown in a dialog,
        /// and the loading dialog is closed in every case.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                string currentYear = "Y";

                employeeOthersList = new List<EmployeeRequest>();
                filteredEmployeeOthers = new List<EmployeeRequest>();

                using (HREmployeeMobileBusinessLogic _businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeOthersList = await _businessLogic.GetEmployeeOtherLeaveRequests(currentYear);
                }

                // A null or empty result sets all four counts to "0" without calling FillData.
                if (employeeOthersList != null && employeeOthersList.Count > 0)
                {
                    FillData(employeeOthersList, "All", txtAllCount);
                    FillData(employeeOthersList, "Approved", txtApprovedCount);
                    FillData(employeeOthersList, "Cancelled", txtCancelledCount);
                    FillData(employeeOthersList, "Pending", txtPendingCount);
                }
                else
                {
                    txtAllCount.Text = "0";
                    txtApprovedCount.Text = "0";
                    txtCancelledCount.Text = "0";
                    txtPendingCount.Text = "0";
                }

                dateFilteredList = employeeOthersList;

                // If the user has already changed the date range, it is reapplied, so the new data
                // keeps the same range and counts.
                if (isDateFilterChanged)
                {
                    DateFilterChanged();
                }
                else
                {
                    GetDataByStatus();

                    RefreshData(filteredEmployeeOthers);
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
        /// Writes into control how many requests in countList match id. A null list gives "0". An
        /// id other than the four known ones leaves the label unchanged.
        /// </summary>
        private void FillData(List<EmployeeRequest> countList, string id, SmartTextView control)
        {
            if (countList == null)
            {
                control.Text = "0";
                return;
            }

            // A request falls in the range when BeginDate <= filter end and EndDate >= filter
            // begin. For a range of 4–10 March, a 1–5 March request overlaps (1 ≤ 10, 5 ≥ 4), but
            // a 1–3 March request does not (3 < 4).
            if (id == "All")
            {
                if (isDateFilterChanged)
                {
                    // After a date change, countList is already the date-filtered list, so every
                    // item is counted.
                    int _count = countList.Count();
                    control.Text = _count.ToString();
                }
                else
                {
                    // Before the date filter changes, All counts non-pending requests that overlap
                    // the range plus every pending request. With 3 pending and 5 approved, 2 of
                    // them in range, the label shows 5.
                    int _count1 = countList.Where(a => a.DirectorEmployeeStatus != "Pending" && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList().Count;
                    int _count2 = countList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList().Count;
                    control.Text = (_count1 + _count2).ToString();
                }
            }
            else if (id == "Approved")
            {
                int _count = countList.Where(a => a.DirectorEmployeeStatus == id && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).Count();
                control.Text = _count.ToString();
            }
            else if (id == "Pending")
            {
                // Pending is counted without a date check. After a date change, countList has
                // already been narrowed by date.
                int _count = countList.Where(a => a.DirectorEmployeeStatus == id).Count();
                control.Text = _count.ToString();
            }
            else if (id == "Cancelled")
            {
                int _count = countList.Where(a => a.DirectorEmployeeStatus == id && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).Count();
                control.Text = _count.ToString();
            }
        }

        /// <summary>
        /// Highlights the selected tab and clears the other three, then fills
        /// filteredEmployeeOthers from dateFilteredList. It does not touch the grid, so every
        /// caller runs RefreshData afterwards.
        /// </summary>
        private void GetDataByStatus()
        {
            if (directorStatus == "Approved")
            {
                llApproved.SetBackgroundResource(Resource.Drawable.other_leave_active);
                llCancelled.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llPending.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llAll.SetBackgroundResource(Resource.Drawable.other_leave_border);

                filteredEmployeeOthers = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Approved" && (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
            }
            else if (directorStatus == "Pending")
            {
                llPending.SetBackgroundResource(Resource.Drawable.other_leave_active);
                llCancelled.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llApproved.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llAll.SetBackgroundResource(Resource.Drawable.other_leave_border);

                // Pending rows get no date check here, which matches the Pending count in
                // FillData.
                filteredEmployeeOthers = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();
            }
            else if (directorStatus == "Cancelled")
            {
                llCancelled.SetBackgroundResource(Resource.Drawable.other_leave_active);
                llApproved.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llPending.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llAll.SetBackgroundResource(Resource.Drawable.other_leave_border);

                filteredEmployeeOthers = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Cancelled" && (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
            }
            else
            {
                llAll.SetBackgroundResource(Resource.Drawable.other_leave_active);
                llCancelled.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llPending.SetBackgroundResource(Resource.Drawable.other_leave_border);
                llApproved.SetBackgroundResource(Resource.Drawable.other_leave_border);

                if (isDateFilterChanged)
                {
                    // After a date change, the list is used as it is, by reference and without
                    // sorting by BeginDate.
                    filteredEmployeeOthers = dateFilteredList;
                }
                else
                {
                    // Before a date change, All merges the in-range non-pending requests with all
                    // pending ones, then sorts the result by BeginDate.
                    List<EmployeeRequest> filteredList = dateFilteredList.Where(a => a.DirectorEmployeeStatus != "Pending" && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();
                    List<EmployeeRequest> pendingList = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();

                    foreach (EmployeeRequest itm in pendingList)
                    {
                        filteredList.Add(itm);
                    }

                    filteredEmployeeOthers = filteredList.OrderBy(a => a.BeginDate).ToList();
                }
            }
        }

        /// <summary>
        /// With rows, it builds a new adapter and shows the grid. With null or no rows, it hides
        /// the grid and shows the empty image, and the previous adapter stays assigned.
        /// </summary>
        private void RefreshData(List<EmployeeRequest> lstData, int position = 0)
        {
            if (lstData != null && lstData.Count > 0)
            {
                sgvRequests.Visibility = ViewStates.Visible;
                imgNull.Visibility = ViewStates.Gone;
                approveOtherRequestListAdapter = new ApproveOtherLeaveListAdapter(this, lstData);
                sgvRequests.Adapter = approveOtherRequestListAdapter;
            }
            else
            {
                sgvRequests.Visibility = ViewStates.Gone;
                imgNull.Visibility = ViewStates.Visible;
            }
        }

        private void DateFilterChanged()
        {
            // Set first, because FillData and GetDataByStatus both read this flag.
            isDateFilterChanged = true;

            // The range is always applied to the full fetched list, not to the previous filtered
            // list. Widening the range therefore brings rows back.
            dateFilteredList = employeeOthersList.Where(a => (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();

            // The counts are taken from the date-filtered list, so each label reflects only the
            // chosen range.
            FillData(dateFilteredList, "All", txtAllCount);
            FillData(dateFilteredList, "Approved", txtApprovedCount);
            FillData(dateFilteredList, "Cancelled", txtCancelledCount);
            FillData(dateFilteredList, "Pending", txtPendingCount);
            GetDataByStatus();

            RefreshData(filteredEmployeeOthers);
        }

        private void SgvRequests_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position is read from the current adapter, which holds the rows of the selected
            // tab.
            EmployeeRequest request = approveOtherRequestListAdapter[e.Position];

            // Only requests still pending for the director can be edited on the detail screen.
            if (request.DirectorEmployeeStatus == "Pending")
            {
                isEditable = true;
            }
            else
            {
                isEditable = false;
            }

            // Passes the request and the edit flag as extras under the keys that
            // ApproveOtherLeaveLineActivity reads.
            ActivityUtils.StartActivity<ApproveOtherLeaveLineActivity>(this, new Dictionary<string, object>
            {
                { "EmployeeRequest" , request },
                { "isEditable" , isEditable },
            });
        }

        /// <summary>
        /// A long press offers to send a request back to the employee. Nothing happens when both
        /// the director and HR status are Pending, or when the request is posted ("Y") or HR has
        /// approved it.
        /// </summary>
        private void SgvRequests_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            EmployeeRequest currentRequest = approveOtherRequestListAdapter[e.Position];

            if (currentRequest.DirectorEmployeeStatus == "Pending" && currentRequest.HREmployeeStatus == "Pending")
            {
                return;
            }

            if (currentRequest.IsPosted != "Y" && currentRequest.HREmployeeStatus != "Approved")
            {
                UserInterfaceUtils.ShowQuestion(this, "Хүсэлт буцааснаар ажилтан дахин засаж илгээх боломжтой болно.\nХүсэлтийг буцаахдаа итгэлтэй байна уу?", "Хүсэлт буцаах", async delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (HREmployeeMobileBusinessLogic _businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            // A fresh copy of the request is loaded by PkId, so the update starts
                            // from the stored record rather than the list item.
                            EmployeeRequest entity = await _businessLogic.GetByPkId("EmployeeRequest", currentRequest.PkId) as EmployeeRequest;
                            // Clears the director comment and sets both statuses back to Pending.
                            // This lets the employee edit and resend the request.
                            entity.DirectorEmployeeComment = string.Empty;
                            entity.DirectorEmployeeStatus = "Pending";
                            entity.HREmployeeStatus = "Pending";

                            await _businessLogic.Update("EmployeeRequest", entity);

                            List<long> pkIds = new List<long>();
                            // The notification goes only to the employee who owns the request,
                            // identified by EmployeePkId.
                            pkIds.Add(entity.EmployeePkId);

                            // The last two arguments name the iOS and Android screens that open
                            // when the notification is tapped.
                            HRMobileUtils.SendNotificationToUser("Бусад цагийн хүсэлт", "Таны хүсэлт буцаагдсан байна", pkIds, "SolmeVik.HREmployeeMobile.iOS;OtherLeaveRequestListViewController", "SolmeVik.HREmployeeMobile;Activities.OtherLeaveRequestActivity");

                            // Reloads the list, so the returned request appears under Pending with
                            // updated counts.
                            LoadData();
                        }
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                });
            }
        }

        #endregion
    }
}
