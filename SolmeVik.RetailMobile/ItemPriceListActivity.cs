/*
 * Lists the item prices of one price channel, with a search filter, a row count and a total
 * remaining quantity. LoadData reads PriceChannelPkId from the starting intent, fetches that
 * channel's ItemModel list and passes it to Search. Search filters by code, name or barcode, binds
 * an ItemPriceAdapter and updates the two summary texts. Tapping a row opens ItemDetailActivity
 * with that item's PkId.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using System;
using Android.Runtime;
using SolmeVik.RetailMobile.Entity;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Барааны үнэ", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ItemPriceListActivity : BaseAppCompatActivity
    {
        #region --- EntityControls ---
        private SmartBarcodeEdit etSearch;
        private SmartListView lvItemPrice;
        private SmartTextView txtCount, txtTotalEndQty;
        #endregion

        #region  --- Variables ----
        /// <summary>
        /// Items of the last load; Search filters it without changing it.
        /// </summary>
        private List<ItemModel> list;
        /// <summary>
        /// Rows currently shown; ItemClick positions and the summary texts both come from this
        /// list.
        /// </summary>
        private List<ItemModel> listFiltered;

        #endregion

        #region --- Activity Events ---
        public ItemPriceListActivity()
        {
            LayoutName = "itemprice_list";
            ActivityId = "ItemPriceList";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                etSearch = FindViewById<SmartBarcodeEdit>(Resource.Id.etSearch);

                lvItemPrice = FindViewById<SmartListView>(Resource.Id.lvItemPrice);

                txtCount = FindViewById<SmartTextView>(Resource.Id.txtCount);
                txtTotalEndQty = FindViewById<SmartTextView>(Resource.Id.txtTotalEndQty);
                // The window resizes when the keyboard opens, keeping the list and totals
                // reachable.
                Window.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);

                // Refilters on every search text change without fetching again.
                etSearch.EditValueChanged += (a, e) =>
                {
                    Search();
                };

                lvItemPrice.ItemClick += (s, e) =>
                {
                    try
                    {
                        // e.Position indexes listFiltered, the same list the current adapter was
                        // built from.
                        var item = listFiltered[e.Position];
                        if (item != null)
                        {
                            var args = new Dictionary<string, object>();
                            args.Add("ItemPkId", item.PkId);
                            ActivityUtils.StartActivity(typeof(ItemDetailActivity), this, args);
                        }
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
        #endregion

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new BusinessLogic.RetailMobileBusinessLogic())
                {
                    // Set by ItemPriceChannelListActivity when a channel row is tapped.
                    var priceChannelPkId = Intent.GetObject<long>("PriceChannelPkId");
                    // The fetched list replaces any earlier one before Search rebuilds the view.
                    list = await businessLogic.GetItemPriceList(priceChannelPkId);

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
                if (!string.IsNullOrEmpty(etSearch.EditValue))
                {
                    searchValue = etSearch.EditValue.ToLower();
                    // Matches Id, Name or Barcode, ignoring case. For example, typing "4901" finds
                    // an item whose barcode contains those digits even when its code and name do
                    // not.
                    listFiltered = list.Where(a => (!string.IsNullOrEmpty(a.Id) && a.Id.ToLower().Contains(searchValue)) || (!string.IsNullOrEmpty(a.Name) && a.Name.ToLower().Contains(searchValue)) || (!string.IsNullOrEmpty(a.Barcode) && a.Barcode.ToLower().Contains(searchValue))).ToList();
                }
                else listFiltered = list;

                // A new adapter is built over listFiltered on every search.
                var adapter = new ItemPriceAdapter(this, listFiltered, null);

                lvItemPrice.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                adapter.NotifyDataSetInvalidated();

                // Count and total follow the filtered list, so they change with the search. Rows
                // with EndQty 3 and 2.5 give a total of 5.5, shown with 2 decimal places.
                txtCount.Text = $"Нийт: {listFiltered.Count}";
                txtTotalEndQty.Text = $"Үлд: {Conversion.ToCurrencyString(listFiltered.Sum(a => a.EndQty), 2)}";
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

    }
}
