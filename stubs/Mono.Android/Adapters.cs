// Stands in for Android.Widget's adapters and adapter views (ListView, GridView, Spinner) of Mono.Android.
// An adapter view lays its rows out on the UI thread after its adapter is set or notified: every row through GetView
// (a spinner only its selected row), kept as its child views. An adapter's Filter publishes its results on the UI thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial interface IAdapter : Java.Lang.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
    }
    public partial interface IListAdapter : IAdapter { }
    public partial interface ISpinnerAdapter : IAdapter { }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();
        public BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool IsEnabled(int position) => true;
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToList()) o.OnInvalidated(); }
        /// <summary>
        /// Registering an observer twice is silently ignored here, and so is removing one that was
        /// never registered. Android's adapter throws IllegalStateException in both cases.
        /// </summary>
        public void RegisterDataSetObserver(Android.Database.DataSetObserver observer) { if (!observers.Contains(observer)) observers.Add(observer); }
        public void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Remove(observer);
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(this[position]);
    }

    public partial interface IFilterable : Java.Lang.IJavaObject { Filter Filter { get; } }

    /// <summary>An adapter's filter: the filtering is done at once, its results are published later on the UI thread (as Android's Filter.filter).</summary>
    public abstract partial class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);
        public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));
        public void InvokeFilter(Java.Lang.ICharSequence constraint)
        {
            var results = PerformFiltering(constraint);
            MainThread.Post(() => PublishResults(constraint, results));
        }

        public partial class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values { get; set; }
            public int Count { get; set; }
        }
    }

    /// <summary>Rows showing each item's text (ToString) in the given layout's text1 view, or the layout itself when it is a TextView.</summary>
    public partial class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        int dropDownResource;
        protected readonly IList items;
        public ArrayAdapter(Context context, int resource) : this(context, resource, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, IList objects) { this.context = context; this.resource = resource; items = objects; }
        public ArrayAdapter(Context context, int resource, System.Array objects) : this(context, resource, (IList)objects) { }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(items[position]);
        public override long GetItemId(int position) => position;
        /// <summary>
        /// The drop-down layout is stored but never used. GetDropDownView falls through to GetView
        /// and inflates the main resource, whereas Android inflates this one for the drop-down
        /// rows.
        /// </summary>
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;
        public void Add(Java.Lang.Object item) { items.Add(Java.Lang.Object.Unwrap(item)); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            // With only a layout resource, Android's ArrayAdapter needs the layout itself to be a
            // TextView and throws IllegalStateException otherwise. This stub instead falls back to
            // the text1 view, and gives a NullReferenceException when neither is found.
            var text = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            text.Text = items[position]?.ToString();
            return view;
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource, new List<T>()) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, (IList)(objects as IList ?? objects.ToList())) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, (IList)objects) { }
        public new T GetItem(int position) => (T)items[position];
        public int GetPosition(T item) => items.IndexOf(item);
    }

    /// <summary>A view showing an adapter's rows; ItemClick/ItemSelected are raised by PerformItemClick/SetSelection.</summary>
    public abstract partial class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1, ItemViewTypeIgnore = -1;
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal abstract IAdapter RawAdapter { get; }
        public int Count => RawAdapter?.Count ?? 0;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? -1;
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? GetItemAtPosition(SelectedItemPosition) : null;
        public virtual void SetSelection(int position) { SelectedItemPosition = position; RequestRows(); }
        /// <summary>
        /// First is always 0 and last is the count of laid-out rows, since nothing scrolls here. On
        /// a phone both follow the scroll position.
        /// </summary>
        public int FirstVisiblePosition => 0;
        public int LastVisiblePosition => Children.Count - 1;
        public View EmptyView { get; set; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public IOnItemClickListener OnItemClickListener { get; set; }
        public void SetOnItemClickListener(IOnItemClickListener l) => OnItemClickListener = l;

        /// <summary>A tap on a row: raises ItemClick (and the listener); false when nothing listens.</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null && OnItemClickListener == null) return false;
            OnItemClickListener?.OnItemClick(this, view, position, id);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
        public bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null) return false;
            ItemLongClick(this, new ItemLongClickEventArgs(true, this, view, position, id));
            return true;
        }

        /// <summary>The row view of a position (laid out), or null.</summary>
        public View RowAt(int position) => this is Spinner ? (position == SelectedItemPosition ? GetChildAt(0) : null) : GetChildAt(position);

        RowObserver observer;
        bool layoutPending;
        int notifiedSelection = InvalidPosition;
        internal void AttachAdapter(IAdapter old, IAdapter adapter)
        {
            old?.UnregisterDataSetObserver(Observer);
            adapter?.RegisterDataSetObserver(Observer);
            if (this is AbsSpinner) SelectedItemPosition = adapter != null && adapter.Count > 0 ? 0 : InvalidPosition;
            RemoveAllViews();
            RequestRows();
        }
        RowObserver Observer => observer ??= new RowObserver(this);

        /// <summary>Schedules the row layout on the UI thread (as a phone lays out on its next frame).</summary>
        public void RequestRows()
        {
            if (layoutPending) return;
            layoutPending = true;
            MainThread.Post(LayoutRows);
        }

        /// <summary>Builds the rows now through the adapter's GetView, reusing the old row views as convertView.</summary>
        public void LayoutRows()
        {
            layoutPending = false;
            var adapter = RawAdapter;
            var old = Children.ToList();
            int count = adapter?.Count ?? 0;
            if (this is AbsSpinner && SelectedItemPosition >= count) SelectedItemPosition = count > 0 ? 0 : InvalidPosition;
            // A phone's ListView and GridView create views only for the rows on screen. Here every
            // row up to MaxRows is built on each layout.
            var positions = this is AbsSpinner ? (SelectedItemPosition >= 0 ? new[] { SelectedItemPosition } : new int[0]) : Enumerable.Range(0, Math.Min(count, MaxRows));
            foreach (var c in old) c.Parent = null;
            Children.Clear();
            int i = 0;
            foreach (var position in positions)
            {
                var convert = i < old.Count ? old[i] : null;
                var row = adapter.GetView(position, convert, this);
                i++;
                if (row == null) continue;
                if (row.Parent is ViewGroup p) p.RemoveView(row);
                row.Parent = this;
                Children.Add(row);
            }
            if (this is AbsSpinner && notifiedSelection != SelectedItemPosition)
            {
                notifiedSelection = SelectedItemPosition;
                if (SelectedItemPosition >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), SelectedItemPosition, adapter.GetItemId(SelectedItemPosition)));
                else NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
            }
        }
        /// <summary>The most rows laid out (a long list shows its first rows).</summary>
        public static int MaxRows = 200;

        sealed class RowObserver : Android.Database.DataSetObserver
        {
            readonly AdapterView view;
            public RowObserver(AdapterView view) { this.view = view; }
            public override void OnChanged() => view.RequestRows();
            public override void OnInvalidated() => view.RequestRows();
        }

        public partial interface IOnItemClickListener : Java.Lang.IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public partial class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public partial class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }
        public partial class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        T adapter;
        public virtual T Adapter { get => adapter; set { var old = adapter; adapter = value; AttachAdapter(old, value); } }
        internal override IAdapter RawAdapter => adapter;
    }

    /// <summary>A list of rows with choice mode and checked positions.</summary>
    public abstract partial class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        readonly HashSet<int> checkedPositions = new HashSet<int>();
        public ChoiceMode ChoiceMode { get; set; }
        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && checkedPositions.Count == 1 ? checkedPositions.First() : InvalidPosition;
        public int CheckedItemCount => checkedPositions.Count;
        public bool IsItemChecked(int position) => checkedPositions.Contains(position);
        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.None) return;
            if (value && ChoiceMode == ChoiceMode.Single) checkedPositions.Clear();
            if (value) checkedPositions.Add(position); else checkedPositions.Remove(position);
        }
        public void ClearChoices() => checkedPositions.Clear();
        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single) SetItemChecked(position, true);
            else if (ChoiceMode == ChoiceMode.Multiple) SetItemChecked(position, !IsItemChecked(position));
            return base.PerformItemClick(view, position, id) || ChoiceMode != ChoiceMode.None;
        }
        /// <summary>
        /// This only records the position, with no scroll and no new layout. Android's
        /// ListView.setSelection scrolls the row into view.
        /// </summary>
        public override void SetSelection(int position) => SelectedItemPosition = position;
        /// <summary>
        /// The empty body means no scrolling happens, unlike Android.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
        public bool FastScrollEnabled { get; set; }
        public bool ScrollingCacheEnabled { get; set; }
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.Graphics.Drawables.Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
        public void SetSelectionFromTop(int position, int y) => SetSelection(position);
    }

    public partial class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumColumns { get; set; } = 1;
        public void SetNumColumns(int n) => NumColumns = n;
        public void SetColumnWidth(int w) { }
        public void SetHorizontalSpacing(int s) { }
        public void SetVerticalSpacing(int s) { }
        public StretchMode StretchMode { get; set; }
    }
    public enum StretchMode { NoStretch = 0, StretchSpacing = 1, StretchColumnWidth = 2, StretchSpacingUniform = 3 }

    public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SetSelection(int position, bool animate) => SetSelection(position);
    }

    /// <summary>A drop-down: shows its selected row; ItemSelected is raised after a new selection is laid out.</summary>
    public partial class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Prompt { get; set; }
    }
}

namespace Android.Database
{
    public abstract partial class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
