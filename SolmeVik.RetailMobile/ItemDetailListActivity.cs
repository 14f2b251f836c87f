/*
 * Lists the items for one filter chosen on the filter screen, or all items when no filter is
 * passed, and narrows them on the device by stock status and search text. OnLoadActivity builds
 * the caption from the FilterType and FilterName extras and calls LoadData. LoadData fetches the
 * list for FilterType and FilterPkId and then runs Search. Search stores its result in
 * listFiltered, which backs the adapter, the count and quantity totals, and the mapping from a
 * tapped row to the item opened in ItemDetailActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Барааны жагсаалт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ItemDetailListActivity : BaseAppCompatActivity
    {
        private SmartBarcodeEdit etSearch;
        private RadioButton rbAll;
        private RadioButton rbHasEndQty;
        private RadioButton rbHasNotEndQty;
        private SmartListView lvItem;
        private SmartTextView txtItemFilter;
        private SmartTextView txtCount;
        private SmartTextView txtTotalEndQty;
        /// <summary>
        /// list holds the server result and filtering never changes it. listFiltered is what the
        /// list view shows, and it can be the same instance as list when no filter applies.
        /// </summary>
        private List<ItemModel> list;
        private List<ItemModel> listFiltered;

        /// <summary>
        /// Reports the stock radio: EntityStatus.YES for the has-stock button, EntityStatus.NO for
        /// the no-stock button, and "A" otherwise, including when the all button is checked.
        /// </summary>
        public string hasEndQty
        {
            get
            {
                if (rbHasEndQty.Checked) { return EntityStatus.YES; }
                else if (rbHasNotEndQty.Checked) { return EntityStatus.NO; }

                return "A";
            }
        }

        public ItemDetailListActivity()
        {
            LayoutName = "item_detail_list";
            ActivityId = "ItemDetailList";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                txtItemFilter = FindViewById<SmartTextView>(Resource.Id.txtItemFilter);
                etSearch = FindViewById<SmartBarcodeEdit>(Resource.Id.etSearch);
                RadioGroup rgEndQty = FindViewById<RadioGroup>(Resource.Id.rgAll);
                rbAll = FindViewById<RadioButton>(Resource.Id.rbAll);
                rbHasEndQty = FindViewById<RadioButton>(Resource.Id.rbHasEndQty);
                rbHasNotEndQty = FindViewById<RadioButton>(Resource.Id.rbHasNotEndQty);
                lvItem = FindViewById<SmartListView>(Resource.Id.lvItem);
                txtCount = FindViewById<SmartTextView>(Resource.Id.txtCount);
                txtTotalEndQty = FindViewById<SmartTextView>(Resource.Id.txtTotalEndQty);

                Window.SetSoftInputMode(SoftInput.StateHidden);

                // Typing in the search box and switching the stock radio both re-filter the loaded
                // list without a new request.
                etSearch.EditValueChanged += (s, e) =>
                {
                    Search();
                };

                rgEndQty.CheckedChange += (s, e) =>
                {
                    Search();
                };

                lvItem.ItemClick += (s, e) =>
                {
                    try
                    {
                        // The tap position indexes listFiltered, the same list given to the
                        // adapter, so it matches the visible rows after filtering.
                        var model = listFiltered[e.Position];

                        if (model != null)
                        {
                            Dictionary<string, object> param = new Dictionary<string, object>();

                            // The key goes under ItemPkId, the extra that ItemDetailActivity reads
                            // to load by primary key rather than by barcode.
                            param.Add("ItemPkId", model.PkId);

                            Droid.Core.ActivityUtils.StartActivity(typeof(ItemDetailActivity), this, param);
                        }
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            string filterType = Intent.GetObject<string>("FilterType");
            string filterName = Intent.GetObject<string>("FilterName");
            string filter = "Бүх бараа";
            // Vendor and Customer share one caption. Any other type, including none when the
            // screen is opened through the see-all button, keeps the all-items caption.
            switch (filterType)
            {
                case "ItemGroup":
                    filter = "Барааны бүлэг";
                    break;
                case "ItemCategory":
                    filter = "Барааны ангилал";
                    break;
                case "Brand":
                    filter = "Барааны бренд";
                    break;
                case "Vendor":
                case "Customer":
                    filter = "Бэлтгэн нийлүүлэгч";
                    break;
                case "Warehouse":
                    filter = "Байршил";
                    break;
            }

            // A missing FilterName interpolates as empty, which leaves only the caption and the
            // colon.
            txtItemFilter.Text = $"{filter}: {filterName}";

            LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (RetailMobileBusinessLogic businessLogic = new RetailMobileBusinessLogic())
                {
                    string filterType = Intent.GetObject<string>("FilterType");
                    long filterPkId = Intent.GetObject<long>("FilterPkId");

                    // The server filters by type and key; after this, Search works only on the
                    // local copy.
                    list = await businessLogic.GetItemList(filterType, filterPkId);

                    Search();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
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

                List<ItemModel> filtered = new List<ItemModel>();

                // Compares hasEndQty with the literals "Y" and "N". EndQty above zero counts as in
                // stock and zero or below as not; every other value keeps the whole list.
                switch (hasEndQty)
                {
                    case "Y":
                        filtered = list.Where(a => a.EndQty > 0).ToList();
                        break;
                    case "N":
                        filtered = list.Where(a => a.EndQty <= 0).ToList();
                        break;
                    default:
                        filtered = list;
                        break;
                }

                // Case-insensitive substring test on Id, Name and Barcode that skips null or empty
                // fields; for example, "ab1" matches an Id of "XAB12".
                if (!string.IsNullOrEmpty(etSearch.EditValue))
                {
                    string searchValue = etSearch.EditValue.ToLower();

                    listFiltered = filtered
                        .Where(
                            a => (!string.IsNullOrEmpty(a.Id) && a.Id.ToLower().Contains(searchValue)) ||
                            (!string.IsNullOrEmpty(a.Name) && a.Name.ToLower().Contains(searchValue)) ||
                            (!string.IsNullOrEmpty(a.Barcode) && a.Barcode.ToLower().Contains(searchValue))
                        ).ToList();
                }
                else
                {
                    listFiltered = filtered;
                }

                // A new adapter is created on every search and replaces the old one.
                ItemListAdapter adapter = new ItemListAdapter(this, listFiltered, null);

                lvItem.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                adapter.NotifyDataSetInvalidated();

                // Count and total follow the filtered rows, not the full list; for example, two
                // rows with EndQty 4 and 6 give a count of 2 and a total of 10 as formatted by
                // AmountToText.
                txtCount.Text = $"Нийт: {listFiltered.Count}";
                txtTotalEndQty.Text = $"Үлд: {Tools.AmountToText(listFiltered.Sum(a => a.EndQty))}";
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
