/*
 * Shows one employee's absence hours as an all-time total, a current-year total and a column chart
 * by year. Startup asks the business layer for the departments the current user directs and for
 * the user's own Employee record. From these it builds a criteria string for the employee picker
 * and selects the user in it. The picker's Filled event then loads time-balance data for the
 * chosen employee. The back button is ignored until isChartRendered is set, which happens on the
 * second chart render event, on a failed load, or when there is no data or no employee.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.CardView.Widget;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using Com.Syncfusion.Charts;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Adapters;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Таслалтын хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AbsentDashboardActivity : BaseAppCompatActivity
    {

        private SfChart chartAbsentByYear;
        private SmartTextView txtSumAbsent;
        private SmartTextView txtAbsentThisYear;
        private ScrollView svAbsent;
        private SmartImageView imgNullAbsent;
        private CodeEdit cdeEmployee;
        private CardView llFilter;
        /// <summary>
        /// Gate read by OnBackPressed. It starts false, so back presses are ignored until the chart
        /// has rendered, a load has failed, no employee is selected, or there is nothing to draw.
        /// </summary>
        private bool isChartRendered = false;
        /// <summary>
        /// Counts chart render events so that the first one can be skipped.
        /// </summary>
        int loadCount = 0;
        public AbsentDashboardActivity()
        {
            this.LayoutName = "absent_dashboard";
        }
        /// <summary>
        /// Selected key in the employee picker, or 0 when the picker returns null.
        /// LoadDashboardData treats 0 as "no employee selected".
        /// </summary>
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
                svAbsent = this.FindViewById<ScrollView>("svAbsent");
                imgNullAbsent = this.FindViewById<SmartImageView>("imgNullAbsent");
                txtSumAbsent = this.FindViewById<SmartTextView>("txtSumAbsent");
                txtAbsentThisYear = this.FindViewById<SmartTextView>("txtAbsentThisYear");
                chartAbsentByYear = this.FindViewById<SfChart>("chartAbsentByYear");
                cdeEmployee = this.FindViewById<CodeEdit>("cdeEmployee");
                llFilter = this.FindViewById<CardView>("llFilter");
                // Keeps the soft keyboard hidden when the screen opens, even though the picker is
                // an input control.
                this.Window.SetSoftInputMode(SoftInput.StateHidden);
                cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
                // Filled is what starts LoadDashboardData. It is attached before LoadDirectorData,
                // which ends by selecting the current user in the picker.
                cdeEmployee.Filled += CdeEmployee_Filled;
                chartAbsentByYear.SeriesRendered += ChartAbsentByYear_SeriesRendered;
                LoadDirectorData();
            }
            catch (System.Exception ex)
            { 
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            
        }

        /// <summary>
        /// The first SeriesRendered event only moves loadCount from 0 to 1 and returns. Any later
        /// event sets isChartRendered. For example, event 1 leaves the flag false and event 2 sets
        /// it true.
        /// </summary>
        private void ChartAbsentByYear_SeriesRendered(object sender, System.EventArgs e)
        {
            if (loadCount == 0)
            {
                loadCount = loadCount + 1;
                return;
            }
            isChartRendered = true;
        }

        /// <summary>
        /// While the flag is false the back press is swallowed and the activity stays open.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!isChartRendered)
            {
                return;
            }
            base.OnBackPressed();
        }
        /// <summary>
        /// This is async void and InitControls does not await it, so errors after the first await
        /// are handled only by the catch below, not by the caller.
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
                    // The owner is the Employee whose PkId matches the signed-in user. The "as"
                    // cast yields null if the result is not an Employee.
                    owner = (await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId)) as Employee;
                }
                // Becomes a comma-separated list of quoted department keys. For departments 5 and
                // 9 the loop produces "'5', '9'". It stays empty when the user directs no
                // department.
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
                    // With no directed departments, the picker is restricted to the user's own
                    // record.
                    strCriteria = $"PkId ={owner.PkId}";
                }
                else
                {
                    // When the owner's department key does not appear in the list, "OR PkId =
                    // owner" is appended so the owner can still be picked. For example, an owner
                    // in department 7 with list "'5', '9'" gets the extra clause.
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
                // Releases the back-button gate so a failed lookup does not trap the user on this
                // screen.
                isChartRendered = true;
                UserInterfaceUtils.ShowError(this, exception, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Runs from the Filled handler, which has already shown the loading indicator. Every exit,
        /// including the early return, passes through the finally that closes it.
        /// </summary>
        private async void LoadDashboardData()
        {
            try
            {
            if (EmployeePkId == 0)
            {
                // No chart will be drawn, so the back-button gate is released before warning.
                isChartRendered = true;
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга", null);
                return;
            }
            Dictionary<string, object> result = new Dictionary<string, object>();
            using (var businessLogic = new HREmployeeMobileBusinessLogic())
            {
                var dictionary = await businessLogic.GetEmployeeTimeBalanceData("AbsentDashboard", EmployeePkId);
                result = dictionary;
            }
            // The dictionary indexer throws if the "TimeBalanceData" key is missing, and the catch
            // below handles that. A value of another type becomes null and takes the empty-data
            // branch.
            var data = result["TimeBalanceData"] as List<TimeBalanceDashboardModel>;
            if (data != null && data.Count > 0)
            {
                svAbsent.Visibility = ViewStates.Visible;
                imgNullAbsent.Visibility = ViewStates.Gone;
                // Both totals use the N0 format, which rounds to whole numbers with culture group
                // separators. For rows 2023 = 12 and 2024 = 30, the total shows 42. When the
                // current year is 2024, the this-year figure shows 30.
                txtSumAbsent.Text = string.Format("{0:N0} цаг", data.Sum(a => a.Value1));
                txtAbsentThisYear.Text = string.Format("{0:N0} цаг", data.Where(a => a.Year == System.DateTime.Now.Year).Sum(a => a.Value1));
                if (data != null && data.Count > 0)
                {
                    FillChart("Жил", "Тасалсан цаг", chartAbsentByYear, data);
                }
            }
            else
            {
                // With nothing to chart no render event will arrive, so the gate is released here
                // and the empty-state image replaces the scroll view.
                isChartRendered = true;
                svAbsent.Visibility = ViewStates.Gone;
                imgNullAbsent.Visibility = ViewStates.Visible;
            }
            }
            catch (System.Exception exception)
            {
                isChartRendered = true;
                UserInterfaceUtils.ShowError(this, exception, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// Sets a category X axis bound to Year and a numeric Y axis bound to Value1 on the given
        /// chart, with one column series whose legend label is the secondary title.
        /// </summary>
        private void FillChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);
            var chartPrimaryAxis = new CategoryAxis();
            chartPrimaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = chartPrimaryAxis;

            var chartSecondaryAxis = new NumericalAxis();
            chartSecondaryAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = chartSecondaryAxis;

            Com.Syncfusion.Charts.ColumnSeries columnSeries = new Com.Syncfusion.Charts.ColumnSeries();
            columnSeries.ItemsSource = lstData;
            columnSeries.XBindingPath = "Year";
            columnSeries.YBindingPath = "Value1";
            columnSeries.DataMarker.ShowLabel = true;
            columnSeries.Label = secondaryTitle;
            columnSeries.EnableAnimation = true;
            columnSeries.TooltipEnabled = true;
            // Clearing first means choosing another employee replaces the series instead of
            // stacking a second one.
            chart.Series.Clear();
            chart.Series.Add(columnSeries);

            chart.Legend.DockPosition = Com.Syncfusion.Charts.ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }

        /// <summary>
        /// LoadDashboardData handles its own errors and closes the loading indicator in its finally
        /// block, so this catch covers failures raised while showing the indicator.
        /// </summary>
        private void CdeEmployee_Filled(object sender, System.EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                LoadDashboardData();
            }
            catch (System.Exception exception)
            {
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowError(this, exception, "Өгөгдлийг татах боломжгүй байна.");
            }
        }

    }
}
