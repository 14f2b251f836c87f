/*
 * Loads the multi-rater documents of the current user into a combo box and, for the selected
 * document, shows its per-property average scores in a grid with an average summary row and in a
 * radar chart. InitControls sets up the combo, the grid columns and both event handlers, then
 * calls LoadData, which fills the combo and remembers the first document in selectedDocument. A
 * change of selection on the combo goes through CmbDocument_SelectionChanged to LoadDocumentData,
 * which fetches that document's values and passes them to both the grid and FillChart. LoadData
 * runs again on every OnResume.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Charts;
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using Syncfusion.Android.ComboBox;
using Syncfusion.SfDataGrid;
using Syncfusion.SfPdfViewer.Android;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Миний үнэлгээ", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeMultiRaterListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// The document whose values are on screen. It is set from the first loaded entry and from
        /// combo selections, and cleared when the selection value is empty. LoadDocumentData reads
        /// its DocumentPkId, so it must be non-null whenever that method runs.
        /// </summary>
        MultiRaterDocumentNameListModel selectedDocument;
        SolmeVik.Droid.Controls.Inherited.GridControl gridControl;
        SolmeVik.Droid.Controls.SmartComboBox cmbDocument;
        SmartImageView imgNull;
        LinearLayout llMain;
        SmartTextView txtNull;
        ScrollView scrollView;
        SfChart sfChart;

        public EmployeeMultiRaterListActivity()
        {
            LayoutName = "employee_evaluation";
        }

        public override void InitControls()
        {
            base.InitControls();
            gridControl = this.FindViewById<GridControl>("gridControl");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            cmbDocument = this.FindViewById<SmartComboBox>("cmbDocument");
            llMain = this.FindViewById<LinearLayout>("llMain");
            txtNull = this.FindViewById<SmartTextView>("txtNull");
            scrollView = this.FindViewById<ScrollView>("scrollView");
            sfChart = this.FindViewById<SfChart>("sfChart");

            // The combo binds to MultiRaterDocumentNameListModel items: DocumentDesc is the shown
            // text and DocumentPkId is the value. With no clear button, the user cannot empty the
            // selection from the control.
            cmbDocument.DisplayMemberPath = "DocumentDesc";
            cmbDocument.SelectedValuePath = "DocumentPkId";
            cmbDocument.ShowClearButton = false;

            // The columns bind to MultiRaterProperty.Name and AverageValue. The name column takes
            // the remaining width (Star), and the score column sizes to its content but is never
            // narrower than 120.
            GridUtils.AddColumn(gridControl, "Name", "Үзүүлэлт", true, ColumnSizer.Star, GridFieldType.TextView);
            GridUtils.AddColumn(gridControl, "AverageValue", "Үнэлгээ", true, ColumnSizer.Auto, GridFieldType.NumericTextView).MinimumWidth = 120;

            // One summary row at the top shows the mean of AverageValue over all rows, with up to
            // two decimals. For example, the values 4, 3.5 and 5 give 12.5 / 3 and show as 4.17.
            var tableSummaryRow = new GridTableSummaryRow()
            {
                ShowSummaryInRow = false,
                Position = Syncfusion.SfDataGrid.Position.Top
            };
            tableSummaryRow.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "AverageValue",
                MappingName = "AverageValue",
                Format = "Дундаж: {Average:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate
            });
            gridControl.TableSummaryRows.Add(tableSummaryRow);

            // Both handlers are attached before LoadData runs, so any selection event raised while
            // the combo is being filled is handled.
            gridControl.QueryRowHeight += GridControl_QueryRowHeight;
            cmbDocument.SelectionChanged += CmbDocument_SelectionChanged;

            Window.SetSoftInputMode(SoftInput.StateHidden);
            LoadData();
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
        /// The method is async void, so callers do not wait for it, and its exceptions are handled
        /// here. An empty list hides llMain and shows imgNull. The finally block closes the loading
        /// indicator on every path, including both early returns.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<MultiRaterDocumentNameListModel> list = new List<MultiRaterDocumentNameListModel>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    list = await businessLogic.GetMultiRaterDocumentNames();
                }
                if (list.Count > 0)
                {
                    cmbDocument.DataSource = list;
                    cmbDocument.SelectedIndex = 0;
                    selectedDocument = list[0];
                    return;
                }
                imgNull.Visibility = ViewStates.Visible;
                llMain.Visibility = ViewStates.Gone;
                return;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
                return;
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// This must run only after selectedDocument is set. A failed fetch shows an error and
        /// returns before the grid and chart are touched, so the previous document's data stays on
        /// screen.
        /// </summary>
        async void LoadDocumentData()
        {
            List<MultiRaterProperty> list = new List<MultiRaterProperty>();

            try
            {
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    list = await businessLogic.GetEmployeeMultiRaterPropertyValues(selectedDocument.DocumentPkId);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
                return;
            }
            if (list != null && list.Count > 0)
            {
                scrollView.Visibility = ViewStates.Visible;
                txtNull.Visibility = ViewStates.Gone;
                gridControl.ItemsSource = list;
                gridControl.Refresh();
            }
            else
            {
                // Clearing ItemsSource removes the previous document's rows, so a document with no
                // values does not show stale rows behind txtNull.
                gridControl.ItemsSource = null;
                gridControl.Refresh();
                scrollView.Visibility = ViewStates.Gone;
                txtNull.Visibility = ViewStates.Visible;
            }
            // The chart is rebuilt in both branches, so an empty result also replaces the previous
            // document's series.
            FillChart(sfChart, list);
        }
        /// <summary>
        /// Each call rebuilds both axes and the series from scratch. The value axis is capped at 5,
        /// and the tooltip uses the same number format as the axis labels.
        /// </summary>
        void FillChart(SfChart chart, List<MultiRaterProperty> lstData)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            CategoryAxis primaryAxis = new CategoryAxis();
            chart.PrimaryAxis = primaryAxis;

            NumericalAxis numericalAxis = new NumericalAxis();
            numericalAxis.LabelStyle.LabelFormat = "#,###.##";
            numericalAxis.Maximum = 5;
            chart.SecondaryAxis = numericalAxis;

            RadarSeries rs = new RadarSeries();
            rs.ItemsSource = lstData;
            rs.XBindingPath = "Name";
            rs.YBindingPath = "AverageValue";
            rs.DataMarker.ShowLabel = false;
            rs.EnableAnimation = true;
            rs.TooltipEnabled = true;
            ChartTooltipBehavior chartTooltipBehavior = new ChartTooltipBehavior();
            chartTooltipBehavior.LabelFormat = "#,###.##";
            chart.Behaviors.Add(chartTooltipBehavior);

            // Clearing first leaves exactly one radar series after every call. Each property
            // becomes one spoke, named by Name, with AverageValue as its distance from the centre.
            chart.Series.Clear();
            chart.Series.Add(rs);

            chart.Legend.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// An empty selection value clears selectedDocument without loading anything. Otherwise the
        /// value is cast to the document model, its text is written back to the combo, and its data
        /// is loaded. A failed cast is caught here and shown as an error.
        /// </summary>
        private void CmbDocument_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.Value.ToString()))
                {
                    selectedDocument = null;
                    return;
                }

                selectedDocument = (MultiRaterDocumentNameListModel)e.Value;
                cmbDocument.Text = selectedDocument.DocumentDesc;
                LoadDocumentData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Row 0 keeps the grid's default height. Every other row is measured to fit its content
        /// with AverageValue excluded, so only the Name text decides how tall the row is.
        /// </summary>
        private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            if (e.RowIndex != 0)
            {
                GridRowSizingOptions gridRowSizingOptions = new GridRowSizingOptions();
                gridRowSizingOptions.ExcludeColumns.Add("AverageValue");
                e.Height = gridControl.GetRowHeight(e.RowIndex, gridRowSizingOptions);
                e.Handled = true;
            }
        }
    }
}
