// Stands in for Syncfusion.SfDataGrid of the Syncfusion Xamarin.Android controls (a paid package that is not served).
// The grid keeps its columns, items source, sort and group descriptions, table summaries, selection and swipe view; nothing is drawn.
// Input from the host or a test: PerformTap / PerformDoubleTap / PerformLongPress / PerformSwipe(position), where position
// is the record's place in View.Records (0 = first record); row indexes in the event arguments count the header row as 0.
// Cell and summary texts for a screen print: GridColumn.GetDisplayText(record), GetTableSummaryTexts().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Syncfusion.Data;
using Syncfusion.GridCommon.ScrollAxis;

namespace Syncfusion.SfDataGrid
{
    public enum SelectionMode { None, Single, SingleDeselect, Multiple }
    public enum ColumnSizer { None, Auto, Star, SizeToCells, SizeToHeader, LastColumnFill, AutoLastColumnFill, AutoWithLastColunmFill = AutoLastColumnFill }
    public enum GridLinesVisibility { Both, Horizontal, None, Vertical }
    public enum GroupingMode { Single, Multiple }
    public enum NavigationMode { Row, Cell }
    public enum ScrollingMode { Line, Pixel, PixelLine }
    public enum VerticalOverScrollMode { None, System, Bounce }
    public enum AutoGenerateColumnsMode { None, Reset, ResetAll, RetainOld, SmartReset }
    public enum Position { Top, Bottom }
    public enum ScrollToPosition { Start, End }

    public partial class SfDataGrid : ViewGroup
    {
        object itemsSource, selectedItem;
        View shownSwipeView;

