/*
 * Sets up an SfTabView with 40-pixel headers and a 2-pixel brand-coloured selection bar at the
 * top. Tabs come either one at a time through AddTabView or in a batch: fill TabItems, then call
 * UpdateView. Each added tab gets black titles and the brand colour for selection.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using SolmeVik.FENVOTRO.Droid.Utils;
using Syncfusion.Android.TabView;

namespace SolmeVik.Droid.Controls.Inherited
{
	public class SmartTabView : SfTabView
    {
        /// <summary>
        /// Read only by UpdateView; filling this list shows nothing until that method runs.
        /// </summary>
        public List<TabItemModel> TabItems { set; get; } = new List<TabItemModel>();
        public SmartTabView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitSmartTab();
        }

        private void InitSmartTab()
        {
            TabHeight = 40;
            SelectionIndicatorSettings indicatorSettings = new SelectionIndicatorSettings();
            indicatorSettings.Color = ControlUtils.BrandColor;
            indicatorSettings.StrokeThickness = 2;
            indicatorSettings.Position = SelectionIndicatorPosition.Top;
            this.SelectionIndicatorSettings = indicatorSettings;
        }

        /// <summary>
        /// Only the colours are set here; title and content must already be on the item.
        /// </summary>
        public void AddTabView(SmartTabItem smartTabItem)
        {
            smartTabItem.TitleFontColor = Android.Graphics.Color.Black;
            smartTabItem.SelectionColor = ControlUtils.BrandColor;
            this.Items.Add(smartTabItem);
            // Makes every header visible, so headers share the bar instead of scrolling.
            this.VisibleHeaderCount = this.Items.Count;
        }
        public void AddTabView(string title, View content)
        {
            this.Items.Add(new SmartTabItem()
            {
                Title = title,
                TitleFontColor = Android.Graphics.Color.Black,
                SelectionColor = ControlUtils.BrandColor,
                Content = content
            }); this.VisibleHeaderCount = this.Items.Count;
        }

        /// <summary>
        /// Each call appends TabItems again without clearing Items. VisibleHeaderCount becomes the
        /// TabItems count even when earlier tabs exist. When TabItems is null or empty, nothing
        /// changes.
        /// </summary>
        public void UpdateView()
        {
            if (TabItems != null && TabItems.Count > 0)
            {
                foreach (var tabItem in TabItems)
                {
                    this.Items.Add(new SmartTabItem()
                    {
                        Title = tabItem.Title,
                        TitleFontColor = Android.Graphics.Color.Black,
                        SelectionColor = ControlUtils.BrandColor,
                        Content = tabItem.Content
                    });
                }
                this.VisibleHeaderCount = TabItems.Count;
            }
        }
    }
}
