/*
 * Shows an employee's supply and benefit records in a grid, filtered by employee, date range and
 * supply type. InitControls finds the views, moves the filter layout into the expandable panel,
 * sets up the supply-type combo and the grid columns with an Amount total, and hooks the handlers.
 * FillComboData loads the supply types into the combo. LoadSupplyData builds a criteria string
 * from the filter properties, stores the result in employeeSupplies and passes it to RefreshData,
 * which shows either the grid or the empty-state image. The refresh button and filling or clearing
 * the employee code edit each start a reload.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Java.Util;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Entity;
using Syncfusion.Android.ComboBox;
using Syncfusion.Data;
using Syncfusion.SfDataGrid;
using System.Collections.Generic;
using System;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хөнгөлөлт, хангамж")]
    public class EmployeeSupplyActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Holds the list from the last successful LoadSupplyData call and is replaced on every
        /// load.
        /// </summary>
        private List<EmployeeSupply> employeeSupplies;
        private SmartImageView imgNull;
        private Syncfusion.Android.ComboBox.SfComboBox cmbSupplyType;
        private LinearLayout llBody, llMain, llFilter;
        private ExpandableControl ecFilter;
        private GridControl gridControl;
        private SmartDateFilter dateFilter;
        private SmartButton btnRefresh;
        private CodeEdit cdeEmployee;
        private CardView llFilterEmployee;

        /// <summary>
        /// Reads 0 when the code edit has no PkId, and LoadSupplyData still queries with
        /// EmployeePkId = 0 in that case.
        /// </summary>
        private long EmployeePkId
        {
            get { return cdeEmployee.GetPkId() ?? 0L; }
            set { cdeEmployee.PkId = value; }
        }

        private DateTime BeginDate
        {
            get { return dateFilter.BeginDate; }
            set { dateFilter.BeginDate = value; }
        }

        private DateTime EndDate
        {
            get { return dateFilter.EndDate; }
            set { dateFilter.EndDate = value; }
        }

        /// <summary>
        /// Returns 0 when nothing is selected, and LoadSupplyData then leaves out the supply type
        /// clause. Because SelectedValuePath is "PkId", SelectedValue is the chosen SupplyType's
        /// PkId.
        /// </summary>
        private long SupplyTypePkId
        {
            get
            {
                if (cmbSupplyType.SelectedValue != null)
                    return Convert.ToInt64(cmbSupplyType.SelectedValue);
                return 0;
            }
            set { cmbSupplyType.SelectedValue = value; }
        }

        public EmployeeSupplyActivity() : base()
        {
            LayoutName = "grid_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            gridControl = ResourcesUtils.FindViewById<GridControl>(this, "gridControl");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            llBody = ResourcesUtils.FindViewById<LinearLayout>(this, "llBody");
            llFilter = ResourcesUtils.FindViewById<LinearLayout>(this, "llFilter");
            llMain = ResourcesUtils.FindViewById<LinearLayout>(this, "llMain");
            ecFilter = ResourcesUtils.FindViewById<ExpandableControl>(this, "ecFilter");
            cmbSupplyType = ResourcesUtils.FindViewById<Syncfusion.Android.ComboBox.SfComboBox>(this, "cmbSupplyType");
            dateFilter = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilter");
            btnRefresh = ResourcesUtils.FindViewById<SmartButton>(this, "btnRefresh");
            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            llFilterEmployee = ResourcesUtils.FindViewById<CardView>(this, "llFilterEmployee");

            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            Window.SetSoftInputMode(SoftInput.StateHidden);

            // The filter layout is taken out of llMain and reattached as the expandable panel's
            // content, so it appears only inside ecFilter.
            llMain.RemoveView(llFilter);
            llFilter.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilter);

            cmbSupplyType.DropDownItemHeight = 30;
            cmbSupplyType.ShowClearButton = true;
            cmbSupplyType.ShowBorder = false;
            cmbSupplyType.TextColor = Color.DarkGray;
            cmbSupplyType.TextSize = 14;
            cmbSupplyType.IndicatorTextSize = 14;
            cmbSupplyType.Watermark = "Сонгоно уу.";
            // Each SupplyType is shown by Name and yields its PkId as SelectedValue, which
            // SupplyTypePkId converts to long.
            cmbSupplyType.DisplayMemberPath = "Name";
            cmbSupplyType.SelectedValuePath = "PkId";
            cmbSupplyType.ComboBoxMode = ComboBoxMode.Append;

            // Mapping names must match EmployeeSupply property names. The type and description
            // columns stretch, with a 120 minimum width, while date, form and amount size to their
            // content.
            GridUtils.AddColumn(gridControl, "SupplyTypeName", "Төрөл", true, ColumnSizer.Star, GridFieldType.Text, 0, "").MinimumWidth = 120;
            GridUtils.AddColumn(gridControl, "Description", "Тайлбар", true, ColumnSizer.Star, GridFieldType.Text, 0, "").MinimumWidth = 120;
            GridUtils.AddColumn(gridControl, "SupplyDate", "Огноо", true, ColumnSizer.Auto, GridFieldType.Date, 0, "");
            GridUtils.AddColumn(gridControl, "SupplyType", "Олгосон хэлбэр", true, ColumnSizer.Auto, GridFieldType.Text, 0, "");
            GridUtils.AddColumn(gridControl, "Amount", "Дүн", true, ColumnSizer.Auto, GridFieldType.Numeric, 0, "");

            // One summary row above the data shows the sum of Amount with two decimals, so amounts
            // 1500 and 250.5 display as 1,750.50 under an English culture.
            GridTableSummaryRow summaryRow = new GridTableSummaryRow();
            summaryRow.ShowSummaryInRow = false;
            summaryRow.Position = Position.Top;
            summaryRow.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "Amount",
                MappingName = "Amount",
                Format = "{Sum:N2}",
                SummaryType = SummaryType.DoubleAggregate
            });
            gridControl.TableSummaryRows.Add(summaryRow);
            gridControl.QueryRowHeight += GridControl_QueryRowHeight;

            btnRefresh.Click += (sender, e) => LoadSupplyData();

            // Runs asynchronously, so InitControls returns before the combo has any items.
            FillComboData();

            cdeEmployee.Filled += CdeEmployeeSupplyActivity_Filled;
            cdeEmployee.Cleared += CdeEmployeeSupplyActivity_Cleared;
            HRMobileUtils.IsShowEmployeeFilter(llFilterEmployee, cdeEmployee);
        }

        /// <summary>
        /// As an async void method, it catches its own exceptions. The loading indicator is closed
        /// in finally even when the fetch fails. GetAll is called with two empty strings here,
        /// while LoadSupplyData passes a criteria string as the first argument.
        /// </summary>
        private async void FillComboData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    List<SupplyType> supplyTypes = await businessLogic.GetAll<SupplyType>("", "");
                    cmbSupplyType.DataSource = supplyTypes;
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
        /// For employee 12 and supply type 3, the criteria reads "EmployeePkId = 12 AND SupplyDate
        /// BETWEEN '&lt;BeginDate&gt;' AND '&lt;EndDate&gt;' AND SupplyTypePkId = 3". The dates are
        /// formatted by DateTime.ToString under the current culture. When the type is 0, the last
        /// placeholder is empty.
        /// </summary>
        private async void LoadSupplyData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeSupplies = await businessLogic.GetAll<EmployeeSupply>(
                        string.Format("EmployeePkId = {0} AND SupplyDate BETWEEN '{1}' AND '{2}' {3}",
                            EmployeePkId,
                            BeginDate,
                            EndDate,
                            SupplyTypePkId == 0 ? string.Empty : "AND SupplyTypePkId = " + SupplyTypePkId.ToString()),
                        "");
                }
                // Runs after the business logic object is disposed. If the fetch throws, this step
                // is skipped and the grid keeps its previous contents.
                RefreshData(employeeSupplies);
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
        /// A non-empty list is bound and llBody is shown. A null or empty list clears the source,
        /// shows imgNull and hides llBody.
        /// </summary>
        private void RefreshData(List<EmployeeSupply> lstData)
        {
            if (lstData != null && lstData.Count > 0)
            {
                gridControl.ItemsSource = lstData;
                gridControl.Refresh();
                imgNull.Visibility = ViewStates.Gone;
                llBody.Visibility = ViewStates.Visible;
                return;
            }

            gridControl.ItemsSource = null;
            gridControl.Refresh();
            imgNull.Visibility = ViewStates.Visible;
            llBody.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Only rows still at the default RowHeight are measured, so a row that already got a
        /// custom height is not recomputed, and row index 0 keeps its height. Height is measured
        /// from the text columns only, with a floor of 45: a measured 30 becomes 45, while a
        /// measured 60 stays 60.
        /// </summary>
        private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            if (e.Height != gridControl.RowHeight)
                return;

            if (e.RowIndex != 0)
            {
                GridRowSizingOptions sizingOptions = new GridRowSizingOptions();
                sizingOptions.ExcludeColumns.Add("SupplyDate");
                sizingOptions.ExcludeColumns.Add("SupplyType");
                sizingOptions.ExcludeColumns.Add("Amount");

                e.Height = SfDataGridHelpers.GetRowHeight(gridControl, e.RowIndex, sizingOptions) < 45
                    ? 45
                    : SfDataGridHelpers.GetRowHeight(gridControl, e.RowIndex, sizingOptions);
                e.Handled = true;
                gridControl.Refresh();
            }
        }

        private void CdeEmployeeSupplyActivity_Filled(object sender, EventArgs e)
        {
            LoadSupplyData();
        }

        /// <summary>
        /// Clearing makes EmployeePkId read 0, so the reload queries for employee 0.
        /// </summary>
        private void CdeEmployeeSupplyActivity_Cleared(object sender, EventArgs e)
        {
            LoadSupplyData();
        }
    }
}
