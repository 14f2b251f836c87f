/*
 * Shows an employee's KPI evaluation lines for a chosen year and month, or quarter when the
 * configured KPIEvaluationType is "Q". InitControls builds the grid with an ActualValue total,
 * sets the default period to the previous month or its quarter, and calls LoadDirectorData.
 * LoadDirectorData limits the employee picker to the departments the current user directs and
 * fills the picker with the user's own record. LoadDashboardData fetches the lines for the
 * selected employee and period and runs from the refresh button and the picker's Filled event.
 * Tapping txtFilter opens a year and period dialog that updates the shared date, filterYear and
 * filterMonth fields.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Entity;
using Syncfusion.Data;
using Syncfusion.SfDataGrid;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "KPI үнэлгээ")]
    public class KPIValueActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// The period the picker dialog opens on. It is moved back one month in InitControls and
        /// replaced when the dialog is confirmed.
        /// </summary>
        private DateTime date = DateTime.Now;
        private int filterYear = DateTime.Now.Year;
        /// <summary>
        /// Holds a month from 1 to 12, or a quarter from 1 to 4 when kpiEvaluationType is "Q". It
        /// is passed unchanged to GetEmployeeKPIValues.
        /// </summary>
        private int filterMonth = 1;
        private List<KPIEvaluationLine> kPIEvaluationLines;

        /// <summary>
        /// "Q" switches the screen to quarterly periods, and any other value, including null, means
        /// monthly.
        /// </summary>
        private string kpiEvaluationType;

        private long EmployeePkId
        {
            get { return cdeEmployee.GetPkId() ?? 0L; }
            set { cdeEmployee.PkId = value; }
        }

        private SmartTextView txtFilter;
        private SmartImageView imgNull;
        private GridControl gridControl;

        private LinearLayout llFilter;
        private LinearLayout llMain;
        private ExpandableControl ecFilter;
        private CodeEdit cdeEmployee;
        private SmartButton btnRefresh;

        public KPIValueActivity()
        {
            LayoutName = "kpi_value";
        }

        public override void InitControls()
        {
            base.InitControls();

            gridControl = ResourcesUtils.FindViewById<GridControl>(this, "gridControl");
            txtFilter = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFilter");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            llFilter = ResourcesUtils.FindViewById<LinearLayout>(this, "llFilter");
            llMain = ResourcesUtils.FindViewById<LinearLayout>(this, "llMain");
            ecFilter = ResourcesUtils.FindViewById<ExpandableControl>(this, "ecFilter");
            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            btnRefresh = ResourcesUtils.FindViewById<SmartButton>(this, "btnRefresh");

            Window.SetSoftInputMode(SoftInput.StateHidden);
            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";

            // The filter layout is moved out of llMain into the expandable panel, the same way the
            // supply screen does it.
            llMain.RemoveView(llFilter);
            llFilter.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilter);

            GridUtils.AddColumn(gridControl, "KPIPropertyName", "Нэр", true, ColumnSizer.Star, GridFieldType.Text, 0, "").MinimumWidth = 120;
            GridUtils.AddColumn(gridControl, "KPIPercent", "Жин", true, ColumnSizer.Auto, GridFieldType.Numeric, 0, "");
            GridUtils.AddColumn(gridControl, "ActualPercent", "Үнэлгээ /0 - 100/", true, ColumnSizer.Auto, GridFieldType.Numeric, 0, "");
            GridUtils.AddColumn(gridControl, "ActualValue", "Дүн", true, ColumnSizer.Auto, GridFieldType.Numeric, 0, "").MinimumWidth = 100;
            GridUtils.AddColumn(gridControl, "PropertyDescription", "Тайлбар", true, ColumnSizer.Star, GridFieldType.Text, 0, "").MinimumWidth = 140;

            // The total of ActualValue appears above the rows as "Нийт: " followed by the sum,
            // with no number format.
            GridTableSummaryRow summaryRow = new GridTableSummaryRow();
            summaryRow.ShowSummaryInRow = false;
            summaryRow.Position = Position.Top;
            summaryRow.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "ActualValue",
                MappingName = "ActualValue",
                Format = "Нийт: {Sum}",
                SummaryType = SummaryType.DoubleAggregate
            });
            gridControl.TableSummaryRows.Add(summaryRow);
            gridControl.QueryRowHeight += GridControl_QueryRowHeight;

            // Run in January, AddMonths(-1) gives December of the previous year, so filterYear
            // also drops by one. txtFilter then shows year/period, such as the year followed by
            // /12, or /4 in quarterly mode.
            kpiEvaluationType = ApplicationUtils.GetConfigurationValue("KPIEvaluationType");
            date = date.AddMonths(-1);
            filterYear = date.Year;
            if (kpiEvaluationType == "Q")
                filterMonth = HRMobileUtils.QuarterOfYear(date.Month);
            else
                filterMonth = date.Month;

            txtFilter.Text = string.Format("{0}/{1}", filterYear, filterMonth);

            btnRefresh.Click += (sender, e) => LoadDashboardData();
            txtFilter.Click += TxtFilter_Click;
            cdeEmployee.Filled += CdeEmployee_Filled;

            // The grid is not loaded here. Data comes later, from the refresh button or the
            // picker's Filled event.
            LoadDirectorData();
        }

        /// <summary>
        /// Fetches the departments the current user directs and the user's own Employee record,
        /// then builds the criteria that limits which employees the picker offers.
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                List<Department> directorDepartments = new List<Department>();
                Employee employee = new Employee();
                string departmentIds, criteria;

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    object result = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
                    employee = result as Employee;
                }

                departmentIds = string.Empty;
                if (directorDepartments != null && directorDepartments.Count > 0)
                {
                    // Builds a quoted, comma-separated id list: departments 5 and 8 give "'5',
                    // '8'".
                    foreach (Department department in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(departmentIds))
                            departmentIds = string.Format("{0}, '{1}'", departmentIds, department.PkId);
                        else
                            departmentIds = string.Format("'{0}'", department.PkId.ToString());
                    }
                    llFilter.Visibility = ViewStates.Visible;
                }

                // With no directed departments, only the user's own record is offered. If the
                // user's department is not among them, active employees of those departments plus
                // the user are offered; otherwise only active employees of those departments. In
                // SQL, AND binds tighter than OR, so the user's own record matches regardless of
                // EmployeeState.
                criteria = string.Empty;
                if (string.IsNullOrEmpty(departmentIds))
                    criteria = string.Format("PkId ={0}", employee.PkId);
                else if (!departmentIds.Contains(string.Format("'{0}'", employee.DepartmentPkId)))
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentIds + ") OR PkId = " + employee.PkId.ToString();
                else
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentIds + ")";

                cdeEmployee.SolmeVik.Criteria = criteria;
                // Selects the current user's own employee record in the picker.
                cdeEmployee.FillByPkId(employee.PkId);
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
        /// With no employee selected, it warns and returns before showing the loading indicator. A
        /// return inside the using block still disposes the business logic and runs finally, which
        /// closes the indicator.
        /// </summary>
        private async void LoadDashboardData()
        {
            if (EmployeePkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга", null);
                return;
            }

            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    kPIEvaluationLines = await businessLogic.GetEmployeeKPIValues(filterYear, filterMonth, kpiEvaluationType, EmployeePkId);
                    // A non-empty result is bound and shown. Otherwise the source is cleared, the
                    // grid hidden and imgNull shown.
                    if (kPIEvaluationLines != null && kPIEvaluationLines.Count > 0)
                    {
                        gridControl.ItemsSource = kPIEvaluationLines;
                        gridControl.Refresh();
                        imgNull.Visibility = ViewStates.Gone;
                        gridControl.Visibility = ViewStates.Visible;
                        return;
                    }

                    gridControl.ItemsSource = null;
                    gridControl.Refresh();
                    imgNull.Visibility = ViewStates.Visible;
                    gridControl.Visibility = ViewStates.Gone;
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

        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            LoadDashboardData();
        }

        private void TxtFilter_Click(object sender, EventArgs e)
        {
            OnCreateDialog();
        }

        /// <summary>
        /// The second picker spans 1 to 4 and is labelled as quarter in quarterly mode, or spans 1
        /// to 12 as month otherwise. The year picker runs from 1990 to the current year and starts
        /// at date.Year.
        /// </summary>
        public Dialog OnCreateDialog()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            LayoutInflater inflater = LayoutInflater;
            View dialogView = inflater.Inflate(Resource.Layout.date_picker_layout, null);

            NumberPicker pickerYear = (NumberPicker)dialogView.FindViewById(Resource.Id.pickerYear);
            NumberPicker pickerMonth = (NumberPicker)dialogView.FindViewById(Resource.Id.pickerMonth);
            SmartTextView txtMonthLabel = (SmartTextView)dialogView.FindViewById(Resource.Id.txtMonthLabel);

            if (kpiEvaluationType == "Q")
            {
                pickerMonth.MinValue = 1;
                pickerMonth.MaxValue = 4;
                txtMonthLabel.Text = "Улирал";
                pickerMonth.Value = HRMobileUtils.QuarterOfYear(date.Month);
            }
            else
            {
                pickerMonth.MinValue = 1;
                pickerMonth.MaxValue = 12;
                txtMonthLabel.Text = "Сар";
                pickerMonth.Value = date.Month;
            }

            pickerYear.MinValue = 1990;
            pickerYear.MaxValue = DateTime.Now.Year;
            pickerYear.Value = date.Year;

            // On confirm, the picked values go into the label, filterYear and filterMonth, and
            // date becomes day 1 of the picked year with the second picker's value as its month.
            builder.SetView(dialogView).SetPositiveButton("Сонгох", (sender, e) =>
            {
                txtFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();
                filterYear = pickerYear.Value;
                filterMonth = pickerMonth.Value;
                date = new DateTime(pickerYear.Value, pickerMonth.Value, 1);
                LoadData();
            }).SetNegativeButton("Болих", (sender, e) =>
            {
                builder.Dispose();
            });

            // The result of Create is discarded. AlertDialog.Builder.Show builds and displays a
            // dialog and returns it, and that is what this method returns.
            builder.Create();
            return builder.Show();
        }

        /// <summary>
        /// Every row except index 0 takes its measured height, with no minimum and no excluded
        /// columns, since the sizing options are null.
        /// </summary>
        private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            if (e.RowIndex != 0)
            {
                e.Height = SfDataGridHelpers.GetRowHeight(gridControl, e.RowIndex, null);
                e.Handled = true;
            }
        }
    }
}