        public SfDataGrid(Context context) : base(context) { }
        public SfDataGrid(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<GridTappedEventArgs> GridTapped;
        public event EventHandler<GridDoubleTappedEventArgs> GridDoubleTapped;
        public event EventHandler<GridLongPressedEventArgs> GridLongPressed;
        public event EventHandler<GridSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SwipeStartedEventArgs> SwipeStarted;
        public event EventHandler<SwipeEndedEventArgs> SwipeEnded;
        public event EventHandler<AutoGeneratingColumnEventArgs> AutoGeneratingColumn;
        /// <summary>Asked while rows are laid out; nothing lays rows out here, so it is kept and not raised.</summary>
        public event EventHandler<QueryRowHeightEventArgs> QueryRowHeight;
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public DataGridStyle GridStyle { get; set; } = new DataGridStyle();
        public double RowHeight { get; set; } = 50;
        public double HeaderRowHeight { get; set; } = 50;
        public bool AllowPullToRefresh { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowSwiping { get; set; }
        public int MaxSwipeOffset { get; set; } = 200;
        public SelectionMode SelectionMode { get; set; }
        public bool AutoGenerateColumns { get; set; } = true;
        public AutoGenerateColumnsMode AutoGenerateColumnsMode { get; set; } = AutoGenerateColumnsMode.Reset;
        public ColumnSizer ColumnSizer { get; set; }
        public GridColumnSizer GridColumnSizer { get; } = new GridColumnSizer();
        public bool AllowEditing { get; set; }
        public int AlternationCount { get; set; }
        public VerticalOverScrollMode VerticalOverScrollMode { get; set; }
        public SwipeView LeftSwipeView { get; set; }
        public bool AutoExpandGroups { get; set; } = true;
        public int FrozenColumnsCount { get; set; }
        public NavigationMode NavigationMode { get; set; }
        public ScrollingMode ScrollingMode { get; set; }
        public GroupingMode GroupingMode { get; set; }
        public string GroupCaptionTextFormat { get; set; }
        public bool AllowGroupExpandCollapse { get; set; }
        public SwipeView RightSwipeView { get; set; }
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
        public SortColumnDescriptions SortColumnDescriptions { get; set; } = new SortColumnDescriptions();
        /// <summary>The columns the records are grouped by (the records come in their groups' order, before any sort).</summary>
        public GroupColumnDescriptions GroupColumnDescriptions { get; } = new GroupColumnDescriptions();
        public ObservableCollection<GridTableSummaryRow> TableSummaryRows { get; } = new ObservableCollection<GridTableSummaryRow>();
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();
        /// <summary>The cell renderers by cell kind ("TableSummary", ...); the code may put its own in.</summary>
        public Dictionary<string, GridCellRenderer> CellRenderers { get; } = new Dictionary<string, GridCellRenderer> { ["TableSummary"] = new GridTableSummaryCellRenderer() };
        public object CurrentItem { get; set; }
        /// <summary>The records as shown; null while there is no items source.</summary>
        public ICollectionViewAdv View { get; private set; }

        public object ItemsSource
        {
            get => itemsSource;
            set
            {
                if (itemsSource is IBindingList oldList) oldList.ListChanged -= ItemsChanged;
                if (itemsSource is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= ItemsChanged;
                itemsSource = value;
                selectedItem = CurrentItem = null;
                SelectedItems.Clear();
                View = value == null ? null : new RecordsView(this);
                if (value is IBindingList list) list.ListChanged += ItemsChanged;
                else if (value is INotifyCollectionChanged items) items.CollectionChanged += ItemsChanged;
                if (value != null && AutoGenerateColumns) GenerateColumns();
            }
        }

        /// <summary>A row removed from the items leaves the selection.</summary>
        void ItemsChanged(object sender, EventArgs e)
        {
            var items = DataValues.Items(itemsSource).ToList();
            foreach (var gone in SelectedItems.Where(s => !items.Contains(s)).ToList()) SelectedItems.Remove(gone);
            if (selectedItem != null && !items.Contains(selectedItem)) selectedItem = SelectedItems.LastOrDefault();
            if (CurrentItem != null && !items.Contains(CurrentItem)) CurrentItem = null;
        }

        public object SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                SelectedItems.Clear();
                if (value != null) SelectedItems.Add(value);
            }
        }

        /// <summary>The selected row's index (the header row is 0, the first record 1); -1 when none.</summary>
        public int SelectedIndex
        {
            get => selectedItem == null ? -1 : RecordIndex(selectedItem) + 1;
            set
            {
                var records = View?.Records;
                SelectedItem = records != null && value >= 1 && value <= records.Count ? records[value - 1].Data : null;
            }
        }

        public void Refresh() { }
        public void UpdateDataRow(int rowIndex) { }

        /// <summary>The record of a row index (the header row is 0, the first record 1); null for the header.</summary>
        public object GetRecordAtRowIndex(int rowIndex)
        {
            var records = View?.Records;
            return records != null && rowIndex >= 1 && rowIndex <= records.Count ? records[rowIndex - 1].Data : null;
        }

        /// <summary>A row's height fitted to its cells: nothing is measured here, so the grid's row height.</summary>
        public double GetRowHeight(int rowIndex, GridRowSizingOptions options) => rowIndex == 0 ? HeaderRowHeight : RowHeight;
        public void ScrollToRowIndex(int rowIndex, ScrollToPosition position) { }

        int RecordIndex(object data) => View?.Records.FindIndex(r => Equals(r.Data, data)) ?? -1;

        void GenerateColumns()
        {
            var first = DataValues.Items(itemsSource).FirstOrDefault();
            if (first == null || Columns.Count > 0) return;
            foreach (var p in first.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                var e = new AutoGeneratingColumnEventArgs(new GridTextColumn { MappingName = p.Name, HeaderText = p.Name });
                AutoGeneratingColumn?.Invoke(this, e);
                if (!e.Cancel) Columns.Add(e.Column);
            }
        }

        RowColumnIndex RowOf(int position) => new RowColumnIndex(position + 1, 0);

        object Select(int position)
        {
            var data = View.Records[position].Data;
            CurrentItem = data;
            var added = new List<object>();
            var removed = new List<object>();
            if (SelectionMode == SelectionMode.Multiple)
            {
                if (SelectedItems.Remove(data)) removed.Add(data); else { SelectedItems.Add(data); added.Add(data); }
                selectedItem = SelectedItems.LastOrDefault();
            }
            else if (!Equals(selectedItem, data))
            {
                if (selectedItem != null) removed.Add(selectedItem);
                added.Add(data);
                SelectedItem = data;
            }
            if (added.Count + removed.Count > 0) SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs(added, removed));
            return data;
        }

