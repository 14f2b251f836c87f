/*
 * Shows one item's details (header fields, per-warehouse balances and prices), loaded either by a
 * primary key passed from the launching screen or by a barcode entered in the search box.
 * InitControls wires the views and the two tabs and makes each barcode change call LoadData.
 * OnLoadActivity calls LoadData only when a positive ItemPkId extra is present. LoadData uses that
 * extra on its first run only, so later loads go by the barcode text. Each result arrives as one
 * dictionary of lists, which fills the text fields and both list adapters.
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
    [Activity(Label = "Бараа", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ItemDetailActivity : BaseAppCompatActivity
    {
        private SmartBarcodeEdit sbeSearch;
        private SmartTabView sfTabView;
        private SmartListView lvWarehouseBalance;
        private SmartListView lvItemPrice;
        private SmartTextView txtItemId;
        private SmartTextView txtItemName;
        private SmartTextView txtBarCode;
        private SmartTextView txtItemGroup;
        private SmartTextView txtItemCategory;
        private SmartTextView txtBrand;
        private SmartTextView txtVendorName;
        private SmartTextView txtBasePrice;
        private SmartTextView txtSalePrice;
        private SmartTextView txtUnitCost;
        private SmartTextView txtTotalEndQty;
        /// <summary>
        /// Starts as an empty ItemModel and is reset to a new one when nothing is found, so the
        /// field binding in LoadData always has an object to read.
        /// </summary>
        private ItemModel selectedItem = new ItemModel();
        private List<ItemBalanceModel> listWarehouseBalance;
        private List<ItemPriceModel> listItemPrice;

        public ItemDetailActivity()
        {
            LayoutName = "item_detail";
            ActivityId = "ItemDetail";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                sbeSearch = FindViewById<SmartBarcodeEdit>(Resource.Id.sbeSearch);
                lvWarehouseBalance = FindViewById<SmartListView>(Resource.Id.lvWarehouseBalance);
                lvItemPrice = FindViewById<SmartListView>(Resource.Id.lvItemPrice);

                txtItemId = FindViewById<SmartTextView>(Resource.Id.txtItemId);
                txtItemName = FindViewById<SmartTextView>(Resource.Id.txtItemName);
                txtBarCode = FindViewById<SmartTextView>(Resource.Id.txtBarCode);
                txtItemGroup = FindViewById<SmartTextView>(Resource.Id.txtItemGroup);
                txtItemCategory = FindViewById<SmartTextView>(Resource.Id.txtItemCategory);
                txtVendorName = FindViewById<SmartTextView>(Resource.Id.txtVendorName);
                txtBrand = FindViewById<SmartTextView>(Resource.Id.txtBrand);
                txtBasePrice = FindViewById<SmartTextView>(Resource.Id.txtBasePrice);
                txtSalePrice = FindViewById<SmartTextView>(Resource.Id.txtSalePrice);
                txtUnitCost = FindViewById<SmartTextView>(Resource.Id.txtUnitCost);
                txtTotalEndQty = FindViewById<SmartTextView>(Resource.Id.txtTotalEndQty);

                var llWarehouseBalance = FindViewById<LinearLayout>(Resource.Id.llWarehouseBalance);
                var llItemPrice = FindViewById<LinearLayout>(Resource.Id.llItemPrice);
                sfTabView = FindViewById<SmartTabView>(Resource.Id.sfTabView);

                // Both containers are made visible before they are handed to the tab view as the
                // content of the balance tab and the price tab.
                llWarehouseBalance.Visibility = llItemPrice.Visibility = ViewStates.Visible;
                sfTabView.AddTabView(new SmartTabItem() { Title = "Үлдэгдэл", Content = llWarehouseBalance });
                sfTabView.AddTabView(new SmartTabItem() { Title = "Үнэ", Content = llItemPrice });

                Window.SetSoftInputMode(SoftInput.StateHidden);

                // Every change of the barcode value triggers a full reload through LoadData.
                sbeSearch.EditValueChanged += (s, e) =>
                {
                    LoadData();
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

            // Without a positive id nothing is loaded at start, and the screen waits for a
            // barcode.
            long pkId = Intent.GetObject<long>("ItemPkId");

            if (pkId > 0)
            {
                LoadData();
            }
        }

        /// <summary>
        /// Runs as async void, so its own try/catch is the only place errors are reported. The
        /// finally closes the loading indicator on every path, including the early return for an
        /// empty barcode, where the indicator was never opened.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                using (RetailMobileBusinessLogic businessLogic = new RetailMobileBusinessLogic())
                {
                    long itemPkId = Intent.GetObject<long>("ItemPkId");
                    // The id is read and then removed from the intent, so the primary key from the
                    // launching screen serves one load only; later reloads depend on the barcode
                    // text.
                    Intent.RemoveExtra("ItemPkId");

                    // A load needs either a non-zero id or a barcode; with neither, it warns and
                    // returns before any request is made.
                    if (itemPkId == 0 && string.IsNullOrEmpty(sbeSearch.EditValue))
                    {
                        UserInterfaceUtils.ShowWarning(this, "Баар код хоосон байна!", "Анхааруулга");
                        return;
                    }

                    UserInterfaceUtils.ShowLoading(this);

                    // Both the id and the current barcode text are sent. The result is indexed by
                    // model name, and each value is cast from List<object> to its typed list.
                    var data = await businessLogic.GetItemDetail(itemPkId, sbeSearch.EditValue);

                    if (data != null)
                    {
                        // Only the first matching item is shown. For an empty result the fields
                        // are filled from a blank ItemModel, a warning is shown and the barcode
                        // box is cleared.
                        List<ItemModel> listItem = (data["ItemModel"] as List<object>).Cast<ItemModel>().ToList();

                        if (listItem != null && listItem.Count > 0)
                        {
                            selectedItem = listItem[0];
                        }
                        else
                        {
                            selectedItem = new ItemModel();

                            UserInterfaceUtils.ShowWarning(this, "Бараа олдсонгүй!", "Анхааруулга");

                            sbeSearch.EditValue = string.Empty;
                        }

                        txtItemName.Text = selectedItem.Name;
                        txtItemId.Text = selectedItem.Id;
                        txtBarCode.Text = selectedItem.Barcode;
                        // Money fields go through Tools.AmountToText; identifiers and names are
                        // shown as they come.
                        txtBasePrice.Text = Tools.AmountToText(selectedItem.BasePrice);
                        txtSalePrice.Text = Tools.AmountToText(selectedItem.SalePrice);
                        txtUnitCost.Text = Tools.AmountToText(selectedItem.UnitCost);
                        txtItemGroup.Text = selectedItem.ItemGroupId;
                        txtItemCategory.Text = selectedItem.ItemCategoryName;
                        txtBrand.Text = selectedItem.BrandName;
                        txtVendorName.Text = selectedItem.VendorName;

                        // New adapters with no dismiss callback are built on every load and
                        // replace the previous ones on both lists.
                        listWarehouseBalance = (data["ItemBalanceModel"] as List<object>).Cast<ItemBalanceModel>().ToList();
                        ItemBalanceAdapter adapter = new ItemBalanceAdapter(this, listWarehouseBalance, null);
                        lvWarehouseBalance.Adapter = adapter;
                        adapter.NotifyDataSetChanged();
                        adapter.NotifyDataSetInvalidated();

                        listItemPrice = (data["ItemPriceModel"] as List<object>).Cast<ItemPriceModel>().ToList();
                        ItemDetailPriceAdapter detailPrice = new ItemDetailPriceAdapter(this, listItemPrice, null);
                        lvItemPrice.Adapter = detailPrice;
                        detailPrice.NotifyDataSetChanged();
                        detailPrice.NotifyDataSetInvalidated();

                        // The total is the sum of OnHand over all warehouse rows; for example,
                        // balances 3 and 5 give "8", and no rows give "0".
                        txtTotalEndQty.Text = listWarehouseBalance.Sum(a => a.OnHand).ToString() + string.Empty;
                    }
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
    }
}
