/*
 * Lists an employee's statistic evaluations in a grid grouped by document, with tags that filter
 * by year. LoadData fetches the list for EmployeePkId, caches it and builds an "All" tag plus one
 * tag per distinct year. It then shows the full list. Picking a tag filters the cached list in
 * memory without refetching. Filling or clearing the employee picker changes the title and
 * refetches. An empty result hides the grid and shows a placeholder image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Views;
using AndroidX.CardView.Widget;
using FFImageLoading;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using Syncfusion.SfDataGrid;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Declaring these configuration changes stops Android from recreating the activity on rotation
    /// or a keyboard change, so the cached list and grid survive.
    /// </summary>
    [Activity(Label = "Миний статистик үзүүлэлт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden
          | ConfigChanges.ScreenSize)]
    public class StatisticEvaluationListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Cache of the last fetch; tag filtering reads only from here.
        /// </summary>
        private List<StatisticEvaluationListModel> statisticEvaluationLists;
        private SmartTagCollection smartTagCollection;
        private GridControl gridControl;
        private SmartImageView imgNull;
        private CardView llFilter;
        private CodeEdit cdeEmployee;
        /// <summary>
        /// Reads through cdeEmployee, so it is only usable after InitControls; a null PkId from the
        /// picker becomes 0.
        /// </summary>
        private long EmployeePkId
        {
            get
            {
                return this.cdeEmployee.GetPkId() ?? 0;
            }

            set
            {
                this.cdeEmployee.PkId = value;
            }
        }

        public StatisticEvaluationListActivity()
        {
            LayoutName = "statistic_evaluation_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            this.smartTagCollection = this.FindViewById<SmartTagCollection>("smartTagCollection");
            this.gridControl = this.FindViewById<GridControl>("gridControl");
            this.imgNull = this.FindViewById<SmartImageView>("imgNull");

            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            //grid
            GridUtils.AddColumn(gridControl, "DocumentNumberAndDate", "Баримт", false, ColumnSizer.AutoWithLastColunmFill, GridFieldType.Text).MinimumWidth = 120;
            GridUtils.AddColumn(gridControl, "StatisticPropertyName", "Үзүүлэлт", true, ColumnSizer.Star, GridFieldType.Text).MinimumWidth = 150;
            GridUtils.AddColumn(gridControl, "EvaluationValue", "Үнэлгээ", true, ColumnSizer.AutoWithLastColunmFill, GridFieldType.Numeric).MinimumWidth = 120;

            // Grouping by the document column makes each caption read as the document key followed
            // by its row count.
            this.gridControl.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "DocumentNumberAndDate" });
            this.gridControl.GroupCaptionTextFormat = "{Key} : Нийт {ItemsCount}";
            // Rows are sized to their content through this handler.
            this.gridControl.QueryRowHeight += GridControl_QueryRowHeight;

            this.smartTagCollection.ShowCount = false;
            this.smartTagCollection.CurrentItemSelected += SmartTagCollection_CurrentItemSelected;
            this.cdeEmployee = this.FindViewById<CodeEdit>("cdeEmployee");
            this.llFilter = this.FindViewById<CardView>("llFilter");
            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            cdeEmployee.Filled += CdeEmployeeStatistic_Filled;
            cdeEmployee.Cleared += CdeEmployeeStatistic_Cleared;

            // The filter card and the employee picker are both handed over so the helper can
            // decide whether the employee filter appears.
            HRMobileUtils.IsShowEmployeeFilter(llFilter, cdeEmployee);
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // Reset before the fetch, so a failed fetch leaves an empty cache rather than the
                // previous employee's data.
                this.statisticEvaluationLists = new List<StatisticEvaluationListModel>();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    this.statisticEvaluationLists = await businessLogic.GetStatisticEvaluationList(EmployeePkId);
                }

                var lstData = new List<SmartTagModel>();
                lstData.Add(new SmartTagModel()
                {
                    Name = "Бүх",
                    Id = "All",
                    Count = 0
                });

                // Several dates can share a year, so Distinct is needed. Tags follow the order in
                // which years first appear, unsorted; for example, three records whose dates fall
                // in two years give two year tags.
                var lstYears = this.statisticEvaluationLists.GroupBy(a => a.DocumentDate).Select(b => b.Key.Year).Distinct().ToList();
                foreach (var str in lstYears)
                {
                    SmartTagModel smartTagModel = new SmartTagModel()
                    {
                        Id = str.ToString(),
                        Name = str.ToString(),
                        Count = 0
                    };
                    lstData.Add(smartTagModel);
                }

                this.smartTagCollection.ListSource = lstData;
                // Index 0 is the "All" tag, which matches the unfiltered list shown by the call
                // below.
                this.smartTagCollection.SelectedItemIndex = 0;
                this.smartTagCollection.RefreshData();

                RefreshData(this.statisticEvaluationLists);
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

        private void RefreshData(List<StatisticEvaluationListModel> lstData)
        {
            // Null or empty input clears the grid's source, hides it and shows the placeholder
            // instead.
            if (lstData == null || lstData.Count < 1)
            {
                this.gridControl.ItemsSource = null;
                this.gridControl.Refresh();
                this.gridControl.Visibility = ViewStates.Gone;
                this.imgNull.Visibility = ViewStates.Visible;
                return;
            }

            this.gridControl.ItemsSource = lstData;
            this.gridControl.Refresh();
            this.gridControl.Visibility = ViewStates.Visible;
            this.imgNull.Visibility = ViewStates.Gone;
        }

        private void SmartTagCollection_CurrentItemSelected(object sender, int position)
        {
            try
            {
                // The sender is the tapped SmartTagModel, not the collection, and position is
                // unused. A year tag's Id is its year as text, so it parses back to the year to
                // filter on.
                var selectedId = (sender as SmartTagModel).Id;
                var lstData = new List<StatisticEvaluationListModel>();
                if (selectedId != "All")
                {
                    lstData = this.statisticEvaluationLists.Where(a => a.DocumentDate.Year == System.Convert.ToInt32(selectedId)).ToList();
                }
                else
                {
                    // Shares the cached list itself rather than a copy.
                    lstData = this.statisticEvaluationLists;
                }

                RefreshData(lstData);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа.");
            }
        }

        private void GridControl_QueryRowHeight(object sender, Syncfusion.SfDataGrid.QueryRowHeightEventArgs e)
        {
            // Row index 0 keeps its default height. Other rows are measured without
            // EvaluationValue, so the numeric column never drives the height.
            if (e.RowIndex != 0)
            {
                Syncfusion.SfDataGrid.GridRowSizingOptions gridRowResizingOptions = new Syncfusion.SfDataGrid.GridRowSizingOptions();
                gridRowResizingOptions.ExcludeColumns.Add("EvaluationValue");
                e.Height = gridControl.GetRowHeight(e.RowIndex, gridRowResizingOptions);
                e.Handled = true;
            }
        }

        private void CdeEmployeeStatistic_Cleared(object sender, System.EventArgs e)
        {
            // The generic title is used when the remaining PkId is the current user's; otherwise
            // the picker's name is shown.
            if (EmployeePkId == ApplicationController.CurrentUser.PkId)
            {
                Title = "Статистик үзүүлэлт";
            }
            else
            {
                Title = cdeEmployee.SolmeVik.Name;
            }
            // LoadData is async void and is not awaited, so the title changes before the new data
            // arrives.
            LoadData();
        }

        private void CdeEmployeeStatistic_Filled(object sender, System.EventArgs e)
        {
            // Any selected employee gets the generic title before the refetch.
            Title = "Статистик үзүүлэлт";
            LoadData();
        }
    }
}
