/*
 * Shows the item price channels and opens the item price screen for one of them. OnLoadActivity
 * calls LoadData, which fetches every channel from RetailMobileBusinessLogic into list and then
 * calls Search. Search builds listFiltered from the search text and binds a fresh
 * ItemFilterAdapter. Editing the search box reruns Search, and the refresh menu item reruns
 * LoadData. A tapped row sends its PkId and an "Id - Name" label to ItemPriceListActivity, while
 * the add button opens that screen with no arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Барааны үнийн жагсаалт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ItemPriceChannelListActivity : BaseAppCompatActivity
    {
        #region --- EntityControls ---

        private SmartBarcodeEdit etSearch;
        private SmartListView lvItemPriceChannel;

        #endregion

        #region  --- Variables ----

        /// <summary>
        /// Full result of the last load; Search reads it and never changes it.
        /// </summary>
        private List<ItemFilterModel> list;
        /// <summary>
        /// What the list view currently shows; ItemClick positions index into this list, so it must
        /// be the same list given to the adapter.
        /// </summary>
        private List<ItemFilterModel> listFiltered;

        #endregion

        #region --- Activity Events ---

        public ItemPriceChannelListActivity()
        {
            LayoutName = "itempricechannel_list";
            ActivityId = "ItemPriceChannelListIM";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                etSearch = FindViewById<SmartBarcodeEdit>(Resource.Id.etSearch);
                lvItemPriceChannel = FindViewById<SmartListView>(Resource.Id.lvItemPriceChannel);
                var add = FindViewById<SmartButton>(Resource.Id.btnAdd);
                // AdjustResize shrinks the window when the keyboard opens, so the list stays
                // usable above it.
                Window.SetSoftInputMode(SoftInput.AdjustResize);

                // Each change of the search text refilters the list already loaded; nothing is
                // fetched again.
                etSearch.EditValueChanged += (a, e) =>
                {
                    Search();
                };

                lvItemPriceChannel.ItemClick += (s, e) =>
                {
                    try
                    {
                        // e.Position matches listFiltered because Search built the adapter from
                        // that same list.
                        var item = listFiltered[e.Position];
                        if (item != null)
                        {
                            var args = new Dictionary<string, object>();
                            // ItemPriceListActivity reads PriceChannelPkId to choose which
                            // channel's prices to fetch.
                            args.Add("PriceChannelPkId", item.PkId);
                            args.Add("PriceChannelName", $"{item.Id} - {item.Name}");
                            ActivityUtils.StartActivity(typeof(ItemPriceListActivity), this, args);
                        }
                    }
                    catch (Exception exc)
                    {
                        UserInterfaceUtils.ShowError(this, exc, "Алдаа");
                    }
                };

                add.Click += (a, e) =>
                {
                    try
                    {
                        // Passes null arguments, so no PriceChannelPkId reaches the price list
                        // screen.
                        ActivityUtils.StartActivity(typeof(ItemPriceListActivity), this, null);
                    }
                    catch (Exception exc)
                    {
                        UserInterfaceUtils.ShowError(this, exc, "Алдаа");
                    }
                };
            }
            catch (Exception exc)
            {
                UserInterfaceUtils.ShowError(this, exc, "Алдаа");
            }
        }

        protected override void InitToolBar(IMenu menu)
        {
            base.InitToolBar(menu);

            // Item id 1 is the one handled in OnOptionsItemSelected.
            menu.Add(0, 1, 0, "Сэргээх");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            item.SetChecked(true);
            switch (id)
            {
                // Id 1 refetches all channels; the base handler still runs for every item.
                case 1: LoadData(); break;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            LoadData();
        }

        /// <summary>
        /// async void, so callers do not wait; the loading indicator is closed in finally once the
        /// fetch and Search finish or fail.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // The business logic object is disposed only after the awaited fetch and Search
                // have completed.
                using (var businessLogic = new BusinessLogic.RetailMobileBusinessLogic())
                {
                    list = await businessLogic.GetItemPriceChannelList();

                    Search();
                }
            }
            catch (Exception exc)
            {
                UserInterfaceUtils.ShowError(this, exc, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void Search()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                var searchValue = "";
                // An empty search shows the whole list; listFiltered then refers to the same list
                // object as list.
                if (!string.IsNullOrEmpty(etSearch.EditValue))
                {
                    searchValue = etSearch.EditValue.ToLower();
                    // Case-insensitive substring match on Id or Name, where null or empty fields
                    // never match. For example, typing "Ab" becomes "ab" and matches a channel
                    // named "Cab".
                    listFiltered = list.Where(a => (!string.IsNullOrEmpty(a.Id) && a.Id.ToLower().Contains(searchValue)) || (!string.IsNullOrEmpty(a.Name) && a.Name.ToLower().Contains(searchValue))).ToList();
                }
                else listFiltered = list;

                // A new adapter is created on every search, not an update of the existing one.
                var adapter = new ItemFilterAdapter(this, listFiltered, null);

                lvItemPriceChannel.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                adapter.NotifyDataSetInvalidated();
            }
            catch (Exception exc)
            {
                UserInterfaceUtils.ShowError(this, exc, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        #endregion
    }
}
