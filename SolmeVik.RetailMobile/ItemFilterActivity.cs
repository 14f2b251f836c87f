/*
 * Lets the user choose how to browse items: by warehouse, item group, category, brand or vendor,
 * or all at once. The checked radio button decides which filter values LoadData fetches, and
 * changing it reloads that list; the search box only narrows the loaded list on the device.
 * Tapping a value opens ItemDetailListActivity with the filter type, key and display name. The
 * see-all button opens that screen with no parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Барааны шүүлт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ItemFilterActivity : BaseAppCompatActivity
    {
        private SmartBarcodeEdit etSearch;
        private RadioButton rbItemGroup;
        private RadioButton rbItemCategory;
        private RadioButton rbBrand;
        private RadioButton rbVendor;
        private RadioButton rbWarehouse;
        private SmartListView lvItemFilter;
        private List<ItemFilterModel> list;
        private List<ItemFilterModel> listFiltered;

        /// <summary>
        /// Maps the checked radio to the filter type that is both requested and passed on. Buttons
        /// are tested in a fixed order, the vendor button yields "Customer", and with none checked
        /// it returns an empty string.
        /// </summary>
        private string objectName
        {
            get
            {
                if (rbWarehouse.Checked) { return "Warehouse"; }
                else if (rbItemGroup.Checked) { return "ItemGroup"; }
                else if (rbItemCategory.Checked) { return "ItemCategory"; }
                else if (rbBrand.Checked) { return "Brand"; }
                else if (rbVendor.Checked) { return "Customer"; }

                return "";
            }
        }

        public ItemFilterActivity()
        {
            LayoutName = "item_filter";
            ActivityId = "ItemFilter";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                etSearch = FindViewById<SmartBarcodeEdit>(Resource.Id.etSearch);
                lvItemFilter = FindViewById<SmartListView>(Resource.Id.lvItemFilter);
                RadioGroup rgFilterType = FindViewById<RadioGroup>(Resource.Id.rgAll);
                rbItemGroup = FindViewById<RadioButton>(Resource.Id.rbItemGroup);
                rbItemCategory = FindViewById<RadioButton>(Resource.Id.rbItemCategory);
                rbBrand = FindViewById<RadioButton>(Resource.Id.rbBrand);
                rbVendor = FindViewById<RadioButton>(Resource.Id.rbVendor);
                rbWarehouse = FindViewById<RadioButton>(Resource.Id.rbWarehouse);
                SmartButton btnSeeAll = FindViewById<SmartButton>(Resource.Id.btnSeeAll);

                Window.SetSoftInputMode(SoftInput.StateHidden);

                etSearch.EditValueChanged += (s, e) =>
                {
                    Search();
                };

                // A type change needs a new request, because GetItemFilter loads values per type;
                // text search alone reuses the loaded list.
                rgFilterType.CheckedChange += (s, e) =>
                {
                    LoadData();
                };

                lvItemFilter.ItemClick += (s, e) =>
                {
                    try
                    {
                        // The position indexes listFiltered, the list bound to the adapter, so a
                        // tap after searching picks the visible row.
                        var model = listFiltered[e.Position];

                        if (model != null)
                        {
                            Dictionary<string, object> param = new Dictionary<string, object>();

                            // ItemDetailListActivity reads exactly these keys: FilterType and
                            // FilterPkId for its request, and FilterName for its caption, here
                            // formatted as "Id - Name".
                            param.Add("FilterType", objectName);
                            param.Add("FilterPkId", model.PkId);
                            param.Add("FilterName", $"{model.Id} - {model.Name}");

                            Droid.Core.ActivityUtils.StartActivity(typeof(ItemDetailListActivity), this, param);
                        }
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnSeeAll.Click += (s, e) =>
                {
                    try
                    {
                        // Null parameters mean no filter extras, so the list screen shows its
                        // all-items caption and requests the list without a filter type.
                        Droid.Core.ActivityUtils.StartActivity(typeof(ItemDetailListActivity), this, null);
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

            LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (RetailMobileBusinessLogic businessLogic = new RetailMobileBusinessLogic())
                {
                    // objectName is read when the request is made, so it reflects the radio that
                    // triggered the reload.
                    list = await businessLogic.GetItemFilter(objectName);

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

                if (!string.IsNullOrEmpty(etSearch.EditValue))
                {
                    string searchValue = etSearch.EditValue.ToLower();

                    // Case-insensitive substring match on Id or Name that skips null or empty
                    // fields; with an empty search box the whole loaded list is bound.
                    listFiltered = list
                        .Where(
                            a => (!string.IsNullOrEmpty(a.Id) && a.Id.ToLower().Contains(searchValue)) ||
                            (!string.IsNullOrEmpty(a.Name) && a.Name.ToLower().Contains(searchValue))
                        )
                        .ToList();
                }
                else
                {
                    listFiltered = list;
                }

                // The adapter is rebuilt on every search rather than updated in place.
                ItemFilterAdapter adapter = new ItemFilterAdapter(this, listFiltered, null);

                lvItemFilter.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                adapter.NotifyDataSetInvalidated();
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
