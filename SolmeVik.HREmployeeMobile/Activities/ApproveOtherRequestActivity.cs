/*
 * Lists requests fetched with the fixed argument "Y", shows a count per status tile, filters the
 * rows by the selected tile and a date range, and opens a tapped row in
 * ApproveOtherRequestLineActivity. LoadData fills employeeOtherRequests, FillData writes the tile
 * counts, and GetDataByStatus highlights a tile and builds filteredOtherRequests from
 * dateFilteredList. RefreshData then binds that list to the grid. The directorStatus and
 * isDateFilterChanged fields are shared by all of these steps, so a handler must set them before
 * GetDataByStatus runs. Once the date range is changed, every later reload applies the range
 * again, including to pending requests.
 */
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.HREmployeeMobile.Adapters;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content.PM;
using AndroidX.SwipeRefreshLayout.Widget;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Бусад зөвшөөрөл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ApproveOtherRequestActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Holds the whole result of the last fetch; DateFilterChanged always filters from this
        /// list, never from a list that was already filtered.
        /// </summary>
        List<EmployeeOtherRequest> employeeOtherRequests;

        /// <summary>
        /// The rows currently bound to the grid; GetDataByStatus rebuilds this list on every tile
        /// click, date change and reload.
        /// </summary>
        List<EmployeeOtherRequest> filteredOtherRequests;

        /// <summary>
        /// The input to status filtering. It points to the whole fetch until the date range is
        /// changed, and after that to the rows whose Date falls within the range, both ends
        /// included.
        /// </summary>
        List<EmployeeOtherRequest> dateFilteredList;

        /// <summary>
        /// Kept so the item click handler can look up the row at the clicked position; RefreshData
        /// replaces it only when the list is not empty.
        /// </summary>
        ApproveOtherRequestListAdapter approveOtherRequestListAdapter;

        bool isEditable;

        /// <summary>
        /// Set to true by DateFilterChanged and never set back to false in this class. It switches
        /// FillData and GetDataByStatus from "pending rows at any date" to a plain date-range
        /// filter.
        /// </summary>
        bool isDateFilterChanged;

        SmartGridView sgvRequests;

        /// <summary>
        /// The selected tile. "Approved", "Pending" and "Cancelled" each have their own branch in
        /// GetDataByStatus; any other value, such as "All", takes the All branch. The screen starts
        /// on Pending.
        /// </summary>
        string directorStatus = "Pending";


        SmartTextView txtPendingCount;
        SmartTextView txtApprovedCount;
        SmartTextView txtCancelledCount;
        SmartTextView txtAllCount;

        SmartImageView imgNull;

        FloatingActionButton btnAdd;

        SmartDateFilter dateFilter;

        SwipeRefreshLayout swipeRefreshLayout1;

        LinearLayout llPending, llApproved, llCancelled, llAll;

        public ApproveOtherRequestActivity()
        {
            LayoutName = "requests_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            sgvRequests = FindViewById<SmartGridView>("sgvRequests");

            btnAdd = FindViewById<FloatingActionButton>("btnAdd");

            dateFilter = FindViewById<SmartDateFilter>("dateFilter");

            imgNull = FindViewById<SmartImageView>("imgNull");

            txtPendingCount = FindViewById<SmartTextView>("txtPendingCount");

            txtApprovedCount = FindViewById<SmartTextView>("txtApprovedCount");

            txtCancelledCount = FindViewById<SmartTextView>("txtCancelledCount");

            txtAllCount = FindViewById<SmartTextView>("txtAllCount");

            llPending = FindViewById<LinearLayout>("llPending");

            llApproved = FindViewById<LinearLayout>("llApproved");

            llCancelled = FindViewById<LinearLayout>("llCancelled");

            llAll = FindViewById<LinearLayout>("llAll");

            swipeRefreshLayout1 = FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");

            sgvRequests.ItemClick += SgvRequests_ItemClick;

            // The add button in the layout is hidden, so this screen gives no way to create a
            // request.
            btnAdd.Visibility = ViewStates.Gone;
            this.Window.SetSoftInputMode(SoftInput.AdjustResize);

            // LoadData is async and hands control back to this handler at its first await. The
            // refresh spinner is therefore cleared at once, while LoadData's own loading indicator
            // covers the fetch.
            swipeRefreshLayout1.Refresh += delegate
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };

            // Each tile handler sets directorStatus first, because GetDataByStatus reads it to
            // choose both the highlighted tile and the filter.
            llAll.Click += delegate
            {
                directorStatus = "All";
                GetDataByStatus();
                RefreshData(filteredOtherRequests);
            };

            llPending.Click += delegate
            {
                directorStatus = "Pending";
                GetDataByStatus();
                RefreshData(filteredOtherRequests);
            };

            llApproved.Click += delegate
            {
                directorStatus = "Approved";
                GetDataByStatus();
                RefreshData(filteredOtherRequests);
            };

            llCancelled.Click += delegate
            {
                directorStatus = "Cancelled";
                GetDataByStatus();
                RefreshData(filteredOtherRequests);
            };

            // Any change to the range filters again from the full fetch and turns on date-range
            // mode for the rest of the screen's life.
            dateFilter.EditValueChanged += delegate
            {
                DateFilterChanged();
            };

            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // Reloads every time the screen comes back to the foreground, so a request
                // approved or cancelled on the detail screen shows its new status.
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Fetches the requests, writes the four counts from the full result, and then either
        /// applies the date range again or filters by the current tile. Any error shows a message,
        /// and the loading indicator is closed in finally in every case.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                string approved = "Y";
                employeeOtherRequests = new List<EmployeeOtherRequest>();
                filteredOtherRequests = new List<EmployeeOtherRequest>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeOtherRequests = await businessLogic.GetEmployeeOtherRequests(approved);
                }

                if (employeeOtherRequests != null && employeeOtherRequests.Count > 0)
                {
                    FillData(employeeOtherRequests, "All", txtAllCount);
                    FillData(employeeOtherRequests, "Approved", txtApprovedCount);
                    FillData(employeeOtherRequests, "Cancelled", txtCancelledCount);
                    FillData(employeeOtherRequests, "Pending", txtPendingCount);
                }
                else
                {
                    txtAllCount.Text = "0";
                    txtApprovedCount.Text = "0";
                    txtCancelledCount.Text = "0";
                    txtPendingCount.Text = "0";
                }

                // This assigns the same list object, not a copy. DateFilterChanged later replaces
                // it with a new filtered list.
                dateFilteredList = employeeOtherRequests;

                if (isDateFilterChanged)
                {
                    DateFilterChanged();
                }
                else
                {
                    GetDataByStatus();

                    RefreshData(filteredOtherRequests);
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
        /// Writes one tile's count. Example before any date change: pending rows dated 1st, 5th and
        /// 30th, approved rows on the 5th and 6th, and a cancelled row on the 30th, with a range of
        /// 1st to 10th. That gives Pending 3, Approved 2, Cancelled 0 and All 2+3=5. After a date
        /// change the input list holds only the five in-range rows, so All becomes their count, 4,
        /// and Pending becomes 2.
        /// </summary>
        void FillData(List<EmployeeOtherRequest> countList, string id, SmartTextView control)
        {
            if (countList == null)
            {
                control.Text = "0";
                return;
            }

            if (id == "All")
            {
                if (isDateFilterChanged)
                {
                    int count = countList.Count();
                    control.Text = count.ToString();
                }
                else
                {
                    // Before a date change, All counts non-pending rows inside the range plus
                    // every pending row at any date. This matches the rows that GetDataByStatus
                    // shows under All.
                    int count = countList.Where(a => a.DirectorEmployeeStatus != "Pending" && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate).ToList().Count;

                    int pendingcount = countList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList().Count;

                    control.Text = (count + pendingcount).ToString();
                }
            }
            else if (id == "Approved")
            {
                int count = countList.Count(a => a.DirectorEmployeeStatus == id && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate);
                control.Text = count.ToString();

            }
            else if (id == "Pending")
            {
                // The count of pending rows never checks the date itself; it is limited only when
                // the input list has already been filtered by the range.
                int count = countList.Count(a => a.DirectorEmployeeStatus == id);
                control.Text = count.ToString();
            }
            else if (id == "Cancelled")
            {
                int count = countList.Count(a => a.DirectorEmployeeStatus == id && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate);
                control.Text = count.ToString();
            }
        }

        /// <summary>
        /// Marks the tile for directorStatus as selected and the other three as unselected, then
        /// builds filteredOtherRequests. Approved and Cancelled also check the range themselves,
        /// which repeats the date check once dateFilteredList is already filtered.
        /// </summary>
        void GetDataByStatus()
        {
            if (directorStatus == "Approved")
            {
                llApproved.SetBackgroundResource(Resource.Drawable.bgTransparent_TileSelected);
                llCancelled.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llPending.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llAll.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);

                filteredOtherRequests = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Approved" && t.Date >= dateFilter.BeginDate && t.Date <= dateFilter.EndDate).ToList();
            }

            else if (directorStatus == "Pending")
            {
                llPending.SetBackgroundResource(Resource.Drawable.bgTransparent_TileSelected);
                llCancelled.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llApproved.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llAll.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);

                filteredOtherRequests = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();
            }

            else if (directorStatus == "Cancelled")
            {
                llCancelled.SetBackgroundResource(Resource.Drawable.bgTransparent_TileSelected);
                llApproved.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llPending.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llAll.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);

                filteredOtherRequests = dateFilteredList.Where(t => t.DirectorEmployeeStatus == "Cancelled" && t.Date >= dateFilter.BeginDate && t.Date <= dateFilter.EndDate).ToList();
            }
            else
            {
                llAll.SetBackgroundResource(Resource.Drawable.bgTransparent_TileSelected);
                llCancelled.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llPending.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);
                llApproved.SetBackgroundResource(Resource.Drawable.bgTransparent_Tile);

                // After a date change, All shows the range-filtered list in the order it was
                // fetched. Before that, it merges in-range non-pending rows with every pending
                // row.
                if (isDateFilterChanged)
                {
                    filteredOtherRequests = dateFilteredList;
                }
                else
                {
                    var test = dateFilteredList.Where(a => a.DirectorEmployeeStatus != "Pending" && a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate).ToList();

                    var test1 = dateFilteredList.Where(a => a.DirectorEmployeeStatus == "Pending").ToList();

                    foreach (var item in test1)
                    {
                        test.Add(item);
                    }

                    // Sorts the merged list by Date in ascending order, so the pending rows added
                    // at the end fall into date order among the rest.
                    filteredOtherRequests = test.OrderBy(a => a.Date).ToList();
                }
            }
        }

        /// <summary>
        /// A null or empty list hides the grid and shows the empty-state image instead. Otherwise a
        /// new adapter is built over the list.
        /// </summary>
        void RefreshData(List<EmployeeOtherRequest> lstData, int position = 0)
        {
            if (lstData != null && lstData.Count > 0)
            {
                sgvRequests.Visibility = ViewStates.Visible;
                imgNull.Visibility = ViewStates.Gone;
                approveOtherRequestListAdapter = new ApproveOtherRequestListAdapter(this, lstData);
                sgvRequests.Adapter = approveOtherRequestListAdapter;
            }
            else
            {
                sgvRequests.Visibility = ViewStates.Gone;
                imgNull.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Filters the full fetch by the range, recounts every tile from that subset, and then
        /// rebuilds the rows for the current tile.
        /// </summary>
        void DateFilterChanged()
        {
            isDateFilterChanged = true;

            dateFilteredList = employeeOtherRequests.Where(a => a.Date >= dateFilter.BeginDate && a.Date <= dateFilter.EndDate).ToList();

            FillData(dateFilteredList, "All", txtAllCount);
            FillData(dateFilteredList, "Approved", txtApprovedCount);
            FillData(dateFilteredList, "Cancelled", txtCancelledCount);
            FillData(dateFilteredList, "Pending", txtPendingCount);

            GetDataByStatus();

            RefreshData(filteredOtherRequests);
        }

        /// <summary>
        /// Only a pending request opens as editable. The dictionary keys must match the ones the
        /// detail screen reads.
        /// </summary>
        private void SgvRequests_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            EmployeeOtherRequest am = approveOtherRequestListAdapter[e.Position];

            if (am.DirectorEmployeeStatus == "Pending")
            {
                isEditable = true;
            }
            else
            {
                isEditable = false;
            }

            ActivityUtils.StartActivity<ApproveOtherRequestLineActivity>(this, new Dictionary<string, object>
            {
                { "EmployeeOtherRequest", am }, { "isEditable", isEditable }
            });
        }
    }
}
