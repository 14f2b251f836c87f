/*
 * Shows the daily reports of one employee, chosen in cdeEmployee, for the date range in
 * dateFilter. If the intent carries a DirectorDailyReportModel, the screen opens on that employee
 * and range and hides the add button. Otherwise it opens on the logged-in user with adding
 * allowed. LoadDirectorData limits which employees cdeEmployee can pick, based on the departments
 * the user directs. LoadReportData runs when the employee is filled, when the date range changes,
 * and on every resume. Tapping a report opens EmployeeDailyReportActivity, and only the user's own
 * future-dated reports are editable.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Миний өдрийн тайлан", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeDailyReportListActivity : BaseAppCompatActivity
    {
        #region Properties

        /// <summary>
        /// Set only when another screen passes a report context in the intent; null means the user
        /// is viewing their own reports.
        /// </summary>
        DirectorDailyReportModel directorDailyReport;

        private EmployeeDailyReportListAdapter dailyReportListAdapter;

        private SmartGridView sgvData;
        private SmartImageView imgNull;
        private FloatingActionButton btnAdd;
        private CodeEdit cdeEmployee;
        private CardView llFilter;
        private SmartDateFilter dateFilter;

        /// <summary>
        /// Reads and writes the employee through cdeEmployee; 0 when nothing is filled, in which
        /// case the report query asks for EmployeePkId = 0.
        /// </summary>
        private long EmployeePkId
        {
            get
            {
                return cdeEmployee.GetPkId() ?? 0; ;
            }
            set
            {
                cdeEmployee.PkId = value;
            }
        }

        #endregion Properties

        public EmployeeDailyReportListActivity() : base()
        {
            this.LayoutName = "employee_dailyreport_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            sgvData = this.FindViewById<SmartGridView>("sgvData");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            cdeEmployee = this.FindViewById<CodeEdit>("cdeEmployee");
            llFilter = this.FindViewById<CardView>("llFilter");
            btnAdd = this.FindViewById<FloatingActionButton>("btnAdd");
            dateFilter = this.FindViewById<SmartDateFilter>("dateFilter");

            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";

            // Null when the screen is opened without the "DirectorDailyReport" extra, which
            // selects the branch for the logged-in user below.
            directorDailyReport = this.Intent.GetObject<DirectorDailyReportModel>("DirectorDailyReport");

            if (directorDailyReport != null)
            {
                cdeEmployee.FillByPkId(directorDailyReport.EmployeePkId);

                Title = directorDailyReport.EmployeeName;

                btnAdd.Visibility = ViewStates.Gone;

                // Copying the range keeps the report list on the same period the caller was
                // showing.
                dateFilter.BeginDate = directorDailyReport.BeginDate;
                dateFilter.EndDate = directorDailyReport.EndDate;
            }
            else
            {
                btnAdd.Visibility = ViewStates.Visible;
                cdeEmployee.FillByPkId(ApplicationController.CurrentUser.PkId);
            }

            // These handlers are attached after the first FillByPkId, so a Filled event raised
            // synchronously during that fill does not reach CdeEmployee_Filled; OnResume still
            // loads the reports.
            cdeEmployee.Filled += CdeEmployee_Filled;
            cdeEmployee.Cleared += CdeEmployee_Cleared;

            sgvData.ItemClick += SgvData_ItemClick;
            btnAdd.Click += BtnAdd_Click;

            // Any change to either date reloads the reports for the current employee.
            dateFilter.EditValueChanged += (a, b) =>
            {
                LoadReportData();
            };

            // Runs only once from here; the employee criteria it builds are not refreshed on
            // resume.
            LoadDirectorData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                LoadReportData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<Department> directorDepartments = new List<Department>();
                Employee currentEmployee = new Employee();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();

                    currentEmployee = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId) as Employee;
                }

                string departmentPkIds = string.Empty;

                // Builds a quoted, comma-separated list, e.g. departments 11 and 12 give "'11',
                // '12'". The filter card stays hidden when the user directs no department.
                if (directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach (Department department in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(departmentPkIds))
                            departmentPkIds = string.Format("{0}, '{1}'", departmentPkIds, department.PkId);
                        else
                            departmentPkIds = string.Format("'{0}'", department.PkId.ToString());
                    }

                    llFilter.Visibility = ViewStates.Visible;
                }

                string criteria = string.Empty;

                // A user with no directed departments can only pick their own employee record.
                if (string.IsNullOrEmpty(departmentPkIds))
                {
                    criteria = string.Format("PkId ={0}", currentEmployee.PkId);
                }
                else
                {
                    // When the user's own department is in the list, the IN clause already covers
                    // them. Otherwise an OR PkId clause adds them. For example, departments '11',
                    // '12' and PkId 7 give "... IN ('11', '12') OR PkId = 7".
                    if (departmentPkIds.Contains(currentEmployee.DepartmentPkId.ToString()))
                    {
                        // Employees whose EmployeeState is 'Reclusion' are excluded from the
                        // pickable set.
                        criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentPkIds + ")";
                    }
                    else
                        criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentPkIds + ") OR PkId = " + currentEmployee.PkId.ToString();
                }

                cdeEmployee.SolmeVik.Criteria = criteria;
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

        private async void LoadReportData()
        {
            try
            {
                List<EmployeeDailyReport> reports = new List<EmployeeDailyReport>();

                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Selects reports of the chosen employee whose DocumentDate falls between the
                    // two filter dates, both ends inclusive, with the dates written in yyyy/MM/dd
                    // form.
                    reports = await businessLogic.GetAll<EmployeeDailyReport>(string.Format("EmployeePkId = {0} AND DocumentDate BETWEEN '{1:yyyy/MM/dd}' AND '{2:yyyy/MM/dd}'", EmployeePkId, dateFilter.BeginDate, dateFilter.EndDate), "");
                }

                // The adapter is attached even for an empty result; only the visibility below
                // decides whether the grid or imgNull is shown.
                dailyReportListAdapter = new EmployeeDailyReportListAdapter(this, reports);

                sgvData.Adapter = dailyReportListAdapter;

                if (reports != null && reports.Count > 0)
                {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvData.Visibility = ViewStates.Visible;
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvData.Visibility = ViewStates.Gone;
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

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // An empty bundle opens the report screen with no PkId, i.e. for a new report.
            ActivityUtils.StartActivity<EmployeeDailyReportActivity>(this, new Dictionary<string, object>());
        }

        private void SgvData_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                EmployeeDailyReport employeeDailyReport = dailyReportListAdapter[e.Position];

                Dictionary<String, Object> bundle = new Dictionary<String, Object>();

                // "Y" only when the user views their own reports and the report is dated after
                // today: a report for tomorrow is editable, but one for today or earlier is not.
                // Another employee's reports are always read-only here.
                if (EmployeePkId == ApplicationController.CurrentUser.PkId)
                {
                    if (employeeDailyReport.DocumentDate.Date > DateTime.Now.Date)
                    {
                        bundle.Add("isEditable", "Y");
                    }
                    else
                        bundle.Add("isEditable", "N");
                }
                else
                    bundle.Add("isEditable", "N");

                // The report screen receives DocumentPkId under the key "PkId".
                bundle.Add("PkId", employeeDailyReport.DocumentPkId);

                ActivityUtils.StartActivity(typeof(EmployeeDailyReportActivity), this, bundle);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            // The title follows the selected employee: the fixed own-reports title for the
            // logged-in user, otherwise the name cdeEmployee resolved.
            if (EmployeePkId == ApplicationController.CurrentUser.PkId)
            {
                Title = "Миний өдрийн тайлан";
            }
            else
            {
                Title = cdeEmployee.SolmeVik.Name;
            }

            LoadReportData();
        }

        private void CdeEmployee_Cleared(object sender, EventArgs e)
        {
            // Clearing the employee only detaches the adapter; the grid and imgNull keep their
            // current visibility.
            sgvData.Adapter = null;
        }
    }
}
