using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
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

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ээлжийн амралтын хүсэлт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VacationRequestActivity : BaseAppCompatActivity
    {
        #region Global variables

        List<EmployeeVacation> employeeVacationList;
        List<EmployeeVacation> filteredEmployeeVacations;
        List<EmployeeVacation> dateFilteredList;
        VacationListAdapter vacationListAdapter;
        bool isDateFilterChanged;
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

        public VacationRequestActivity()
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
            Window.SetSoftInputMode(SoftInput.AdjustNothing);

            #region Control events

            sgvRequests.ItemClick += SgvRequests_ItemClick;
            btnAdd.Click += BtnAdd_Click;

            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                // LoadData is async void and cannot be awaited, so the spinner is cleared before
                // the data arrives.
                swipeRefreshLayout1.Refreshing = false;
            };

            llAll.Click += (a, b) => ShowByStatus("All");
            llPending.Click += (a, b) => ShowByStatus("Pending");
            llApproved.Click += (a, b) => ShowByStatus("Approved");
            llCancelled.Click += (a, b) => ShowByStatus("Cancelled");

            dateFilter.EditValueChanged += (a, b) =>
            {
                DateFilterChanged();
            };

            // Another screen can open this one with a preset range and status tab. The flag makes
            // LoadData take the range-filtering path.
            if (Intent.Extras != null && Intent.HasExtra("BeginDate"))
            {
                dateFilter.BeginDate = Intent.GetObject<DateTime>("BeginDate");
                dateFilter.EndDate = Intent.GetObject<DateTime>("EndDate");
                directorStatus = Intent.GetObject<string>("RequestStatus");
                isDateFilterChanged = true;
            }

            #endregion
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
        /// Runs on every resume and swipe refresh, so the whole list is fetched again each time and
        /// the active date range and status tab are applied to it anew.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                employeeVacationList = new List<EmployeeVacation>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeVacationList = await businessLogic.GetEmployeeVacationHM("N");
                }

                // Until a date range is chosen, the "date-filtered" list is the full fetched list
                // itself, so status filtering and counts cover everything.
                dateFilteredList = employeeVacationList;
                if (isDateFilterChanged)
                {
                    DateFilterChanged();
                }
                else
                {
                    FillCounts(employeeVacationList);
                    GetDataByStatus();
                    RefreshData(filteredEmployeeVacations);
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

        bool InDateFilter(EmployeeVacation a)
        {
            // Once a range has been applied, the list passed in is already cut to that range, so
            // this skips a second check. Otherwise it tests overlap inclusively: a 5–10 March
            // request falls in an 8–31 March filter.
            return isDateFilterChanged || (a.MinDate <= dateFilter.EndDate && a.MaxDate >= dateFilter.BeginDate);
        }

        static bool IsPending(EmployeeVacation a)
        {
            // Pending means at least one approver still has it pending and neither has cancelled
            // it.
            return (a.DirectorEmployeeStatus == "Pending" || a.HREmployeeStatus == "Pending") && a.HREmployeeStatus != "Cancelled" && a.DirectorEmployeeStatus != "Cancelled";
        }

        /// <summary>
        /// Хүлээгдэж буй хүсэлт огнооноос үл хамааран, бусад нь шүүсэн хугацаанд харагдана
        /// </summary>
        List<EmployeeVacation> ByStatus(List<EmployeeVacation> list, string status)
        {
            switch (status)
            {
                case "Pending":
                    return list.Where(IsPending).ToList();
                case "Approved":
                    // Approved needs both the director and HR to have approved.
                    return list.Where(a => a.DirectorEmployeeStatus == status && a.HREmployeeStatus == status && InDateFilter(a)).ToList();
                case "Cancelled":
                    // A cancellation by either approver is enough.
                    return list.Where(a => (a.DirectorEmployeeStatus == status || a.HREmployeeStatus == status) && InDateFilter(a)).ToList();
                default:
                    // The "All" tab keeps pending requests even outside the range and sorts by
                    // start date.
                    return list.Where(a => IsPending(a) || InDateFilter(a)).OrderBy(a => a.MinDate).ToList();
            }
        }

        void FillCounts(List<EmployeeVacation> list)
        {
            txtAllCount.Text = ByStatus(list, "All").Count.ToString();
            txtPendingCount.Text = ByStatus(list, "Pending").Count.ToString();
            txtApprovedCount.Text = ByStatus(list, "Approved").Count.ToString();
            txtCancelledCount.Text = ByStatus(list, "Cancelled").Count.ToString();
        }

        void ShowByStatus(string status)
        {
            directorStatus = status;
            GetDataByStatus();
            RefreshData(filteredEmployeeVacations);
        }

        void GetDataByStatus()
        {
            llAll.SetBackgroundResource(directorStatus == "All" ? Resource.Drawable.button_semi_square : Resource.Drawable.button_back);
            llPending.SetBackgroundResource(directorStatus == "Pending" ? Resource.Drawable.button_semi_square : Resource.Drawable.button_back);
            llApproved.SetBackgroundResource(directorStatus == "Approved" ? Resource.Drawable.button_semi_square : Resource.Drawable.button_back);
            llCancelled.SetBackgroundResource(directorStatus == "Cancelled" ? Resource.Drawable.button_semi_square : Resource.Drawable.button_back);

            // Uses the remembered tab, so the chosen status survives a reload or a range change.
            filteredEmployeeVacations = ByStatus(dateFilteredList, directorStatus);
        }

        void RefreshData(List<EmployeeVacation> lstData)
        {
            // An empty result hides the grid and shows the placeholder image, and it leaves the
            // previous adapter in place.
            if (lstData == null || lstData.Count < 1)
            {
                sgvRequests.Visibility = ViewStates.Gone;
                imgNull.Visibility = ViewStates.Visible;
                return;
            }

            sgvRequests.Visibility = ViewStates.Visible;
            imgNull.Visibility = ViewStates.Gone;
            vacationListAdapter = new VacationListAdapter(this, lstData);
            sgvRequests.Adapter = vacationListAdapter;
        }

        void DateFilterChanged()
        {
            isDateFilterChanged = true;
            // Always filters the full fetched list, not the previous result, so widening the range
            // brings rows back.
            dateFilteredList = employeeVacationList.Where(a => (a.MinDate <= dateFilter.EndDate && a.MaxDate >= dateFilter.BeginDate)).ToList();

            // Counts follow the chosen range, while before any range is set they cover the full
            // list.
            FillCounts(dateFilteredList);
            GetDataByStatus();
            RefreshData(filteredEmployeeVacations);
        }

        void SgvRequests_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position refers to the adapter built in RefreshData for the list on screen.
            var employeeVacation = vacationListAdapter[e.Position];

            ActivityUtils.StartActivity<VacationLineActivity>(this, new Dictionary<string, object>()
            {
                { "PkId", employeeVacation.DocumentPkId },
                { "isEditable", employeeVacation.DirectorEmployeeStatus == "Pending" && employeeVacation.HREmployeeStatus == "Pending" }
            });
        }

        void BtnAdd_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<VacationLineActivity>(this, new Dictionary<string, object>()
            {
                { "isEditable", true }
            });
        }
    }
}
