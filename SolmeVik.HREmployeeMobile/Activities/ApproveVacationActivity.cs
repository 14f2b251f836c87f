/*
 * Shows a manager's list of employee vacation requests on an Android screen and lets them open or
 * return each one. LoadData fetches the requests through HREmployeeMobileBusinessLogic and fills
 * four tab counters. It then narrows the list by the selected tab (directorStatus) and, once the
 * user has touched the date filter, by the chosen date range. The full list, the date-narrowed
 * list and the bound list are shared fields: each tab click and each date change re-filters them
 * without fetching again. A tap opens ApproveVacationLineActivity, and a long press can reset a
 * request to Pending and notify its employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Entity;
using Google.Android.Material.FloatingActionButton;
using AndroidX.SwipeRefreshLayout.Widget;
using SolmeVik.FENVOTRO.Application;
using android = Android;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ээлжийн амралтын зөвшөөрөл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ApproveVacationActivity : BaseAppCompatActivity
    {
        #region SGV

        /// <summary>
        /// Full result of the last fetch. LoadData replaces it on each call, and both date
        /// filtering and the tab counts start from it.
        /// </summary>
        private List<EmployeeVacation> employeeVacationList = null;
        /// <summary>
        /// Rows currently bound to the grid. GetDataByStatus recomputes it from dateFilteredList.
        /// </summary>
        private List<EmployeeVacation> filteredEmployeeVacations = null;
        private SolmeVik.Droid.Controls.Inherited.SmartGridView sgvRequests;
        /// <summary>
        /// Holds the same list as employeeVacationList until DateFilterChanged first runs. After
        /// that it holds only the requests that overlap the chosen range. GetDataByStatus always
        /// reads from this list.
        /// </summary>
        private List<EmployeeVacation> dateFilteredList = null;
        /// <summary>
        /// Recreated on every non-empty RefreshData. The click handlers index into it, so
        /// e.Position refers to the last list bound.
        /// </summary>
        private ApproveVacationListAdapter approveVacationListAdapter;

        #endregion

        #region Variable

        /// <summary>
        /// Set on each item tap and passed to the line activity as "isEditable".
        /// </summary>
        private bool isEditable = false;
        /// <summary>
        /// Becomes true on the first date change and nothing here resets it. Once true, the "All"
        /// tab counts and lists everything in dateFilteredList, and LoadData reapplies the date
        /// filter after each fetch.
        /// </summary>
        private bool isDateFilterChanged = false;
        /// <summary>
        /// Holds the selected tab: "All", "Pending", "Approved" or "Cancelled". It starts at
        /// "Pending", so the first load highlights and lists pending requests.
        /// </summary>
        private string directorStatus = "Pending";

        #endregion

        #region Control

        private SolmeVik.Droid.Controls.SmartDateFilter dateFilter;
        private SolmeVik.Droid.Controls.SmartTextView txtPendingCount;
        private SolmeVik.Droid.Controls.SmartTextView txtApprovedCount;
        private SolmeVik.Droid.Controls.SmartTextView txtCancelledCount;
        private SolmeVik.Droid.Controls.SmartTextView txtAllCount;
        private SolmeVik.Droid.Controls.Inherited.SmartImageView imgNull;
        private FloatingActionButton btnAdd;
        private SwipeRefreshLayout swipeRefreshLayout1;
        private android.Widget.LinearLayout llPending;
        private android.Widget.LinearLayout llApproved;
        private android.Widget.LinearLayout llCancelled;
        private android.Widget.LinearLayout llAll;
        #endregion

        #region Constructor

        public ApproveVacationActivity()
        {
            this.LayoutName = "requests_list";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Looks up each control by its string id, wires the handlers, and then runs the first
        /// LoadData.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            this.sgvRequests = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.Inherited.SmartGridView>(this, "sgvRequests");
            this.btnAdd = ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnAdd");
            this.dateFilter = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilter");
            this.imgNull = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.Inherited.SmartImageView>(this, "imgNull");
            this.txtPendingCount = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(this, "txtPendingCount");
            this.txtApprovedCount = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(this, "txtApprovedCount");
            this.txtCancelledCount = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(this, "txtCancelledCount");
            this.txtAllCount = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(this, "txtAllCount");
            this.llPending = ResourcesUtils.FindViewById<android.Widget.LinearLayout>(this, "llPending");
            this.llApproved = ResourcesUtils.FindViewById<android.Widget.LinearLayout>(this, "llApproved");
            this.llCancelled = ResourcesUtils.FindViewById<android.Widget.LinearLayout>(this, "llCancelled");
            this.llAll = ResourcesUtils.FindViewById<android.Widget.LinearLayout>(this, "llAll");
            this.swipeRefreshLayout1 = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout1");

            // Invisible rather than Gone, so the button keeps its layout space but cannot be seen
            // or tapped.
            this.btnAdd.Visibility = android.Views.ViewStates.Invisible;

            Window.SetSoftInputMode(android.Views.SoftInput.StateHidden);
            this.sgvRequests.ItemClick += SgvRequests_ItemClick;
            this.sgvRequests.ItemLongClick += SgvRequests_ItemLongClick;

            // LoadData is async void and returns at its first await. Refreshing is therefore
            // cleared before the fetch finishes, and LoadData's own loading indicator covers the
            // wait.
            this.swipeRefreshLayout1.Refresh += delegate
            {
                LoadData();
                this.swipeRefreshLayout1.Refreshing = false;
            };
            // Each tab handler only switches directorStatus and re-filters the data already
            // loaded. The counters are left as they are.
            this.llAll.Click += delegate
            {
                directorStatus = "All";
                GetDataByStatus();
                RefreshData(filteredEmployeeVacations);
            };
            this.llPending.Click += delegate
            {
                directorStatus = "Pending";
                GetDataByStatus();
                RefreshData(filteredEmployeeVacations);
            };

            this.llApproved.Click += delegate
            {
                directorStatus = "Approved";
                GetDataByStatus();
                RefreshData(filteredEmployeeVacations);
            };
            this.llCancelled.Click += delegate
            {
                directorStatus = "Cancelled";
                GetDataByStatus();
                RefreshData(filteredEmployeeVacations);
            };
            this.dateFilter.EditValueChanged += (a, b) =>
            {
                DateFilterChanged();
            };
            this.LoadData();
        }

        /// <summary>
        /// Reloads every time the activity resumes, for example after the line activity closes. An
        /// exception thrown after LoadData's first await does not reach this catch, because
        /// LoadData handles its own errors.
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

        /// <summary>
        /// Fetches the requests, writes the four counts, and then rebuilds the grid. It either
        /// reapplies the date filter (which also recounts) or filters by the current tab.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // Passed as is to GetEmployeeVacationHM.
                string IsApprovedVacation = "Y";

                // Both lists are reset before the fetch. If the call throws, the screen is left
                // with empty lists rather than the previous data.
                this.employeeVacationList = new List<EmployeeVacation>();
                this.filteredEmployeeVacations = new List<EmployeeVacation>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    this.employeeVacationList = await businessLogic.GetEmployeeVacationHM(IsApprovedVacation);
                }

                // With no rows, each counter shows "0" instead of being counted.
                if (this.employeeVacationList != null && this.employeeVacationList.Count > 0)
                {
                    this.FillData(this.employeeVacationList, "All", this.txtAllCount);
                    this.FillData(this.employeeVacationList, "Approved", this.txtApprovedCount);
                    this.FillData(this.employeeVacationList, "Cancelled", this.txtCancelledCount);
                    this.FillData(this.employeeVacationList, "Pending", this.txtPendingCount);
                }
                else
                {
                    this.txtAllCount.Text = "0";
                    this.txtApprovedCount.Text = "0";
                    this.txtCancelledCount.Text = "0";
                    this.txtPendingCount.Text = "0";
                }

                // Starts from the unfiltered list. When a date range is active, DateFilterChanged
                // narrows it again and overwrites the counts that were just written.
                this.dateFilteredList = this.employeeVacationList;
                if (isDateFilterChanged == true)
                {
                    this.DateFilterChanged();
                }
                else
                {
                    this.GetDataByStatus();
                    this.RefreshData(filteredEmployeeVacations);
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
        /// Writes the count for one tab into control. "Approved" and "Cancelled" count only
        /// requests whose MinDate–MaxDate span overlaps the filter range, with both ends inclusive.
        /// "Pending" counts every pending request, whatever its dates. An id that matches no branch
        /// leaves control unchanged.
        /// </summary>
        private void FillData(List<EmployeeVacation> countList, string id, SolmeVik.Droid.Controls.SmartTextView control)
        {
            if (countList == null)
            {
                control.Text = "0";
                return;
            }

            if (id == "All")
            {
                // Once the date filter is active, countList has already been narrowed by
                // DateFilterChanged, so its plain size is the total.
                if (isDateFilterChanged == true)
                {
                    int counts = countList.Count();
                    control.Text = counts.ToString();
                }
                else
                {
                    // Without the date filter, the total is the non-pending requests in range plus
                    // all pending ones. Example: 3 pending, 2 approved in range and 1 cancelled
                    // out of range gives 2 + 3 = 5.
                    int approvedAndCancelled = countList.Where(a => a.DirectorEmployeeStatus != "Pending" && (a.MinDate <= dateFilter.EndDate && a.MaxDate >= dateFilter.BeginDate)).ToList().Count;
                    int pending = countList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList().Count;
                    int sum = approvedAndCancelled + pending;
                    control.Text = sum.ToString();
                }
            }
            else if (id == "Approved")
            {
                // Overlap test example: a vacation from the 5th to the 10th with a range from the
                // 10th to the 20th counts, because 5 <= 20 and 10 >= 10.
                int counts = countList.Count(a => a.DirectorEmployeeStatus == id && (a.MinDate <= dateFilter.EndDate && a.MaxDate >= dateFilter.BeginDate));
                control.Text = counts.ToString();
            }
            else if (id == "Pending")
            {
                int counts = countList.Count(a => a.DirectorEmployeeStatus == id);
                control.Text = counts.ToString();
            }
            else if (id == "Cancelled")
            {
                int counts = countList.Count(a => a.DirectorEmployeeStatus == id && (a.MinDate <= dateFilter.EndDate && a.MaxDate >= dateFilter.BeginDate));
                control.Text = counts.ToString();
            }
        }

        /// <summary>
        /// Highlights the selected tab by giving it menu_selected_shape and the other three
        /// menu_shape. It then sets filteredEmployeeVacations with the same rules FillData uses for
        /// counting, so each list length matches its tab's counter.
        /// </summary>
        private void GetDataByStatus()
        {
            if (this.directorStatus == "Approved")
            {
                this.llApproved.SetBackgroundResource(Resource.Drawable.menu_selected_shape);
                this.llCancelled.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llPending.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llAll.SetBackgroundResource(Resource.Drawable.menu_shape);

                this.filteredEmployeeVacations = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Approved" && (t.MinDate <= dateFilter.EndDate && t.MaxDate >= dateFilter.BeginDate)).ToList();
            }
            else if (this.directorStatus == "Pending")
            {
                this.llPending.SetBackgroundResource(Resource.Drawable.menu_selected_shape);
                this.llCancelled.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llApproved.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llAll.SetBackgroundResource(Resource.Drawable.menu_shape);

                // Pending requests are listed with no date check, matching the "Pending" count.
                this.filteredEmployeeVacations = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();
            }
            else if (this.directorStatus == "Cancelled")
            {
                this.llCancelled.SetBackgroundResource(Resource.Drawable.menu_selected_shape);
                this.llApproved.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llPending.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llAll.SetBackgroundResource(Resource.Drawable.menu_shape);

                this.filteredEmployeeVacations = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Cancelled" && (t.MinDate <= dateFilter.EndDate && t.MaxDate >= dateFilter.BeginDate)).ToList();
            }
            else
            {
                this.llAll.SetBackgroundResource(Resource.Drawable.menu_selected_shape);
                this.llCancelled.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llPending.SetBackgroundResource(Resource.Drawable.menu_shape);
                this.llApproved.SetBackgroundResource(Resource.Drawable.menu_shape);

                if (isDateFilterChanged == true)
                {
                    // The list is bound without copying or sorting, so it keeps the order returned
                    // by the fetch.
                    this.filteredEmployeeVacations = dateFilteredList;
                }
                else
                {
                    // Builds the same set that FillData counts for "All": non-pending requests in
                    // range plus every pending request. The merged result is then sorted by
                    // MinDate. The other branches keep the source order.
                    List<EmployeeVacation> approvedAndCancelled = dateFilteredList.Where(a => a.DirectorEmployeeStatus != "Pending" && (a.MinDate <= dateFilter.EndDate && a.MaxDate >= dateFilter.BeginDate)).ToList();
                    List<EmployeeVacation> pending = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();
                    foreach (EmployeeVacation item in pending)
                    {
                        approvedAndCancelled.Add(item);
                    }
                    this.filteredEmployeeVacations = approvedAndCancelled.OrderBy(a => a.MinDate).ToList();
                }
            }
        }

        /// <summary>
        /// Builds a new adapter for each non-empty list. A null or empty list hides the grid and
        /// shows the imgNull placeholder instead.
        /// </summary>
        private void RefreshData(List<EmployeeVacation> lstData, int position = 0)
        {
            if (lstData != null && lstData.Count > 0)
            {
                this.sgvRequests.Visibility = android.Views.ViewStates.Visible;
                this.imgNull.Visibility = android.Views.ViewStates.Gone;
                this.approveVacationListAdapter = new ApproveVacationListAdapter(this, lstData);
                this.sgvRequests.Adapter = this.approveVacationListAdapter;
            }
            else
            {
                this.sgvRequests.Visibility = android.Views.ViewStates.Gone;
                this.imgNull.Visibility = android.Views.ViewStates.Visible;
            }
        }

        /// <summary>
        /// Marks the date filter as active and keeps the requests whose span overlaps
        /// BeginDate–EndDate, inclusive. It then recounts all four tabs from that subset and
        /// re-filters the current tab. The date checks inside FillData and GetDataByStatus repeat
        /// the same test, so they remove nothing more.
        /// </summary>
        private void DateFilterChanged()
        {
            isDateFilterChanged = true;
            // Filters from employeeVacationList rather than dateFilteredList. A new range can
            // therefore bring back rows that an earlier range removed.
            this.dateFilteredList = this.employeeVacationList.Where(a => (a.MinDate <= dateFilter.EndDate && a.MaxDate >= dateFilter.BeginDate)).ToList();

            this.FillData(dateFilteredList, "All", txtAllCount);
            this.FillData(dateFilteredList, "Approved", txtApprovedCount);
            this.FillData(dateFilteredList, "Cancelled", txtCancelledCount);
            this.FillData(dateFilteredList, "Pending", txtPendingCount);

            GetDataByStatus();
            RefreshData(filteredEmployeeVacations);
        }

        #endregion

        #region Events

        /// <summary>
        /// Opens the line screen for the tapped request. Editing is allowed only while the director
        /// status is still "Pending".
        /// </summary>
        private void SgvRequests_ItemClick(object sender, android.Widget.AdapterView.ItemClickEventArgs e)
        {
            EmployeeVacation selectedItem = this.approveVacationListAdapter[e.Position];

            if (selectedItem.DirectorEmployeeStatus == "Pending")
                isEditable = true;
            else
                isEditable = false;

            ActivityUtils.StartActivity<ApproveVacationLineActivity>(this, new Dictionary<string, object>() { { "EmployeeVacation", selectedItem }, { "isEditable", isEditable } });
        }

        /// <summary>
        /// Offers to return a request to the employee. Nothing happens if both the director and HR
        /// statuses are still "Pending", or if the request is posted ("Y") or already approved by
        /// HR. Otherwise a confirmation is shown, and the async callback runs only when the user
        /// agrees.
        /// </summary>
        private void SgvRequests_ItemLongClick(object sender, android.Widget.AdapterView.ItemLongClickEventArgs e)
        {
            EmployeeVacation currentRequest = this.approveVacationListAdapter[e.Position];

            if (currentRequest.DirectorEmployeeStatus == "Pending" && currentRequest.HREmployeeStatus == "Pending")
                return;

            if (currentRequest.IsPosted != "Y" && currentRequest.HREmployeeStatus != "Approved")
                UserInterfaceUtils.ShowQuestion(this, "Хүсэлт буцааснаар ажилтан дахин засаж илгээх боломжтой болно.\nХүсэлтийг буцаахдаа итгэлтэй байна уу?", "Хүсэлт буцаах", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                        {

                            // Reloads the record by PkId instead of editing the adapter's copy.
                            // The Update call below sends this freshly fetched record.
                            EmployeeVacation currentItem = await businessLogic.GetByPkId("EmployeeVacation", currentRequest.PkId) as EmployeeVacation;

                            // Clears the director's comment and sets both the director and HR
                            // statuses back to "Pending". The request then counts as pending again
                            // in this screen.
                            currentItem.DirectorEmployeeComment = string.Empty;
                            currentItem.DirectorEmployeeStatus = "Pending";
                            currentItem.HREmployeeStatus = "Pending";

                            await businessLogic.Update("EmployeeVacation", currentItem);

                            // Notifies only the employee who owns the request. Both screen
                            // identifier strings are passed exactly as written.
                            List<long> list = new List<long>();
                            list.Add(currentItem.EmployeePkId);

                            HRMobileUtils.SendNotificationToUser("Ээлжийн амралтын хүсэлт", "Таны хүсэлт буцаагдсан байна", list, "SolmeVik.HREmployeeMobile.iOS;VacationRequestListViewController", "SolmeVik.HREmployeeMobile;Activities.VacationRequestActivity");

                            // Reloads the counters and the grid so that the returned request shows
                            // up under Pending. LoadData is async void, so it is not awaited.
                            this.LoadData();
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
                }, null);
        }

        #endregion
    }
}
