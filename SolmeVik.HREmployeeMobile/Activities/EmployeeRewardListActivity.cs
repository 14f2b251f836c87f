/*
 * Lists an employee's awards, titles and honours in a grid with a total for the amount.
 * InitControls builds five columns, a top summary that sums Amount and a row-height handler. It
 * also wires the employee picker so that filling or clearing it reruns LoadData. LoadData fetches
 * the rewards for the picked employee key, stores them in employeeRewards and hands them to
 * RefreshData, which shows either the grid or an empty-state image. Load errors are reported as an
 * error message, and the loading indicator closes on every path.
 */
using System;
using System.Collections.Generic;

using Android.App;

using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using Android.Views;
using Android.OS;
using Android.Content.PM;
using Android.Graphics.Drawables;
using AndroidX.CardView.Widget;
using Syncfusion.SfDataGrid;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Гавьяа шагнал, цол")]
    public class EmployeeRewardListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Holds the last list fetched by LoadData and is replaced on each load.
        /// </summary>
        List<EmployeeReward> employeeRewards;
        SmartImageView imgNull;
        GridControl gridControl;
        CardView llFilter;
        CodeEdit cdeEmployee;
        public EmployeeRewardListActivity()
        {
            LayoutName = "ui_grid_list";
        }

        /// <summary>
        /// Returns 0 when the picker holds no key, and LoadData passes this value straight to the
        /// reward query.
        /// </summary>
        long EmployeePkId
        {
            get
            {
                return cdeEmployee.GetPkId() ?? 0;
            }
            set
            {
                cdeEmployee.PkId = value;
            }
        }
     
        public override void InitControls()
        {
            base.InitControls();
            gridControl = ResourcesUtils.FindViewById<GridControl>(this, "gridControl");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");

            cdeEmployee.CodeEditId = "MobileEmployee";
            // Keeps the soft keyboard hidden when the screen opens.
            Window.SetSoftInputMode(SoftInput.StateHidden);

            GridColoumnColorModel col;
            // Star-sized columns share the width left after the auto-sized ones, with a floor of
            // 120 each. These two are also the only columns the row-height handler measures.
            col = GridUtils.AddColumn(gridControl, "RewardTypeName", "Төрөл", true, ColumnSizer.Star);
            col.MinimumWidth = 120;

            col = GridUtils.AddColumn(gridControl, "RewardName", "Нэр", true, ColumnSizer.Star);
            col.MinimumWidth = 120;

            GridUtils.AddColumn(gridControl, "RewardedDate", "Огноо", true, ColumnSizer.Auto, GridFieldType.GridDateTime);
            GridUtils.AddColumn(gridControl, "RewardedWork", "Хаана ажиллах хугацаандаа", true, ColumnSizer.Auto);
            GridUtils.AddColumn(gridControl, "Amount", "Дүн", true, ColumnSizer.Auto, GridFieldType.GridCurrency);
            // Places the table summary at the top, with per-column cells because ShowSummaryInRow
            // is off. It holds the sum of Amount with two decimals.
            var widget13 = new GridTableSummaryRow();
            widget13.ShowSummaryInRow = false;
            widget13.Position = Syncfusion.SfDataGrid.Position.Top;
            widget13.SummaryColumns.Add(new GridSummaryColumn { Name = "Amount", MappingName = "Amount", Format = "{Sum:N2}", SummaryType = Syncfusion.Data.SummaryType.Int32Aggregate });
            gridControl.TableSummaryRows.Add(widget13);
            gridControl.QueryRowHeight += GridControl_QueryRowHeight;
            cdeEmployee.Filled += CdeEmployeeRewardList_Filled;
            cdeEmployee.Cleared += CdeEmployeeRewardList_Cleared;
            HRMobileUtils.IsShowEmployeeFilter(llFilter, cdeEmployee);
        }
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeRewards = await businessLogic.GetEmployeeRewards(EmployeePkId);
                }
                RefreshData(employeeRewards);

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
        #region "Private"
        /// <summary>
        /// A non-empty list is bound and the grid is shown. A null or empty list clears the source
        /// and shows imgNull instead, so only one of the two views is visible after each load.
        /// </summary>
        void RefreshData(List<EmployeeReward> lstData)
        {
            if (lstData != null && lstData.Count > 0)
            {
                gridControl.ItemsSource = lstData;
                gridControl.Refresh();
                imgNull.Visibility = ViewStates.Gone;
                gridControl.Visibility = ViewStates.Visible;
            }
            else
            {
                gridControl.ItemsSource = null;
                gridControl.Refresh();
                imgNull.Visibility = ViewStates.Visible;
                gridControl.Visibility = ViewStates.Gone;
            }
        }
        void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)  //нэг мөр багытган өндрийг автоматаар өөрчлөх
        {
            // Rows whose height has already moved off the default RowHeight are left alone, so
            // each row is measured once and not on every query.
            if (e.Height != gridControl.RowHeight)
            {
                return;
            }

            // Row index 0 keeps the default height. Other rows are sized from the RewardTypeName
            // and RewardName text only, because the date, work and amount columns are excluded
            // from measuring.
            if (e.RowIndex != 0)
            {
                GridRowSizingOptions rowSizingOptions = new GridRowSizingOptions();
                rowSizingOptions.ExcludeColumns.Add("RewardedDate");
                rowSizingOptions.ExcludeColumns.Add("RewardedWork");
                rowSizingOptions.ExcludeColumns.Add("Amount");
                // The measured height is clamped to at least 45: a measured 30 becomes 45 and 80
                // stays 80. Handled tells the grid to use this value.
                e.Height = SfDataGridHelpers.GetRowHeight(gridControl, e.RowIndex, rowSizingOptions) < 45 ? 45 : SfDataGridHelpers.GetRowHeight(gridControl, e.RowIndex, rowSizingOptions);
                e.Handled = true;
                gridControl.Refresh();
            }
        }
        #region Filter
        /// <summary>
        /// Filling or clearing the picker reloads the whole list for the new key, which is 0 after
        /// clearing.
        /// </summary>
        void CdeEmployeeRewardList_Filled(object sender, EventArgs e)
        {
            LoadData();
        }
        void CdeEmployeeRewardList_Cleared(object sender, EventArgs e)
        {
            LoadData();
        }
        #endregion Filter
        #endregion "Private"
    }
}
