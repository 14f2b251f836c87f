/*
 * Shows an employee's supply amounts as four totals (overall, yearly average, last year, this
 * year) plus a column chart by year and a pie chart by type. Startup builds the employee picker's
 * criteria from the departments the user directs and then selects the user. The picker's Filled
 * event loads one list of rows, and each row's DashboardType decides where it is shown. Two flags
 * block the back button: they are cleared just before the charts are drawn and set again by each
 * chart's render event or by a failed load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Core;
using Android.Widget;
using Android.App;
using Android.Views;
using Android.Content.PM;
using Android.Graphics;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.Droid.Controls.Inherited;
using Com.Syncfusion.Charts;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Utils;
using AndroidX.CardView.Widget;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хөнгөлөлт хангамжийн хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeSupplyDashboardActivity : BaseAppCompatActivity
    {

        private SfChart chartByYear;
        private SfChart chartByType;
        private SmartTextView txtSumSupply;
        private SmartTextView txtAverage;
        private SmartTextView txtLastYear;
        private SmartTextView txtThisYear;
        private ScrollView svSupply;
        private SmartImageView imgNull;
        private CardView llFilter;
        private CodeEdit cdeEmployee;
        /// <summary>
        /// Both flags start true so back works before any chart is drawn. They are cleared only
        /// when new charts are about to be drawn.
        /// </summary>
        bool isYearChartRendered = true;
        /// <summary>
        /// Moves from 0 to 1 on the first year-chart render and stays there. The flag below does
        /// not depend on it.
        /// </summary>
        int loadYearCount = 0;
        bool isTypeChartRendered = true;
        int loadTypeCount = 0;
        public EmployeeSupplyDashboardActivity()
        {
            this.LayoutName = "supply_dashboard";
        }
        private long EmployeePkId
        {
            get { return this.cdeEmployee.GetPkId() ?? 0L; }
            set { this.cdeEmployee.PkId = value; }
        }
        public override void InitControls()
        {
            try
            {
                base.InitControls();
                svSupply = this.FindViewById<ScrollView>("svSupply");
                imgNull = this.FindViewById<SmartImageView>("imgNull");
                txtSumSupply = this.FindViewById<SmartTextView>("txtSumSupply");
                txtAverage = this.FindViewById<SmartTextView>("txtAverage");
                txtLastYear = this.FindViewById<SmartTextView>("txtLastYear");
                txtThisYear = this.FindViewById<SmartTextView>("txtThisYear");
                chartByYear = this.FindViewById<SfChart>("chartByYear");
                chartByType = this.FindViewById<SfChart>("chartByType");
                cdeEmployee = this.FindViewById<CodeEdit>("cdeEmployee");
                llFilter = this.FindViewById<CardView>("llFilter");
                chartByType.SeriesRendered += ChartByType_SeriesRendered;
                chartByYear.SeriesRendered += ChartByYear_SeriesRendered;
                this.Window.SetSoftInputMode(SoftInput.StateHidden);
                cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
                cdeEmployee.Filled += CdeEmployee_Filled;
                LoadDirectorData();
            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Every render event of the year chart marks it as drawn, including the first.
        /// </summary>
        private void ChartByYear_SeriesRendered(object sender, System.EventArgs e)
        {
            if (loadYearCount == 0)
            {
                loadYearCount = loadYearCount + 1;
            }
            isYearChartRendered = true;
        }

        private void ChartByType_SeriesRendered(object sender, System.EventArgs e)
        {
            if (loadTypeCount == 0)
            {
                loadTypeCount = loadTypeCount + 1;
            }
            isTypeChartRendered = true;
        }

        /// <summary>
        /// The back press is ignored while either chart is still marked as pending.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!isYearChartRendered || !isTypeChartRendered)
            {
                return;
            }
            base.OnBackPressed();
        }

        /// <summary>
        /// Follows the same lookup and criteria flow as the absence dashboard. Here the catch
        /// leaves the chart flags alone, because they stay true unless a draw is pending.
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                List<Department> directorDepartments = new List<Department>();
                var owner = new Employee();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    owner = (await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId)) as Employee;
                }
                // Becomes the quoted, comma-separated key list. For example, departments 5 and 9
                // give "'5', '9'".
                var strDepartmentPkid = string.Empty;
                if (directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach (Department departmentItem in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(strDepartmentPkid))
                        {
                            strDepartmentPkid = $"{strDepartmentPkid}, '{departmentItem.PkId}'";
                        }
                        else
                        {
                            strDepartmentPkid = $"'{departmentItem.PkId.ToString()}'";
                        }
                    }
                    // The filter card is shown only to users who direct at least one department.
                    llFilter.Visibility = ViewStates.Visible;
                }

                string strCriteria = string.Empty;
                if (string.IsNullOrEmpty(strDepartmentPkid))
                {
                    strCriteria = $"PkId ={owner.PkId}";
                }
                else
                {
                    // When the owner's department is not in the directed list, the owner's PkId is
                    // added with OR so the owner remains selectable.
                    if (!strDepartmentPkid.Contains(owner.DepartmentPkId.ToString()))
                    {
                        strCriteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + strDepartmentPkid + ") OR PkId = " + owner.PkId.ToString();
                    }
                    else
                    {
                        strCriteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + strDepartmentPkid + ")";
                    }
                }
                cdeEmployee.SolmeVik.Criteria = strCriteria;
                // Selects the owner first, so the dashboard opens on the user's own data.
                cdeEmployee.FillByPkId(owner.PkId);

            }
            catch (System.Exception exception)
            {
                UserInterfaceUtils.ShowError(this, exception, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private async void LoadDashboardData()
        {
            // The check runs before ShowLoading, so returning here leaves no indicator open and
            // does not change the chart flags.
            if (EmployeePkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга", null);
                return;
            }
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                List<EmployeeSupplyDashboardModel> data = new List<EmployeeSupplyDashboardModel>();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    List<EmployeeSupplyDashboardModel> supplyData = await businessLogic.GetEmployeeSupplyDashboardData(EmployeePkId);
                    data = supplyData;
                }

                if (data != null && data.Count > 0)
                {
                    svSupply.Visibility = ViewStates.Visible;
                    imgNull.Visibility = ViewStates.Gone;
                    // Each total comes from the first row tagged with its DashboardType. A missing
                    // tag gives null, and 0 is passed instead. For example, with no "LastYear"
                    // row, txtLastYear is built from 0.
                    EmployeeSupplyDashboardModel modelItem = data.Where(a => a.DashboardType == "SumSupply").FirstOrDefault();
                    EmployeeSupplyDashboardModel modelAverage = data.Where(a => a.DashboardType == "AverageYear").FirstOrDefault();
                    EmployeeSupplyDashboardModel modelLastYear = data.Where(a => a.DashboardType == "LastYear").FirstOrDefault();
                    EmployeeSupplyDashboardModel modelThisYear = data.Where(a => a.DashboardType == "ThisYear").FirstOrDefault();
                    txtSumSupply.Text = $"{ Conversion.ToCurrencyString(modelItem == null ? 0 : modelItem.Amount, 0)}₮";
                    txtAverage.Text = $"{ Conversion.ToCurrencyString(modelAverage == null ? 0 : modelAverage.Amount, 0)}₮";
                    txtLastYear.Text = $"{ Conversion.ToCurrencyString(modelLastYear == null ? 0 : modelLastYear.Amount, 0)}₮";
                    txtThisYear.Text = $"{ Conversion.ToCurrencyString(modelThisYear == null ? 0 : modelThisYear.Amount, 0)}₮";
                    // Cleared just before drawing, so back stays blocked until both charts raise
                    // SeriesRendered.
                    isYearChartRendered = false;
                    isTypeChartRendered = false;
                    // Only rows tagged "ByYear" reach the column chart and only rows tagged
                    // "ByType" reach the pie chart. Rows used for the totals are left out of both.
                    ChartUtils.DrawChart(this.chartByYear, ChartType.Column, "Amount", "Year", data.Where(a => a.DashboardType == "ByYear").ToList(), "Year", "", "");
                    ChartUtils.DrawChart(this.chartByType, ChartType.Pie, "Amount", "SupplyTypeName", data.Where(a => a.DashboardType == "ByType").ToList(), "SupplyTypeName", "", "");
                }
                else
                {
                    // With no rows the charts are not redrawn, so the flags keep their current
                    // values.
                    svSupply.Visibility = ViewStates.Gone;
                    imgNull.Visibility = ViewStates.Visible;
                }
            }
            catch (System.Exception exception)
            {
                // Releases both flags so a failed load cannot leave the back button blocked.
                isYearChartRendered = true;
                isTypeChartRendered = true;
                UserInterfaceUtils.ShowError(this, exception, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }

        }

        /// <summary>
        /// No loading indicator is shown here, because LoadDashboardData shows and closes its own.
        /// </summary>
        private void CdeEmployee_Filled(object sender, System.EventArgs e)
        {
            LoadDashboardData();
        }
    }
}
