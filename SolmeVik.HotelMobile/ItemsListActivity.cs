/*
 * Lets the user pick minibar items from the full item list and hand the picks to
 * MinibarDocumentActivity. Items are fetched through HotelMobileBusinessLogic, filtered in memory
 * by the search button, and toggled in and out of itemList by row taps. itemList outlives every
 * reload and is used to restore each item's IsClicked flag when the list is fetched again. The
 * choose button passes itemList on and closes the screen.
 */
using System;
using Android.App;
using Android.Content.PM;
using System.Collections.Generic;
using Android.Widget;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Views.Adapter;
using SolmeVik.Droid.Controls;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Common;
using System.Linq;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Минибар", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ItemsListActivity : BaseAppCompatActivity, IAdapterActionListener
    {
        ListView lvItems;
        SmartButton btnChoose;
        ItemsListRowAdapter adapter;
        private SmartImageButton imgBtn;
        SmartEditText txtSearch;

        /// <summary>
        /// Holds the last full fetch; the search filters this list, so it must be loaded before a
        /// search runs.
        /// </summary>
        List<Item> items { get; set; }
        List<Item> listFiltered { get; set; }
        private long ItemPkId { get; set; }
        /// <summary>
        /// Holds the current selection, kept by PkId across searches and reloads.
        /// </summary>
        List<Item> itemList = new List<Item>();

        public ItemsListActivity()
        {
            LayoutName = "items_list_activity";
            ActivityId = "ItemsListActivity";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                btnChoose = FindViewById<SmartButton>(Resource.Id.btnChoose);
                imgBtn = FindViewById<SmartImageButton>(Resource.Id.imgBtn1);
                txtSearch = FindViewById<SmartEditText>(Resource.Id.txtSearch);
                lvItems = FindViewById<ListView>(Resource.Id.lvItems);

                imgBtn.Click += (a, b) =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        if (!string.IsNullOrEmpty(txtSearch.Text))
                        {
                            var searchValue = txtSearch.Text.ToLower();

                            // && binds tighter than ||, so an item matches when either its Id or
                            // its Name contains the lower-cased text; for example, searching
                            // "COLA" matches the Name "Diet Cola".
                            listFiltered = items.Where(e => !string.IsNullOrEmpty(e.Id) && e.Id.ToLower().Contains(searchValue) ||
                                                            !string.IsNullOrEmpty(e.Name) && e.Name.ToLower().Contains(searchValue)).ToList();
                        }
                        else
                        {
                            // An empty search shows the whole fetched list again without a new
                            // fetch.
                            listFiltered = items;
                        }
                        LoadData(listFiltered);
                    }
                    catch (Exception Exc) { UserInterfaceUtils.ShowError(this, Exc); }
                    finally { UserInterfaceUtils.CloseLoading(); }
                };
                txtSearch.AfterTextChanged += (a, b) =>
                {
                    if (string.IsNullOrEmpty(txtSearch.Text))
                    {
                        // Clearing the box fetches from the server again rather than reusing
                        // items.
                        LoadData(null);
                    }
                };

                btnChoose.Click += (a, b) =>
                {
                    Action<List<Item>> act;

                    act = MinibarDocumentActivity.SetSelectedItems;

                    if (act != null)
                        act(itemList);

                    Finish();
                };
                LoadData();
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex); }
        }

        /// <summary>
        /// Null means fetch all items and rebuild their selection flags from itemList; a non-null
        /// list is shown as given. A new adapter is made on each call, so the action listener is
        /// attached again every time.
        /// </summary>
        private async void LoadData(List<Item> lstData = null)
        {
            using (var businessLogic = new HotelMobileBusinessLogic())
            {
                try
                {
                    UserInterfaceUtils.ShowLoading(this);

                    if (lstData == null)
                    {
                        items = await businessLogic.GetAll<Item>();
                        // Newly fetched objects carry no selection, so each one is marked clicked
                        // when its PkId is already in itemList.
                        items.ForEach(i => i.IsClicked = itemList.Any(s => s.PkId == i.PkId));
                        adapter = new ItemsListRowAdapter(this, items, null);
                    }
                    else
                    {
                        adapter = new ItemsListRowAdapter(this, lstData, null);
                    }

                    lvItems.Adapter = adapter;
                    adapter.NotifyDataSetChanged();
                    adapter.SetActionButtonListener(this);
                }
                catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex); }
                finally { UserInterfaceUtils.CloseLoading(); }
            }
        }
        
        /// <summary>
        /// Toggles the tapped item: the first tap adds it to itemList and leaves IsClicked true,
        /// and a second tap removes every entry with that PkId and clears the flag. Events other
        /// than ViewClick are ignored.
        /// </summary>
        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            Item row = e.SelectedObject as Item;

            if (row == null)
                return;

            if(e.EventType == "ViewClick")
            {
                // IsClicked is set before the membership check, so the branch below always runs
                // and decides the final flag.
                row.IsClicked = true;
                adapter.NotifyDataSetInvalidated();

                if (row.IsClicked)
                {
                    var lists = itemList.Any(a => a.PkId == row.PkId);

                    if(lists)
                    {
                        row.IsClicked = false;
                        itemList.RemoveAll(a => a.PkId == row.PkId);
                        adapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        itemList.Add(row);
                        adapter.NotifyDataSetChanged();
                    }
                }
            }
        }
    }
}
