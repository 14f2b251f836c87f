/*
 * Shows a searchable grid of official news headers fetched from the business layer, newest first.
 * InitControls binds the views, wires search, item click and pull-to-refresh, then starts the
 * first LoadData; each refresh rebuilds the adapter from a fresh fetch. The adapter, not the
 * officialNews field, drives both filtering and the mapping from a tapped position to a document,
 * so those handlers depend on a load having finished. Tapping an item opens
 * OfficialNewsLineActivity with that item's DocumentPkId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Android.App.Activity(Label = "Мэдээ, мэдээлэл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OfficialNewsListActivity : BaseAppCompatActivity
    {
        private List<OfficialNewsHeader> officialNews;
        private OfficialNewsListAdapter newsListAdapter;
        private SmartGridView sgvNews;
        private SearchView svNews;
        private SmartImageView imgNull;
        private SwipeRefreshLayout swipeRefreshLayout1;

        public OfficialNewsListActivity()
        {
            LayoutName = "officialnews_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            sgvNews = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvNews");
            svNews = ResourcesUtils.FindViewById<SearchView>(this, "svNews");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            swipeRefreshLayout1 = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout1");

            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            svNews.SetQueryHint("Мэдээ хайх");
            svNews.QueryTextChange += SvAsset_QueryTextChange;
            sgvNews.ItemClick += SgvAsset_ItemClick;
            // LoadData is async void and returns at its first await, so Refreshing is cleared
            // right away rather than when the fetch completes.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };

            LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                // Reset before fetching, so if the call throws, the field stays empty while the
                // previous adapter remains on screen.
                officialNews = new List<OfficialNewsHeader>();
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    officialNews = await businessLogic.GetOfficialNewsHeader();
                }

                // An empty result hides the grid and shows the placeholder image, but the adapter
                // below is still replaced with an empty list.
                if (officialNews.Count > 0)
                {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvNews.Visibility = ViewStates.Visible;
                }
                else
                {
                    sgvNews.Visibility = ViewStates.Gone;
                    imgNull.Visibility = ViewStates.Visible;
                }

                // The adapter gets a new sorted list, so its positions follow CreatedDate
                // descending: headers dated the 3rd, 1st and 2nd show as 3rd, 2nd, 1st.
                newsListAdapter = new OfficialNewsListAdapter(this, officialNews.OrderByDescending(a => a.CreatedDate).ToList());
                sgvNews.Adapter = newsListAdapter;
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void SvAsset_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            // The adapter is null until the first load assigns one, so text typed before then is
            // ignored.
            newsListAdapter?.Filter.InvokeFilter(e.NewText);
        }

        private void SgvAsset_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Indexes the adapter rather than officialNews, so the position matches the sorted
                // order shown in the grid.
                var item = newsListAdapter[e.Position];
                ActivityUtils.StartActivity<OfficialNewsLineActivity>(this, new Dictionary<string, object>()
                {
                    {"DocumentPkId", item.DocumentPkId},
                });
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
