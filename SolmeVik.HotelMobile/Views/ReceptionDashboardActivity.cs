/*
 * Reception dashboard that shows a month grid of rooms by day, filtered by location and paged on
 * the server. InitControls wires the location code edit, the month label, the grid and the page
 * controls, then builds the day columns with LoadDays and fetches rows with LoadData. LoadData
 * requests the selected month and page, stores the rows, rebuilds the page list from the returned
 * count and rebinds the grid. Changing the location resets to page 1, and choosing a month reloads
 * the data and rebuilds the columns for that month's length. CustomCell colours each day cell from
 * its value.
 */
#region Using....
using Android.App;
using Android.Content.PM;
using Android.OS;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Android.ComboBox;
using Syncfusion.SfDataGrid;
using System;
using System.Collections.Generic;
using Permission = Android.Content.PM.Permission;
#endregion

namespace SolmeVik.HotelMobile.Views
{
    /// <summary>
    /// Handling these configuration changes keeps the activity alive through rotation or keyboard
    /// changes, so the paging and filter fields keep their values.
    /// </summary>
    [Activity(Label = "Ресепшний хяналт", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize))]
    public class ReceptionDashboardActivity : BaseAppCompatActivity
    {
        #region Controls
        private CodeEdit cdeLocation;
        private GridControl gridControl;

        private SmartButton btnPrevious;
        private SmartButton btnNext;
        private SmartComboBox cmbPageNumber;
        private SmartTextView txtDateFilter;
        #endregion Controls

        #region Variable
        /// <summary>
        /// Set from the server's page count in LoadData, and btnNext stops at this value.
        /// </summary>
        private int totalPageNumber;
        /// <summary>
        /// One-based, so the combo box index is this value minus one.
        /// </summary>
        private int currentPageNumber = 1;
        private List<ReceptionDashboardModel> allList = new List<ReceptionDashboardModel>();
        /// <summary>
        /// date seeds the month picker, while filterYear and filterMonth drive the query and the
        /// columns. All three start at the current month.
        /// </summary>
        private DateTime date = DateTime.Now;
        private int filterYear = DateTime.Now.Year;
        private int filterMonth = DateTime.Now.Month;
        #endregion Variable
        public ReceptionDashboardActivity()
        {
            LayoutName = "reception_dashboard";
            ActivityId = "ReceptionDashboard";
        }

        #region Overrides
        public override void InitControls()
        {
            try
            {
                base.InitControls();
                #region Code Edit

                cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
                cdeLocation.CodeEditId = "MobileLocation";
                // Filled and Cleared both reset to page 1 and reload.
                cdeLocation.Filled += CdeLocation_Filled;
                cdeLocation.Cleared += CdeLocation_Cleared;

                #endregion Code Edit
                #region Text View

                txtDateFilter = FindViewById<SmartTextView>(Resource.Id.txtDateFilter);
                txtDateFilter.Hint = "Огноо сонгох...";
                txtDateFilter.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                txtDateFilter.TextSize = 14;
                txtDateFilter.Click += TxtDateFilter_Click;

                #endregion Text View

                #region GridControl

                gridControl = FindViewById<GridControl>(Resource.Id.gridControl);
                gridControl.GridStyle = new CustomStyle();
                // Keeps the room column fixed while the day columns scroll sideways.
                gridControl.FrozenColumnsCount = 1;
                gridControl.AllowSorting = false;
                gridControl.RowHeight = 40;
                gridControl.NavigationMode = NavigationMode.Cell;
                gridControl.ScrollingMode = ScrollingMode.Pixel;
                gridControl.GridTapped += (sender, e) =>
                {
                    var rowIndex = e.RowColumnIndex.RowIndex;
                    var columnIndex = e.RowColumnIndex.ColumnIndex;
                    var record = gridControl.GetRecordAtRowIndex(rowIndex);
                    // Reads the tapped cell's raw value through its column's MappingName, for
                    // example Day5 for the fifth day column, and shows it in a notification.
                    object field = gridControl.View.GetPropertyAccessProvider().GetValue(record, gridControl.Columns[columnIndex].MappingName);

                    UserInterfaceUtils.ShowNotificationInfo(this, field + string.Empty, "Амжилттай.");
                };

                #endregion GridControl

                #region ComboBox

                btnPrevious = FindViewById<SmartButton>(Resource.Id.btnPrevious);
                btnNext = FindViewById<SmartButton>(Resource.Id.btnNext);
                cmbPageNumber = FindViewById<SmartComboBox>(Resource.Id.cmbPageNumber);

                cmbPageNumber.Text = "1";
                cmbPageNumber.SelectedIndex = 0;
                cmbPageNumber.SuggestionBoxPlacement = SuggestionBoxPlacement.Bottom;
                cmbPageNumber.DropDownCornerRadius = 3;
                cmbPageNumber.DropDownBorderColor = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.Gray));
                cmbPageNumber.SelectionChanged += (s, a) =>
                {
                    // SelectedIndex is zero-based, so index 0 is page 1.
                    currentPageNumber = cmbPageNumber.SelectedIndex + 1;
                    LoadData();
                };
                btnNext.Click += (a, b) =>
                {
                    // This guard keeps the page at or below totalPageNumber, and btnPrevious has
                    // the matching lower bound of 1.
                    if (currentPageNumber < totalPageNumber)
                    {
                        currentPageNumber++;
                        cmbPageNumber.SelectedValue = currentPageNumber;
                        LoadData();
                    }
                };

                btnPrevious.Click += (a, b) =>
                {
                    if (currentPageNumber <= 1)
                        return;

                    currentPageNumber--;
                    cmbPageNumber.SelectedValue = currentPageNumber;
                    LoadData();
                };

                #endregion ComboBox
                // Columns are built before the first load so the day columns exist when rows are
                // bound.
                LoadDays();

                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Because this is async void, callers continue as soon as the first await is reached, and
        /// errors surface only through the catch below.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    // The query covers the whole selected month, from day 1 to the day before the
                    // next month's first. For example, month 4 gives days 1 to 30.
                    var startDate = new DateTime(filterYear, filterMonth, 1);
                    var endDate = startDate.AddMonths(1).AddDays(-1);

                    // A location id of 0 is sent when no location is selected.
                    var table = await businessLogic.GetRoomListByLocation(startDate, endDate, cdeLocation.PkId == 0 || cdeLocation == null ? 0 : cdeLocation.PkId, currentPageNumber);

                    // The as cast gives null when the entry is of another type, and that case is
                    // treated like an empty result below.
                    allList = table["roomList"] as List<ReceptionDashboardModel>;

                    // pageNum arrives as a decimal string and is rounded up: 3.25 gives integer
                    // part 3 with fraction 0.25, so 4 pages, while 3 gives 3 pages.
                    var div = decimal.Parse(table["pageNum"] as string);
                    var integerPart = (int)Math.Truncate(div);
                    var fractionalPart = div - integerPart;
                    if (fractionalPart > 0)
                        totalPageNumber = integerPart + 1;
                    else
                        totalPageNumber = integerPart;

                    // The page list is rebuilt on every load so it tracks the latest count. With 0
                    // pages it is empty.
                    List<object> Items = new List<object>();

                    for (int i = 1; i <= totalPageNumber; i++)
                    {
                        Items.Add(i);
                    }
                    cmbPageNumber.DataSource = Items;

                    // A null or empty result clears the grid instead of leaving the previous rows
                    // on screen.
                    if (allList != null && allList.Count > 0)
                    {
                        gridControl.ItemsSource = allList;
                    }
                    else if (allList == null || allList.Count == 0)
                    {
                        gridControl.ItemsSource = null;
                    }

                    gridControl.Refresh();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        #endregion Overrides
        /// <summary>
        /// Rebuilds the grid columns for filterYear and filterMonth: a room column, then one column
        /// per day with MappingName Day1 to DayN, which the grid reads from each row by name. Month
        /// 4, for example, gives 30 day columns.
        /// </summary>
        private void LoadDays()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<int> dayList = new List<int>();
                int daysInThisMonth = DateTime.DaysInMonth(filterYear, filterMonth);
                for (int i = 1; i <= daysInThisMonth; i++)
                {
                    dayList.Add(i);
                }

                // Columns are cleared only when more than two exist, which holds after any earlier
                // build, since a build adds at least 29.
                if (gridControl != null && gridControl.Columns.Count > 2)
                {
                    gridControl.Columns.Clear();
                }

                GridUtils.AddColumn(gridControl, "RoomId", "Өрөө", true, ColumnSizer.Star, GridFieldType.Text);

                foreach (var item in dayList)
                {
                    var header1 = new GridTextColumn();
                    header1.ColumnSizer = ColumnSizer.Auto;
                    header1.HeaderText = item + string.Empty;
                    header1.MappingName = "Day" + item.ToString();
                    header1.Width = 65;
                    // Day cells are drawn by CustomCell rather than as plain text.
                    header1.UserCellType = typeof(CustomCell);
                    gridControl.Columns.Add(header1);
                }
                gridControl.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        #region Events

        private void CdeLocation_Cleared(object sender, EventArgs e)
        {
            try
            {
                // The page goes back to 1 before reloading, so the old page number is not carried
                // over to the new location.
                currentPageNumber = 1;
                cmbPageNumber.SelectedItem = 1;
                LoadData();
                gridControl.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void CdeLocation_Filled(object sender, EventArgs e)
        {
            try
            {
                currentPageNumber = 1;
                cmbPageNumber.SelectedItem = 1;
                LoadData();
                gridControl.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// builder.Show returns as soon as the dialog appears, so the loading indicator closes
        /// right away rather than waiting for a choice.
        /// </summary>
        private void TxtDateFilter_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                OnCreateDialog();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        #endregion Events

        /// <summary>
        /// Builds and shows a month and year picker seeded from date. Months run 1 to 12 and years
        /// run from 1990 to the current year.
        /// </summary>
        public Android.App.Dialog OnCreateDialog()
        {
            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            var inflater = this.LayoutInflater;
            var dialogView = inflater.Inflate(Resource.Layout.monthpicker, null);
            Android.Widget.NumberPicker pickerYear = (Android.Widget.NumberPicker)dialogView.FindViewById(Resource.Id.numberpicker_input);
            Android.Widget.NumberPicker pickerMonth = (Android.Widget.NumberPicker)dialogView.FindViewById(Resource.Id.numberpicker_input2);
            pickerMonth.MinValue = 1;
            pickerMonth.MaxValue = 12;
            pickerMonth.Value = this.date.Month;

            pickerYear.MinValue = 1990;
            pickerYear.MaxValue = DateTime.Now.Year;
            pickerYear.Value = this.date.Year;

            builder.SetView(dialogView)
              .SetPositiveButton("Сонгох", (sender, e) =>
              {
                  // The label shows the year, a slash, then the month without zero padding.
                  txtDateFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();
                  filterYear = pickerYear.Value;
                  filterMonth = pickerMonth.Value;
                  this.date = new DateTime(pickerYear.Value, pickerMonth.Value, 1);
                  // LoadData returns at its await, so LoadDays rebuilds the columns for the new
                  // month before the fetched rows are bound.
                  LoadData();
                  LoadDays();
                  gridControl.Refresh();
              })
              .SetNegativeButton("Болих", (sender, e) =>
              {
                  // Cancelling leaves the filters and the grid unchanged.
                  builder.Dispose();
              });
            builder.Create();
            return builder.Show();
        }
    }
    /// <summary>
    /// Grid cell whose inner TextView takes its background colour from the cell value.
    /// </summary>
    public class CustomCell : GridCell
    {
        private Android.Widget.TextView textView;
        public CustomCell(Android.Content.Context context) : base(context)
        {
            this.textView = new Android.Widget.TextView(this.Context);
            this.AddView(this.textView);
            // The renderer is kept loaded, and the TextView is created once per cell and reused on
            // each draw.
            this.CanRendererUnload = false;
        }
        protected override void OnLayout(bool change, int l, int t, int r, int b)
        {
            // The text view fills the cell, inset by 2 pixels on each side.
            this.textView.Layout(2, 2, base.Width - 2, base.Height - 2);
        }
        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            try
            {
                base.OnDraw(canvas);

                if (DataColumn.CellValue != null)
                {
                    // The value is split on '/' and the first part is parsed as a colour. For
                    // example, #FF0000/x paints red, and a part that cannot be parsed throws and
                    // is reported by the catch.
                    this.textView.SetBackgroundColor(Android.Graphics.Color.ParseColor(DataColumn.CellValue.ToString().Split('/')[0]));
                }
                else
                {
                    // A null value clears both the text and the colour, so the cell shows nothing
                    // from an earlier value.
                    this.textView.Text = string.Empty;
                    this.textView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.Context, ex, "Алдаа");
            }
        }
    }
    /// <summary>
    /// Grid style that takes the selection colour from ControlUtils, hides grid lines and sets a
    /// border width of 2.
    /// </summary>
    public class CustomStyle : DataGridStyle
    {
        public CustomStyle()
        {
        }
        public override Android.Graphics.Color GetSelectionBackgroundColor()
        {
            return ControlUtils.FocusedRowBackColor; ;
        }
        public override GridLinesVisibility GetGridLinesVisibility()
        {
            return GridLinesVisibility.None;
        }
        public override float GetBorderWidth()
        {
            return 2.0f;
        }
    }

}