        /// <summary>A tap on a record (host input): selects it, then raises GridTapped.</summary>
        public void PerformTap(int position)
        {
            var data = Select(position);
            GridTapped?.Invoke(this, new GridTappedEventArgs(RowOf(position), data));
        }

        /// <summary>A double tap on a record (host input): selects it, then raises GridDoubleTapped.</summary>
        public void PerformDoubleTap(int position)
        {
            var data = Select(position);
            GridDoubleTapped?.Invoke(this, new GridDoubleTappedEventArgs(RowOf(position), data));
        }

        /// <summary>A tap on a record's switch cell (host input): flips the record's value and raises ValueChanged.</summary>
        public void PerformSwitch(int position, string mappingName)
        {
            var data = View.Records[position].Data;
            var property = data.GetType().GetProperty(mappingName);
            bool value = !(bool)property.GetValue(data);
            property.SetValue(data, value);
            ValueChanged?.Invoke(this, new ValueChangedEventArgs(Columns.FirstOrDefault(c => c.MappingName == mappingName), data, value));
        }

        /// <summary>A long press on a record (host input): raises GridLongPressed.</summary>
        public void PerformLongPress(int position) =>
            GridLongPressed?.Invoke(this, new GridLongPressedEventArgs(RowOf(position), View.Records[position].Data));

        /// <summary>A swipe of a record (host input): raises SwipeStarted/SwipeEnded and shows the right swipe view as a child.</summary>
        public void PerformSwipe(int position)
        {
            var data = View.Records[position].Data;
            var started = new SwipeStartedEventArgs(position + 1, data);
            SwipeStarted?.Invoke(this, started);
            if (started.Cancel) return;
            ResetSwipeOffset();
            if (RightSwipeView != null && RightSwipeView.Parent == null) AddView(shownSwipeView = RightSwipeView);
            SwipeEnded?.Invoke(this, new SwipeEndedEventArgs(position + 1, data, MaxSwipeOffset));
        }

        /// <summary>Hides a shown swipe view.</summary>
        public void ResetSwipeOffset()
        {
            if (shownSwipeView != null) RemoveView(shownSwipeView);
            shownSwipeView = null;
        }

        /// <summary>The table summary rows as text: the title with {Name} replaced, or the title and each summary.</summary>
        public List<string> GetTableSummaryTexts() => TableSummaryRows.Select(row =>
        {
            var values = row.SummaryColumns.ToDictionary(c => c.Name ?? c.MappingName ?? string.Empty, c => DataValues.Summary(c, itemsSource));
            if (row.ShowSummaryInRow)
                return values.Aggregate(row.Title ?? string.Empty, (t, v) => t.Replace("{" + v.Key + "}", v.Value));
            return string.Join(" ", new[] { row.Title }.Concat(values.Values).Where(s => !string.IsNullOrEmpty(s)));
        }).ToList();

        sealed class RecordsView : ICollectionViewAdv
        {
            readonly SfDataGrid grid;
            public RecordsView(SfDataGrid grid) { this.grid = grid; }
            public void Refresh() { }
            public PropertyAccessProvider GetPropertyAccessProvider() => new PropertyAccessProvider();
            public RecordsList Records
            {
                get
                {
                    var items = DataValues.Items(grid.itemsSource);
                    IOrderedEnumerable<object> sorted = null;
                    var groups = grid.GroupColumnDescriptions.Select(g => new SortColumnDescription { ColumnName = g.ColumnName });
                    foreach (var d in groups.Concat(grid.SortColumnDescriptions ?? new SortColumnDescriptions()))
                    {
                        Func<object, object> key = r => DataValues.GetValue(r, d.ColumnName);
                        bool desc = d.SortDirection == ListSortDirection.Descending;
                        sorted = sorted == null ? (desc ? items.OrderByDescending(key, Comparer<object>.Default) : items.OrderBy(key, Comparer<object>.Default))
                            : (desc ? sorted.ThenByDescending(key, Comparer<object>.Default) : sorted.ThenBy(key, Comparer<object>.Default));
                    }
                    return new RecordsList((sorted ?? items).Select(r => new RecordEntry(r)));
                }
            }
        }
    }

