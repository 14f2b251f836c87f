/*
 * Sets up a Syncfusion SfDataGrid with 30-pixel rows, pull-to-refresh, sorting and swiping on,
 * selection mode None and only hand-added columns. AddSwipeButton builds a right-hand swipe panel
 * of coloured text buttons, and the panel's total width sets how far a row can be swiped. A long
 * press or the end of a swipe moves the grid's selection to the touched row, so code reading the
 * selection sees that row. Three style classes supply colours and grid lines, and setting IsReport
 * switches between the base style and the report style.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.FENVOTRO.Droid.Utils;
using Syncfusion.SfDataGrid;
using Object = Java.Lang.Object;

namespace SolmeVik.Droid.Controls.Inherited
{
    [System.ComponentModel.ToolboxItem(true)]
    public class GridControl : SfDataGrid
    {
        /// <summary>
        /// Holds the swipe buttons side by side; it stays null until the first AddSwipeButton call
        /// creates it inside RightSwipeView.
        /// </summary>
        private LinearLayout editView;
        /// <summary>
        /// Width in pixels given to each swipe button, and the unit multiplied by the button count
        /// to get MaxSwipeOffset.
        /// </summary>
        private int defaultMaxSwipeOffset;
        /// <summary>
        /// Swipe buttons keyed by the name passed to AddSwipeButton; its Count decides the panel
        /// width.
        /// </summary>
        private Dictionary<string, object> swipeButtons;

        public GridControl(Context context)
            : base(context)
        {
            InitGrid();
        }

        public GridControl(Context context, IAttributeSet attributeSet)
            : base(context, attributeSet)
        {
            InitGrid();
        }

        /// <summary>
        /// Both constructors call this, so every instance gets the same defaults and event wiring.
        /// </summary>
        private void InitGrid()
        {
            this.GridStyle = new BaseDataGridStyle();
            this.RowHeight = 30;
            this.HeaderRowHeight = 30;

            this.AllowPullToRefresh = true;
            this.AllowSorting = true;
            this.AllowSwiping = true;

            this.SelectionMode = SelectionMode.None;
            this.AutoGenerateColumns = false;

            this.SwipeEnded += GridControl_SwipeEnded;
            this.GridLongPressed += GridControl_GridLongPressed;

            // Read before any button exists, so it keeps the grid's starting MaxSwipeOffset rather
            // than a multiplied value.
            DefaultMaxSwipeOffset = this.MaxSwipeOffset;

            SwipeButtons = new Dictionary<string, object>();

            // Every generated column is cancelled, so the grid shows only columns added through
            // AddColumn.
            this.AutoGeneratingColumn += (s, e) =>
            {
                try
                {
                    e.Cancel = true;
                }
                catch { }
            };
        }

        public LinearLayout EditView
        {
            get => this.editView;
            set => this.editView = value;
        }

        public int DefaultMaxSwipeOffset
        {
            get => defaultMaxSwipeOffset;
            set => defaultMaxSwipeOffset = value;
        }

        public Dictionary<string, object> SwipeButtons
        {
            get => swipeButtons;
            set => swipeButtons = value;
        }

        public bool isReport { get; set; }
        /// <summary>
        /// Setting this property restyles the grid at once; assigning isReport directly changes the
        /// flag without restyling.
        /// </summary>
        public bool IsReport { get => isReport; set { isReport = value; ChangeIsReport(); } }

        private void ChangeIsReport()
        {
            if (IsReport)
            {
                this.GridStyle = new ReportGridStyle();
            }
            else
            {
                this.GridStyle = new BaseDataGridStyle();
            }
        }

        #region Methods

        /// <summary>
        /// The first call creates the SwipeView and EditView; later calls reuse them and append. A
        /// name already in SwipeButtons makes Dictionary.Add throw after the button is already in
        /// EditView.
        /// </summary>
        public  SmartTextView AddSwipeButton(string name, string caption, Color color)
        {
            if (this.RightSwipeView == null)
            {
                SwipeView swipeView = new SwipeView(this.Context);
                EditView = new LinearLayout(this.Context);
                swipeView.AddView(this.EditView);
                this.RightSwipeView = swipeView;
            }

            SmartTextView button = new SmartTextView(this.Context);
            button.Text = caption;
            button.SetTextColor(Color.White);
            button.Gravity = GravityFlags.Center;
            button.SetBackgroundColor(color);
            button.LayoutParameters = new FrameLayout.LayoutParams(DefaultMaxSwipeOffset, (int)this.RowHeight);
            this.EditView.AddView(button);

            if (this.SwipeButtons != null)
                this.SwipeButtons.Add(name, button);
            // Each button gets the same width, so the panel grows in steps: with a default offset
            // of 200, the third button makes MaxSwipeOffset 600 and EditView 600 by RowHeight (30)
            // pixels.
            this.MaxSwipeOffset = this.DefaultMaxSwipeOffset * this.SwipeButtons.Count;
            this.EditView.LayoutParameters = new FrameLayout.LayoutParams(this.MaxSwipeOffset, (int)this.RowHeight);
            return button;

        }

        /// <summary>
        /// Hands the grid and all arguments to GridUtils.AddColumn and returns the column it gives
        /// back.
        /// </summary>
        public GridColumn AddColumn(string pFieldName, string pCaption, bool pVisible = true, ColumnSizer columnSizer = ColumnSizer.None, GridFieldType gridFieldType = GridFieldType.None, int width = 0, string format = "")
        {
            return GridUtils.AddColumn(this, pFieldName, pCaption, pVisible, columnSizer, gridFieldType, width, format);
        }

        #endregion
        private void GridControl_GridLongPressed(object sender, GridLongPressedEventArgs e)
        {
            try
            {
                // Exceptions from setting the selection are swallowed, so a failed long press
                // leaves the selection unchanged.
                this.SelectedItem = e.RowData;
            }
            catch { }

        }

        private void GridControl_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            try
            {
                // Selects the row that was swiped, so a swipe-button handler can read
                // SelectedIndex to find its row.
                this.SelectedIndex = e.RowIndex;
            }
            catch { }
        }
    }

    /// <summary>
    /// Keeps the base style's colours but shows horizontal grid lines instead of vertical ones.
    /// </summary>
    public class HorizantalDataGridStyle : BaseDataGridStyle
    {
        public HorizantalDataGridStyle()
        {
        }

        public override GridLinesVisibility GetGridLinesVisibility()
        {
            return GridLinesVisibility.Horizontal;
        }
    }
    /// <summary>
    /// Default style. Selection uses ControlUtils.FocusedRowBackColor, with vertical lines only and
    /// no vertical lines in the summary row.
    /// </summary>
    public class BaseDataGridStyle : DataGridStyle
    {
        public override Color GetSelectionBackgroundColor()
        {
            return SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.FocusedRowBackColor;
        }
        public override GridLinesVisibility GetGridLinesVisibility()
        {
            return GridLinesVisibility.Vertical;
        }

        public override bool GetSummaryVerticalLineVisibility()
        {
            return false;
        }
        public override Color GetTableSummaryBackgroundColor()
        {
            return Color.Rgb(192, 192, 192);

        }
    }
    /// <summary>
    /// Derives from DataGridStyle, not BaseDataGridStyle, so it does not pick up the base selection
    /// colour or summary settings.
    /// </summary>
    public class ReportGridStyle : DataGridStyle
    {
        public ReportGridStyle()
        {
        }
        public override Color GetHeaderBackgroundColor()
        {
            return Color.Rgb(224, 214, 211);

        }
        public override TypefaceStyle GetCaptionSummaryFontAttribute()
        {
            return TypefaceStyle.Bold;
        }
        public override Color GetHeaderForegroundColor()
        {
            return Color.Black;
        }
        public override Color GetSelectionBackgroundColor()
        {
            return Color.Rgb(255, 188, 0);

        }
        public override Color GetSelectionForegroundColor()
        {
            return Color.Rgb(255, 255, 255);

        }
        public override Color GetBorderColor()
        {
            return Color.Rgb(152, 166, 173);

        }
        public override Color GetAlternatingRowBackgroundColor()
        {
            return Color.White;
        }
        public override GridLinesVisibility GetGridLinesVisibility()
        {
            return GridLinesVisibility.None;

        }
        public override Color GetTableSummaryBackgroundColor()
        {
            return base.GetTableSummaryBackgroundColor();

        }
    }
}
