/*
 * Shows a director's list of employee leave requests with a count per status, and lets the user
 * filter by a status tile and a date range, open a request, or send a decided request back.
 * LoadData fetches the leaves, fills the four count labels, then either reapplies the date filter
 * or filters by the selected tile and rebinds the grid. Three lists are shared: employeeLeavesList
 * holds the full fetch, dateFilteredList holds the date-narrowed subset, and
 * filteredEmployeeLeaves holds what the grid shows. GetDataByStatus must run before RefreshData,
 * because it is what sets filteredEmployeeLeaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using static Android.Widget.AdapterView;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Чөлөөний зөвшөөрөл", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ApproveLeaveActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Selected status tile, starting on "Pending"; any value other than Approved, Pending or
        /// Cancelled falls through to the "All" branch of GetDataByStatus.
        /// </summary>
        private string directorStatus = "Pending";
        private List<EmployeeLeave> employeeLeavesList;
        private List<EmployeeLeave> filteredEmployeeLeaves;
        /// <summary>
        /// Equals employeeLeavesList until the date filter is changed; after that it holds only the
        /// leaves whose dates overlap the chosen range.
        /// </summary>
        private List<EmployeeLeave> dateFilteredList;
        private ApproveLeaveListAdapter approveLeaveListAdapter;
        private bool isEditable;
        /// <summary>
        /// Set to true on the first date filter change and never set back to false here. From then
        /// on, the "All" count and list use the date-narrowed list as is, instead of keeping every
        /// pending request.
        /// </summary>
        private bool isDateFilterChanged;
        private SmartTextView txtPendingCount, txtApprovedCount, txtCancelledCount, txtAllCount;
        private SmartImageView imgNull;
        private SmartGridView sgvRequests;
        private FloatingActionButton btnAdd;
        private SmartDateFilter dateFilter;
        private LinearLayout llPending, llApproved, llCancelled, llAll;
        private SwipeRefreshLayout swipeRefreshLayout1;
        public ApproveLeaveActivity()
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

            // Keeps the soft keyboard hidden when the screen opens.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            sgvRequests.ItemClick += SgvRequests_ItemClick;
            sgvRequests.ItemLongClick += SgvRequests_ItemLongClick;

            // Approvers only review requests here, so the add button is hidden.
            btnAdd.Visibility = ViewStates.Gone;


            // LoadData is async void and returns at its first await, so the swipe spinner stops
            // before the data arrives; the loading overlay covers the wait.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                this.LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };

            // The tiles only re-filter the already loaded dateFilteredList; they do not fetch
            // again.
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
            dateFilter.EditValueChanged += (a, b) => DateFilterChanged();

            // OnResume also calls LoadData, so a screen that is created and then resumed loads
            // twice.
            this.LoadData();

        }
        protected override void OnResume()
        {
            base.OnResume();
            // This catch only sees errors thrown before LoadData's first await; LoadData reports
            // its own errors after that.
            try
            {
                this.LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Because this is async void, callers cannot await it and continue as soon as the fetch
        /// starts.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                string isDirector = "Y";
                employeeLeavesList = new List<EmployeeLeave>();
                filteredEmployeeLeaves = new List<EmployeeLeave>();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeLeavesList = await businessLogic.GetEmployeeLeaves(isDirector);
                }

                // A null or empty result sets every counter to zero instead of counting.
                if (employeeLeavesList != null && employeeLeavesList.Count > 0)
                {
                    FillData(employeeLeavesList, "All", txtAllCount);
                    FillData(employeeLeavesList, "Approved", txtApprovedCount);
                    FillData(employeeLeavesList, "Cancelled", txtCancelledCount);
                    FillData(employeeLeavesList, "Pending", txtPendingCount);
                }
                else
                {
                    txtAllCount.Text = "0";
                    txtApprovedCount.Text = "0";
                    txtCancelledCount.Text = "0";
                    txtPendingCount.Text = "0";
                }
                // The filtered view is rebuilt from the fresh fetch, so a date range chosen
                // earlier is applied again to the new data.
                dateFilteredList = employeeLeavesList;
                // Once the date filter has been used, DateFilterChanged recounts over the date
                // subset, overwriting the counts just set, and then rebinds the grid itself.
                if (isDateFilterChanged == true)
                {
                    DateFilterChanged();
                    return;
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
        /// Writes one status count into a label. A leave overlaps the range when BeginDate &lt;=
        /// range end and EndDate &gt;= range begin. For example, with a range of Jan 1–31, an
        /// approved leave from Jan 30 to Feb 2 is counted, one from Feb 5 to 6 is not, and a
        /// pending leave from Feb 5 is still counted.
        /// </summary>
        private void FillData(List<EmployeeLeave> countList, string id, SmartTextView control)
        {
            if (countList == null)
            {
                control.Text = "0";
                return;
            }

            // Before any date change, "All" counts the non-pending leaves that overlap the range
            // plus every pending leave. After a change, the list passed in is already narrowed, so
            // its plain length is used.
            if (id == "All")
            {
                int count, pendingCount;
                if(isDateFilterChanged == true)
                {
                     count = countList.Count();
                    control.Text = count.ToString();
                }
                else
                {
                     count = countList.Where(a => a.DirectorEmployeeStatus != "Pending" && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList().Count();
                    pendingCount = countList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList().Count();
                    control.Text = (count + pendingCount).ToString();
                }
                return;
            }
            if (id == "Approved")
            {
                int count = countList.Count(a => a.DirectorEmployeeStatus == id && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate));
                control.Text = count.ToString();
                return;

            }
            if (id == "Pending")
            {
                // Pending requests are counted whatever their dates, so the approver still sees
                // requests that wait for a decision.
                int count = countList.Count(a => a.DirectorEmployeeStatus == id);
                control.Text = count.ToString();
                return;
            }
            // Any other id leaves the label unchanged.
            if (id == "Cancelled")
            {
                int count = countList.Count(a => a.DirectorEmployeeStatus == id && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate));
                control.Text = count.ToString();
            }
        }
        /// <summary>
        /// Highlights the selected tile and resets the other three to the plain border, then sets
        /// filteredEmployeeLeaves from dateFilteredList using the same rules as the counts in
        /// FillData.
        /// </summary>
        private void GetDataByStatus()
        {
            if (directorStatus == "Approved")
            {
                llApproved.SetBackgroundResource(Resource.Drawable.rounded_border_accent);
                llCancelled.SetBackgroundResource(Resource.Drawable.rounded_border);
                llPending.SetBackgroundResource(Resource.Drawable.rounded_border);
                llAll.SetBackgroundResource(Resource.Drawable.rounded_border);
                filteredEmployeeLeaves = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Approved" && (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
                return;
            }
            if (directorStatus == "Pending")
            {
                llPending.SetBackgroundResource(Resource.Drawable.rounded_border_accent);
                llCancelled.SetBackgroundResource(Resource.Drawable.rounded_border);
                llApproved.SetBackgroundResource(Resource.Drawable.rounded_border);
                llAll.SetBackgroundResource(Resource.Drawable.rounded_border);
                filteredEmployeeLeaves = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();
                return;
            }
            if (directorStatus == "Cancelled")
            {
                llCancelled.SetBackgroundResource(Resource.Drawable.rounded_border_accent);
                llApproved.SetBackgroundResource(Resource.Drawable.rounded_border);
                llPending.SetBackgroundResource(Resource.Drawable.rounded_border);
                llAll.SetBackgroundResource(Resource.Drawable.rounded_border);
                filteredEmployeeLeaves = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Cancelled" && (t.BeginDate <= dateFilter.EndDate && t.EndDate >= dateFilter.BeginDate)).ToList();
                return;
            }

            // This is the "All" branch, reached for any status not matched above.
            llAll.SetBackgroundResource(Resource.Drawable.rounded_border_accent);
            llCancelled.SetBackgroundResource(Resource.Drawable.rounded_border);
            llPending.SetBackgroundResource(Resource.Drawable.rounded_border);
            llApproved.SetBackgroundResource(Resource.Drawable.rounded_border);
            // After a date change, the date subset is shown in its existing order, without the
            // sort below.
            if (isDateFilterChanged == true)
            {
                filteredEmployeeLeaves = dateFilteredList;
            }
            else
            {
                // Builds the list from non-pending leaves that overlap the range plus all pending
                // ones, then sorts by BeginDate, so the list matches the "All" count shown before
                // any date change.
                List<EmployeeLeave> isActiveList = dateFilteredList.Where(a => a.DirectorEmployeeStatus != "Pending" && (a.BeginDate <= dateFilter.EndDate && a.EndDate >= dateFilter.BeginDate)).ToList();
                List<EmployeeLeave> pendingList = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();
                foreach (var item in pendingList)
                {
                    isActiveList.Add(item);
                }
                filteredEmployeeLeaves = isActiveList.OrderBy(a => a.BeginDate).ToList();
            }
        }
        /// <summary>
        /// A new adapter is built on each call. An empty or null list hides the grid and shows the
        /// empty-state image instead.
        /// </summary>
        private void RefreshData(List<EmployeeLeave> lstData, int position = 0)
        {
            if (lstData != null && lstData.Count > 0)
            {
                sgvRequests.Visibility = ViewStates.Visible;
                imgNull.Visibility = ViewStates.Gone;
                approveLeaveListAdapter = new ApproveLeaveListAdapter(this, lstData);
                sgvRequests.Adapter = approveLeaveListAdapter;
            }
            else
            {
                sgvRequests.Visibility = ViewStates.Gone;
                imgNull.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Narrows the full fetch to leaves that overlap the range, recounts every tile over that
        /// subset, and rebinds the grid for the current tile. It needs employeeLeavesList, which
        /// LoadData sets.
        /// </summary>
        private void DateFilterChanged()
        {
            this.isDateFilterChanged = true;
            this.dateFilteredList = employeeLeavesList.Where(a => (a.BeginDate <= dateFilter.EndDate &&
                      a.EndDate >= dateFilter.BeginDate)).ToList();
            FillData(dateFilteredList, "All", txtAllCount);
            FillData(dateFilteredList, "Approved", txtApprovedCount);
            FillData(dateFilteredList, "Cancelled", txtCancelledCount);
            FillData(dateFilteredList, "Pending", txtPendingCount);
            this.GetDataByStatus();
            this.RefreshData(filteredEmployeeLeaves);
        }
        /// <summary>
        /// The adapter index matches e.Position because the adapter is built from the exact list
        /// the grid shows.
        /// </summary>
        private void SgvRequests_ItemClick(object sender, ItemClickEventArgs e)
        {
            EmployeeLeave employeeLeave = approveLeaveListAdapter[e.Position];
            // The detail screen is editable only while the director has not yet decided on the
            // request.
            if (employeeLeave.DirectorEmployeeStatus == "Pending")
            {
                isEditable = true;
            }
            else
            {
                isEditable = false;
            }
            // The leave and the edit flag are passed under the keys "EmployeeLeave" and
            // "isEditable" for the detail screen to read.
            ActivityUtils.StartActivity<ApproveLeaveLineActivity>(this, new Dictionary<string, object>
            {
                { "EmployeeLeave",employeeLeave},
                { "isEditable",isEditable},
            });
        }
        /// <summary>
        /// Offers to send a decided request back to the employee for editing. A request still
        /// pending at both the director and HR levels has nothing to return, and one that is posted
        /// or approved by HR is not offered.
        /// </summary>
        private void SgvRequests_ItemLongClick(object sender, ItemLongClickEventArgs e)
        {
            var currentRequest = approveLeaveListAdapter[e.Position];
            if (currentRequest.DirectorEmployeeStatus == "Pending" && currentRequest.HREmployeeStatus == "Pending")
            {
                return;
            }
            if (currentRequest.IsPosted != "Y" && currentRequest.HREmployeeStatus != "Approved")
            {
                UserInterfaceUtils.ShowQuestion(this, "Хүсэлт буцааснаар ажилтан дахин засаж илгээх боломжтой болно.\nХүсэлтийг буцаахдаа итгэлтэй байна уу?", "Хүсэлт буцаах", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        using (var businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            // The record is loaded again by PkId, so the update starts from the
                            // stored copy rather than the list item. Both statuses go back to
                            // "Pending" and the director's comment is cleared.
                            var employeeLeave = await businessLogic.GetByPkId("EmployeeLeave", currentRequest.PkId) as EmployeeLeave;
                            employeeLeave.DirectorEmployeeComment = string.Empty;
                            employeeLeave.DirectorEmployeeStatus = "Pending";
                            employeeLeave.HREmployeeStatus = "Pending";
                            await businessLogic.Update("EmployeeLeave", employeeLeave);
                            var userList = new List<long>();
                            userList.Add(employeeLeave.EmployeePkId);
                            // Notifies only the employee who owns the leave; the last two
                            // arguments name the screens to open on iOS and Android.
                            HRMobileUtils.SendNotificationToUser("Чөлөөний хүсэлт", "Таны хүсэлт буцаагдсан байна", userList, "SolmeVik.HREmployeeMobile.iOS;LeaveRequestListViewController", "SolmeVik.HREmployeeMobile;Activities.LeaveRequestActivity");
                            // Reloads the list so the returned request shows under Pending with
                            // updated counts.
                            this.LoadData();
                        }
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
                    }
                    finally
                    {
                        // The overlay is closed here even if the update fails.
                        UserInterfaceUtils.CloseLoading();
                    }
                }, null);
            }
        }
    }
}
