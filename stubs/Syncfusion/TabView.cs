// Stands in for Syncfusion.Android.TabView of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// the tab view keeps its items and selection; the items' contents are its child views, the selected one shown, the others
// gone. The host or a test picks a tab by setting SelectedIndex (PerformSelection, as a tap on its header).
using System.Collections.ObjectModel;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Syncfusion.Android.TabView
{
    public enum SelectionIndicatorPosition { Top, Bottom, Fill }

    public partial class SfTabView : ViewGroup
    {
        int selectedIndex;

        public SfTabView(Context context) : base(context) { Items.CollectionChanged += (s, e) => ShowSelected(); }
        public SfTabView(Context context, IAttributeSet attrs) : base(context, attrs) { Items.CollectionChanged += (s, e) => ShowSelected(); }

        public double TabHeight { get; set; }
        public int VisibleHeaderCount { get; set; }
        public bool EnableSwiping { get; set; } = true;
        public SelectionIndicatorSettings SelectionIndicatorSettings { get; set; } = new SelectionIndicatorSettings();
        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                ShowSelected();
            }
        }

        /// <summary>A tap on a tab's header.</summary>
        public void PerformSelection(int index) => SelectedIndex = index;

        void ShowSelected()
        {
            RemoveAllViews();
            // every item's content is a page of the tab view: only the selected one shows
            for (int i = 0; i < Items.Count; i++)
            {
                var content = Items[i].Content;
                if (content == null) continue;
                (content.Parent as ViewGroup)?.RemoveView(content);
                content.Visibility = i == selectedIndex ? ViewStates.Visible : ViewStates.Gone;
                AddView(content);
            }
        }
    }

    public partial class SfTabItem : Java.Lang.Object
    {
        public string Title { get; set; }
        public Color TitleFontColor { get; set; }
        public Color SelectionColor { get; set; }
        public View Content { get; set; }
    }

    public partial class SelectionIndicatorSettings : Java.Lang.Object
    {
        public Color Color { get; set; }
        public double StrokeThickness { get; set; }
        public SelectionIndicatorPosition Position { get; set; }
        public int AnimationDuration { get; set; }
    }
}
