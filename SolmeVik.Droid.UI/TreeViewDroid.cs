/*
 * Draws rows for a Syncfusion Android tree view. The adapter builds a NodeView for each item and
 * writes the Id of the ItemGroup held as that node's content into the row's label. NodeView holds
 * an icon and then a label, measures both to a fixed 45dp row height and lays both out from its
 * top-left corner. The label and icon subclasses take the values passed to their measure call as
 * their own measured size. ItemGroup is the node data, and it can hold nested subgroups.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common;
using Syncfusion.TreeView.Engine;
using Syncfusion.Android.TreeView;
using Labels;
using Icons;


namespace SolmeVik.Droid.UI
{
    public class CustomTreeAdapter : TreeViewAdapter
    {
        public CustomTreeAdapter()
        {
        }

        protected override View CreateContentView(TreeViewItemInfoBase itemInfo)
        {
            // Gives every item a fresh row view; UpdateContentView then fills in its text.
            return new NodeView(TreeView.Context);
        }

        protected override void UpdateContentView(View view, TreeViewItemInfoBase itemInfo)
        {
            var node = itemInfo.Node;
            var nodeView = view as NodeView;
            if (nodeView == null)
                return;

            // Child 1 is the NodeLabel, because NodeView adds the icon first (index 0) and the
            // label second.
            var textView = nodeView.GetChildAt(1) as TextView;

            if (textView != null)
            {
                // The node content is read as an ItemGroup, and its string Id becomes the row
                // text.
                textView.Text = ((node.Content as ItemGroup).Id).ToString();
            }
        }
    }



    public class NodeView : LinearLayout
    {
        NodeLabel TextView;

        NodeIcon ImageView;

        public NodeView(Android.Content.Context context) :
            base(context)
        {
            Orientation = Orientation.Horizontal;

            TextView = new NodeLabel(context);
            TextView.Gravity = GravityFlags.CenterVertical;


            ImageView = new NodeIcon(context);

            this.AddView(ImageView);
            this.AddView(TextView);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int height, width;


            // Sizes are given in dp and turned into pixels, so with a density of 2 the row height
            // is 45 × 2 = 90 px.
            float density = Resources.DisplayMetrics.Density;

            height = (int)(45 * density);

            ImageView.SetMinimumWidth(0);
            ImageView.SetMinimumHeight(height);
            // These are raw pixel values, not MeasureSpec values. NodeIcon and NodeLabel pass them
            // straight to SetMeasuredDimension, so they become the children's measured sizes.
            ImageView.Measure(0, height);

            width = Math.Abs(widthMeasureSpec);

            TextView.SetMinimumWidth(width);
            TextView.SetMinimumHeight(height);
            TextView.Measure(width, height);

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            float density = Resources.DisplayMetrics.Density;

            // With a density of 2, the icon box is 80 × 90 px.
            int width = (int)(40 * density);
            int height = (int)(45 * density);

            ImageView.Layout(0, 0, width, height);
            // The label also starts at x = 0 and spans the row's full width, so it shares the left
            // edge with the icon.
            TextView.Layout(0, 0, Width, height);
        }
    }
}


namespace Labels
{
    class NodeLabel : TextView
    {
        public NodeLabel(Context context) : base(context)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Replaces the size the TextView just measured with the values that were passed in.
            base.SetMeasuredDimension(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
        }
    }
}



namespace Icons
{
    class NodeIcon : ImageView
    {
        public NodeIcon(Context context) : base(context)
        {
            //ScaleType the image
            SetScaleType(ImageView.ScaleType.CenterInside);

            // Sets 5dp of padding on every side, for example 10 px at a density of 2, inside the
            // 40dp box that NodeView gives the icon.
            int value = (int)(5 * Resources.DisplayMetrics.Density);
            SetPadding(value, value, value, value);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            this.SetMeasuredDimension(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
        }
    }
}




namespace SolmeVik.Droid.UI
{
    public class ItemGroup : BaseAuditableEntity, IListEntity, IGroupEntity, IInfoEntity
    {
        public long? ParentPkId { get; set; }
        public string SortedOrder { get; set; }
        /// <summary>
        /// The new keyword hides the base class's Id and Name, so only code that holds an ItemGroup
        /// reference uses these properties.
        /// </summary>
        public new string Id { get; set; }
        /// <summary>
        /// Nested child groups; the adapter itself reads only Id.
        /// </summary>
        public List<ItemGroup> SubGroup;
        public Boolean IsClicked { get; set; }
        public new string Name { get; set; }
    }
}
