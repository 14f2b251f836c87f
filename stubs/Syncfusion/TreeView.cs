// Stands in for Syncfusion.Android.TreeView and Syncfusion.TreeView.Engine of the Syncfusion Xamarin.Android controls
// (a paid package that is not served): the tree view keeps its items source and selection and shows one row view per
// root item, made and filled by its TreeViewAdapter. Input from the host or a test: PerformTap / PerformDoubleTap(position).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Syncfusion.TreeView.Engine;

namespace Syncfusion.TreeView.Engine
{
    public partial class TreeViewNode : Java.Lang.Object
    {
        public object Content { get; set; }
        public int Level { get; set; }
    }

    public partial class TreeViewItemInfoBase : Java.Lang.Object
    {
        public TreeViewNode Node { get; set; }
    }
}

namespace Syncfusion.Android.TreeView
{
    public partial class SfTreeView : ViewGroup
    {
        IEnumerable itemsSource;
        TreeViewAdapter adapter;
        readonly List<TreeViewNode> nodes = new List<TreeViewNode>();

        public SfTreeView(Context context) : base(context) { }
        public SfTreeView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemDoubleTappedEventArgs> ItemDoubleTapped;

        public object SelectedItem { get; set; }
        public IEnumerable ItemsSource { get => itemsSource; set { itemsSource = value; SelectedItem = null; ShowNodes(); } }
        public TreeViewAdapter Adapter { get => adapter; set { adapter = value; if (value != null) value.TreeView = this; ShowNodes(); } }

        void ShowNodes()
        {
            RemoveAllViews();
            nodes.Clear();
            // Only the top-level items become nodes, with Level left at 0 and no children read,
            // whereas Syncfusion's tree view also builds child nodes.
            foreach (var item in itemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var info = new TreeViewItemInfoBase { Node = new TreeViewNode { Content = item } };
                nodes.Add(info.Node);
                View row;
                if (adapter != null) { row = adapter.CreateContentView(info); adapter.UpdateContentView(row, info); }
                else row = new TextView(Context) { Text = Convert.ToString(item) };
                AddView(row);
            }
        }

        /// <summary>A tap on the row at position (host input): selects its item.</summary>
        public void PerformTap(int position) => SelectedItem = nodes[position].Content;

        /// <summary>A double tap on the row at position (host input): selects its item and raises ItemDoubleTapped.</summary>
        public void PerformDoubleTap(int position)
        {
            PerformTap(position);
            ItemDoubleTapped?.Invoke(this, new ItemDoubleTappedEventArgs(nodes[position]));
        }
    }

    public partial class TreeViewAdapter : Java.Lang.Object
    {
        public SfTreeView TreeView { get; internal set; }
        protected internal virtual View CreateContentView(TreeViewItemInfoBase itemInfo) => new TextView(TreeView.Context);
        protected internal virtual void UpdateContentView(View view, TreeViewItemInfoBase itemInfo)
        {
            if (view is TextView text) text.Text = Convert.ToString(itemInfo.Node.Content);
        }
    }

    public partial class ItemDoubleTappedEventArgs : EventArgs
    {
        public ItemDoubleTappedEventArgs(TreeViewNode node) { Node = node; }
        public TreeViewNode Node { get; }
    }
}