    public partial class SwipeView : ViewGroup
    {
        public SwipeView(Context context) : base(context) { }
    }

    public partial class GridColumn : Java.Lang.Object
    {
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public bool IsHidden { get; set; }
        public string Format { get; set; }
        public GravityFlags TextAlignment { get; set; }
        public double Width { get; set; } = double.NaN;
        public ColumnSizer ColumnSizer { get; set; }
        public bool AllowEditing { get; set; }
        public Typeface HeaderFont { get; set; }
        public Typeface RecordFont { get; set; }
        public double MinimumWidth { get; set; }
        public bool AllowSorting { get; set; }
        public DataReflectionMode GroupMode { get; set; }
        /// <summary>The code's own cell view (a GridCell); kept, the cell text still comes from GetDisplayText.</summary>
        public Type UserCellType { get; set; }

        /// <summary>The cell text of a record in this column, with the column's format.</summary>
        public virtual string GetDisplayText(object record) => DataValues.Format(DataValues.GetValue(record, MappingName), Format);
    }

    public partial class GridTextColumn : GridColumn { }
    public partial class GridDateTimeColumn : GridColumn { }
    public partial class GridSwitchColumn : GridColumn { }

    public partial class GridImageColumn : GridColumn
    {
        public override string GetDisplayText(object record) => DataValues.GetValue(record, MappingName) == null ? string.Empty : "[image]";
    }

    public partial class GridNumericColumn : GridColumn
    {
        public int NumberDecimalDigits { get; set; } = 2;
        public string NumberDecimalSeparator { get; set; } = ".";

        public override string GetDisplayText(object record)
        {
            var value = DataValues.GetValue(record, MappingName);
            if (!string.IsNullOrEmpty(Format) || !(value is IFormattable)) return base.GetDisplayText(record);
            var nf = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            nf.NumberDecimalSeparator = NumberDecimalSeparator;
            return ((IFormattable)value).ToString("N" + NumberDecimalDigits, nf);
        }
    }

