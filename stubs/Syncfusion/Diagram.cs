// Stands in for Syncfusion.SfDiagram.Android of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// once a layout manager is set, the diagram makes a node per item of its data source (Content = the item), joins each to
// its parent (Id / ParentId) by a connector, raises BeginNodeRender for each node, then EndNodeLayout. The nodes are its
// children, each showing its annotations' text. Input from the host or a test: PerformTap(index) clicks the index-th node.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Syncfusion.SfDiagram.Android
{
    public enum TreeOrientation { TopTobottom, BottomToTop, LeftToRight, RightToLeft }
    public enum LayoutType { Normal, Left, Right, Both }
    public enum ShapeType { Rectangle, RoundedRectangle, Ellipse, Circle }
    public enum SegmentType { StraightSegment, OrthoSegment, Orthogonal }
    public enum AnnotationPositions { Center, Above, Below }

    public partial class SfDiagram : ViewGroup
    {
        LayoutManager layoutManager;
        public SfDiagram(Context context) : base(context) { }
        public SfDiagram(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool EnableZoomAndPan { get; set; }
        public bool IsReadOnly { get; set; }
        public DataSourceSettings DataSourceSettings { get; set; }
        public ObservableCollection<Node> Nodes { get; } = new ObservableCollection<Node>();
        public ObservableCollection<Connector> Connectors { get; } = new ObservableCollection<Connector>();
        public event EventHandler<BeginNodeRenderEventArgs> BeginNodeRender;
        public event EventHandler<NodeClickedEventArgs> NodeClicked;
        public event EventHandler EndNodeLayout;
        public LayoutManager LayoutManager
        {
            get => layoutManager;
            set { layoutManager = value; Build(); }
        }

        /// <summary>
        /// Layout settings are never read here, so nodes keep whatever OffsetX and OffsetY they
        /// were given; Syncfusion's directed tree layout positions the nodes itself.
        /// </summary>
        void Build()
        {
            Nodes.Clear();
            Connectors.Clear();
            RemoveAllViews();
            var settings = DataSourceSettings;
            if (settings?.DataSource is not IEnumerable items) return;
            object Key(object item, string name) => name == null ? null : item.GetType().GetProperty(name)?.GetValue(item);
            foreach (var item in items) Nodes.Add(new Node(Context) { Content = item });
            foreach (var node in Nodes)
            {
                var parentId = Key(node.Content, settings.ParentId);
                var parent = Nodes.FirstOrDefault(n => n != node && parentId != null && Equals(Convert.ToString(Key(n.Content, settings.Id)), Convert.ToString(parentId)));
                if (parent == null) continue;
                var connector = new Connector(parent, node);
                Connectors.Add(connector);
                parent.OutConnectors.Add(connector);
                node.InConnectors.Add(connector);
            }
            foreach (var node in Nodes)
            {
                BeginNodeRender?.Invoke(this, new BeginNodeRenderEventArgs(node));
                node.Show();
                node.Click += (s, e) => NodeClicked?.Invoke(this, new NodeClickedEventArgs(node));
                AddView(node);
            }
            EndNodeLayout?.Invoke(this, EventArgs.Empty);
        }

        public void PerformTap(int index) => Nodes[index].PerformClick();
    }

    public partial class DataSourceSettings : Java.Lang.Object
    {
        public object DataSource { get; set; }
        public string Id { get; set; }
        public string ParentId { get; set; }
    }

    public partial class LayoutManager : Java.Lang.Object
    {
        public DirectedTreeLayout Layout { get; set; }
    }

    public partial class DirectedTreeLayout : Java.Lang.Object
    {
        public double HorizontalSpacing { get; set; }
        public double VerticalSpacing { get; set; }
        public TreeOrientation TreeOrientation { get; set; }
        public LayoutType Type { get; set; }
    }

    /// <summary>A node: its data item and annotations, shown as their text.</summary>
    public partial class Node : TextView
    {
        public Node(Context context) : base(context) { }
        public object Content { get; set; }
        public string Name { get; set; }
        public Style Style { get; set; }
        public ShapeType ShapeType { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public ObservableCollection<Annotation> Annotations { get; } = new ObservableCollection<Annotation>();
        public List<Connector> InConnectors { get; } = new List<Connector>();
        public List<Connector> OutConnectors { get; } = new List<Connector>();
        internal void Show() => Text = string.Join(" · ", Annotations.Select(a => a.Content));
    }

    public partial class Connector : Java.Lang.Object
    {
        public Connector(Node source, Node target) { SourceNode = source; TargetNode = target; }
        public Node SourceNode { get; }
        public Node TargetNode { get; }
        public SegmentType SegmentType { get; set; }
    }

    public partial class Annotation : Java.Lang.Object
    {
        public string Content { get; set; }
        public float FontSize { get; set; }
        public SolidBrush TextBrush { get; set; }
        public AnnotationPositions AnnotationPositions { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
    }

    public partial class Style : Java.Lang.Object
    {
        public SolidBrush Brush { get; set; }
        public SolidBrush StrokeBrush { get; set; }
    }

    public partial class SolidBrush : Java.Lang.Object
    {
        public SolidBrush(Color color) { Color = color; }
        public Color Color { get; }
    }

    public partial class BeginNodeRenderEventArgs : EventArgs
    {
        public BeginNodeRenderEventArgs(Node item) { Item = item; }
        public Node Item { get; }
    }

    public partial class NodeClickedEventArgs : EventArgs
    {
        public NodeClickedEventArgs(Node item) { Item = item; }
        public Node Item { get; }
    }
}
