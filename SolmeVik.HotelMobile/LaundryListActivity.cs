/*
 * Shows laundry service documents for a date range and an optional room, newest first, and opens
 * LaundryDocumentActivity to add a document or edit a tapped one. LoadDatas fetches from the
 * server into list, which the search button then filters in memory by document number. Applying
 * the filter panel and clearing the search box both fetch again. Load exposes LoadDatas
 * statically, so code holding it can refresh this screen once the activity has initialised.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.Entity.Business;
using System.Collections.Generic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HotelMobile.Views.Adapter;
using SolmeVik.Droid.Controls;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Utils;
using System.Linq;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Угаалгын баримтын жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LaundryListActivity : BaseAppCompatActivity, IAdapterActionListener
    {
        ListView lvItems;
        SmartButton btnAdd;
        private SmartImageButton imgBtn;
        SmartEditText txtSearch;
        private CodeEdit cdeRoom;
        private SmartDateView dteFilter;

        ServiceDocumentAdapter adapter;

        /// <summary>
        /// Set in InitControls and null until then; it keeps pointing at the LoadDatas of the
        /// latest instance.
        /// </summary>
        public static Action<List<ServiceDocumentListModel>> Load;
        /// <summary>
        /// Holds the last server result, which is the source for searching.
        /// </summary>
        List<ServiceDocumentListModel> list;

        public LaundryListActivity()
        {
            LayoutName = "service_list";
            ActivityId = "LaundryList";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                btnAdd = FindViewById<SmartButton>(Resource.Id.btnAdd);
                imgBtn = FindViewById<SmartImageButton>(Resource.Id.imgBtn1);
                txtSearch = FindViewById<SmartEditText>(Resource.Id.txtSearch);
                lvItems = FindViewById<ListView>(Resource.Id.lvItems);

                LinearLayout parent = FindViewById<LinearLayout>(Resource.Id.llRoot);
                LinearLayout parentFilter = FindViewById<LinearLayout>(Resource.Id.detailContainer);
                ExpandableControl ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
                SmartButton btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);
                cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
                cdeRoom.CodeEditId = "MobileRoom";
                dteFilter = FindViewById<SmartDateView>(Resource.Id.dteFilter);
                // The range starts as today to today.
                dteFilter.BeginDate = DateTime.Now;
                dteFilter.EndDate = DateTime.Now;
                // The panel is detached from llRoot before it is handed to the expandable control,
                // because an Android view can have only one parent.
                parent.RemoveView(parentFilter);
                parentFilter.Visibility = ViewStates.Visible;
                ecFilter.SetContentLayout(parentFilter);
                TooltipCompat.SetTooltipText(txtSearch, "Баримтын дугаараар хайх");

                btnFilter.Click += (s, e) =>
                {
                    // Unless the panel is pinned, it collapses when the filter is applied.
                    ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;
                    LoadDatas();
                };

                btnAdd.Click += (a, b) =>
                {
                    ActivityUtils.StartActivity(typeof(LaundryDocumentActivity), this);
                };

                imgBtn.Click += (a, b) =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        // Whitespace-only text is ignored and leaves the current list in place.
                        if (!string.IsNullOrWhiteSpace(txtSearch.Text.Trim()))
                        {
                            var model = txtSearch.Text.ToLower();
                            // Matching is case-insensitive and looks only at DocumentNumber; for
                            // example, "a10" finds "LA100".
                            var listModel = list.Where(e => !string.IsNullOrEmpty(e.DocumentNumber) && e.DocumentNumber.ToLower().Contains(model)).ToList();

                            if (listModel == null || listModel.Count == 0)
                            {
                                // When nothing matches, the warning is shown and the previous rows
                                // stay visible.
                                UserInterfaceUtils.ShowNotificationWarning(this, "Хайсан утга олдсонгүй.", "Анхааруулга");
                                return;
                            }

                            LoadDatas(listModel);
                        }
                    }
                    catch (Exception Exc) { UserInterfaceUtils.ShowError(this, Exc); }
                    finally { UserInterfaceUtils.CloseLoading(); }
                };
                txtSearch.AfterTextChanged += (a, b) =>
                {
                    if (string.IsNullOrEmpty(txtSearch.Text))
                    {
                        LoadDatas();
                    }
                };
                // Load is published only after the controls it reads (the dates and the room)
                // exist.
                Load = LoadDatas;
                LoadDatas();
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex); }
        }
        /// <summary>
        /// A non-empty listModel is shown as is. A null or empty one fetches documents for the
        /// selected dates and room, sorts them by CreatedDate descending and stores them in list.
        /// The adapter is rebuilt on each call, so its action listener is attached again.
        /// </summary>
        private async void LoadDatas(List<ServiceDocumentListModel> listModel = null)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);


                List<ServiceDocumentListModel> shown;
                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    if (listModel != null && listModel.Count > 0)
                        shown = listModel;
                    else
                        shown = list = (await businessLogic.GetLaundryListMobile(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId)).
                        OrderByDescending(a => a.CreatedDate).ToList();
                }

                adapter = new ServiceDocumentAdapter(this, shown, null);
                lvItems.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                adapter.SetActionButtonListener(this);
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        private void EditRow(ServiceDocumentListModel model)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // LaundryDocumentActivity receives the document's key under PkId; the add button
                // starts it with no parameters.
                Dictionary<string, object> parameters = new Dictionary<string, object>()
                {
                    {"PkId",model.DocumentPkId}
                };

                ActivityUtils.StartActivity(typeof(LaundryDocumentActivity), this, parameters);
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        private void DeleteRow(ServiceDocumentListModel model)
        {
        }

        public void OnButtonClickListener(SolmeVik.FENVOTRO.Common.ItemClickEventArgs e)
        {
            var row = e.SelectedObject as ServiceDocumentListModel;

            if (row == null)
                return;

            // Rows report Edit and Delete by event name; any other name is ignored.
            switch (e.EventType)
            {
                case "Edit":
                    EditRow(row);
                    break;
                case "Delete":
                    DeleteRow(row);
                    break;
                default:
                    break;
            }
        }
    }
}