    public partial class SortColumnDescription
    {
        public string ColumnName { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public partial class SortColumnDescriptions : ObservableCollection<SortColumnDescription> { }

    public partial class GroupColumnDescription
    {
        public string ColumnName { get; set; }
    }

    public partial class GroupColumnDescriptions : ObservableCollection<GroupColumnDescription> { }

    public partial class GridSummaryColumn : ISummaryColumn
    {
        public string Name { get; set; }
        public string MappingName { get; set; }
        public string Format { get; set; }
        public SummaryType SummaryType { get; set; }
        public ISummaryAggregate CustomAggregate { get; set; }
        public DataReflectionMode SummaryMode { get; set; }
    }

    public partial class GridTableSummaryRow
    {
        public string Title { get; set; }
        public bool ShowSummaryInRow { get; set; }
        public Position Position { get; set; }
        public ObservableCollection<ISummaryColumn> SummaryColumns { get; set; } = new ObservableCollection<ISummaryColumn>();
    }

    /// <summary>The grid's colours; the code overrides them in its own styles.</summary>
    public partial class DataGridStyle : Java.Lang.Object
    {
        public Color AlternatingRowColor { get; set; } = Color.White;
        public virtual Color GetHeaderBackgroundColor() => Color.Rgb(245, 245, 245);
        public virtual Color GetHeaderForegroundColor() => Color.Black;
        public virtual Color GetSelectionBackgroundColor() => Color.Rgb(225, 225, 225);
        public virtual Color GetSelectionForegroundColor() => Color.Black;
        public virtual Color GetBorderColor() => Color.Rgb(180, 180, 180);
        public virtual Color GetAlternatingRowBackgroundColor() => AlternatingRowColor;
        public virtual Color GetTableSummaryBackgroundColor() => Color.Rgb(238, 238, 238);
        public virtual GridLinesVisibility GetGridLinesVisibility() => GridLinesVisibility.Both;
        public virtual bool GetSummaryVerticalLineVisibility() => true;
        public virtual TypefaceStyle GetCaptionSummaryFontAttribute() => TypefaceStyle.Normal;
        public virtual float GetBorderWidth() => 1f;
    }

    /// <summary>A cell view of the code's own (GridColumn.UserCellType), showing its column's value.</summary>
    public partial class GridCell : ViewGroup
    {
        public GridCell(Context context) : base(context) { }
        public DataColumnBase DataColumn { get; set; } = new DataColumnBase();
        public bool CanRendererUnload { get; set; } = true;
    }

    public partial class DataColumnBase
    {
        public object CellValue { get; set; }
    }

    public partial class GridCellRenderer : Java.Lang.Object
    {
        protected virtual void OnLayout(RowColumnIndex rowColumnIndex, View view, int left, int top, int right, int bottom) { }
    }

    public partial class GridTableSummaryCellRenderer : GridCellRenderer { }

    public partial class GridRowSizingOptions
    {
        public List<string> ExcludeColumns { get; } = new List<string>();
    }

    public partial class GridColumnSizer : Java.Lang.Object
    {
        public void Refresh(bool updateColumns) { }
    }

    public static partial class SfDataGridHelpers
    {
        public static double GetRowHeight(SfDataGrid grid, int rowIndex, GridRowSizingOptions options) => grid.GetRowHeight(rowIndex, options);
    }

    public partial class QueryRowHeightEventArgs : EventArgs
    {
        public QueryRowHeightEventArgs(int rowIndex, double height) { RowIndex = rowIndex; Height = height; }
        public int RowIndex { get; }
        public double Height { get; set; }
        public bool Handled { get; set; }
    }


    public partial class GridTappedEventArgs : EventArgs
    {
        public GridTappedEventArgs(RowColumnIndex rowColumnIndex, object rowData) { RowColumnIndex = rowColumnIndex; RowData = rowData; }
        public RowColumnIndex RowColumnIndex { get; }
        public object RowData { get; }
    }

    public partial class GridDoubleTappedEventArgs : GridTappedEventArgs
    {
        public GridDoubleTappedEventArgs(RowColumnIndex rowColumnIndex, object rowData) : base(rowColumnIndex, rowData) { }
    }

    public partial class GridLongPressedEventArgs : GridTappedEventArgs
    {
        public GridLongPressedEventArgs(RowColumnIndex rowColumnIndex, object rowData) : base(rowColumnIndex, rowData) { }
    }

    public partial class GridSelectionChangedEventArgs : EventArgs
    {
        public GridSelectionChangedEventArgs(IList<object> addedItems, IList<object> removedItems) { AddedItems = addedItems; RemovedItems = removedItems; }
        public IList<object> AddedItems { get; }
        public IList<object> RemovedItems { get; }
    }

    public partial class SwipeStartedEventArgs : EventArgs
    {
        public SwipeStartedEventArgs(int rowIndex, object rowData) { RowIndex = rowIndex; RowData = rowData; }
        public int RowIndex { get; }
        public object RowData { get; }
        public bool Cancel { get; set; }
    }

    public partial class SwipeEndedEventArgs : EventArgs
    {
        public SwipeEndedEventArgs(int rowIndex, object rowData, float swipeOffset) { RowIndex = rowIndex; RowData = rowData; SwipeOffset = swipeOffset; }
        public int RowIndex { get; }
        public object RowData { get; }
        public float SwipeOffset { get; }
    }

    /// <summary>A switch cell's new value.</summary>
    public partial class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(GridColumn column, object rowData, bool newValue) { Column = column; RowData = rowData; NewValue = newValue; }
        public GridColumn Column { get; }
        public object RowData { get; }
        public bool NewValue { get; }
    }

    public partial class AutoGeneratingColumnEventArgs : EventArgs
    {
        public AutoGeneratingColumnEventArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; set; }
        public bool Cancel { get; set; }
    }
}
