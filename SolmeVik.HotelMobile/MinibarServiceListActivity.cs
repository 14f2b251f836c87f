/*
 * Lists minibar service documents for a date range and room, with a search by document number, an
 * add button and per-row edit actions. InitControls moves the filter panel into an expandable
 * control, wires the buttons and search box, and publishes LoadDatas through the static Load
 * delegate before the first load. LoadDatas either fetches from HotelMobileBusinessLogic into the
 * cached list, newest first, or shows a list it is given, and it always builds a new
 * ServiceDocumentAdapter. Row button clicks come back through OnButtonClickListener and are routed
 * by event type.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Runtime;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.POS;
using Android.Support.V7.Widget;
using Android.Text;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Views.Adapter;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Минибарны баримтын жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class MinibarServiceListActivity : BaseAppCompatActivity, IAdapterActionListener
    {
        private ListView lvItems;
        private SmartButton btnAdd;
        private SmartImageButton imgBtn;
        private SmartEditText txtSearch;
        private CodeEdit cdeRoom;
        private ServiceDocumentAdapter adapter;
        /// <summary>
        /// Last result fetched from the server; the search button filters this copy instead of
        /// querying again.
        /// </summary>
        private List<ServiceDocumentListModel> list;
        private SmartDateView dteFilter;
        /// <summary>
        /// Static, so it points at the LoadDatas of the most recently initialized instance, and
        /// code outside this instance can use it to refresh the list.
        /// </summary>
        public static Action<List<ServiceDocumentListModel>> Load;

        public MinibarServiceListActivity()
            : base()
        {
            this.LayoutName = "service_list";
            this.ActivityId = "MinibarServiceList";
        }

        public override void InitControls()
        {
            base.InitControls();
            btnAdd = FindViewById<SmartButton>(Resource.Id.btnAdd);
            imgBtn = FindViewById<SmartImageButton>(Resource.Id.searchButton);

            txtSearch = FindViewById<SmartEditText>(Resource.Id.txtSearch);
            lvItems = FindViewById<ListView>(Resource.Id.lvItems);

            var ll_content = FindViewById<LinearLayout>(Resource.Id.llContent);
            var llFilters = FindViewById<LinearLayout>(Resource.Id.llFilters);
            var ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
            SmartButton btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            cdeRoom.CodeEditId = "MobileRoom";

            dteFilter = FindViewById<SmartDateView>(Resource.Id.dteFilter);
            // Both ends start at the current time, so the first load covers today only.
            dteFilter.BeginDate = DateTime.Now;
            dteFilter.EndDate = DateTime.Now;

            // The filter panel is detached from the content layout and re-hosted inside ecFilter.
            // A view can have only one parent, so the removal must come first.
            ll_content.RemoveView(llFilters);
            llFilters.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilters);

            TooltipCompat.SetTooltipText(txtSearch, "Баримтын дугаараар хайх");
            btnFilter.Click += (s, e) =>
            {
                // After applying the filter, the panel stays open only if it is pinned, and the
                // list is re-fetched with the new dates and room.
                ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;
                LoadDatas();
            };

            btnAdd.Click += (a, b) =>
            {
                ActivityUtils.StartActivity(typeof(MinibarDocumentActivity), this);
            };

            imgBtn.Click += (a, b) =>
            {
                try
                {
                    UserInterfaceUtils.ShowLoading(this);
                    // Blank or whitespace-only text does nothing; the finally block still closes
                    // the loading indicator.
                    if (!string.IsNullOrWhiteSpace(txtSearch.Text.Trim()))
                    {
                        string searchValue = txtSearch.Text.ToLower();
                        // Case-insensitive substring match on DocumentNumber over the cached list
                        // only. For example, "ab" matches "MB-AB12" but not a document outside the
                        // current date and room filter.
                        var findList = list.Where(e => !string.IsNullOrEmpty(e.DocumentNumber) && e.DocumentNumber.ToLower().Contains(searchValue)).ToList();
                        if (findList == null || findList.Count == 0)
                        {
                            UserInterfaceUtils.ShowNotificationWarning(this, "Хайсан утга олдсонгүй.", "Анхааруулга");
                            // Returning here keeps the current list on screen; the finally block
                            // still runs.
                            return;
                        }
                        // A non-empty list makes LoadDatas show the matches without going to the
                        // server.
                        LoadDatas(findList);
                    }
                }
                catch (Exception exc)
                {
                    UserInterfaceUtils.ShowError(this, exc);
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            };

            txtSearch.AfterTextChanged += (a, b) =>
            {
                // Clearing the search box restores the full list by re-fetching with the current
                // filters.
                if (string.IsNullOrEmpty(txtSearch.Text))
                {
                    LoadDatas();
                }
            };

            // Published before the first load, so the delegate is set even if that load fails.
            Load = LoadDatas;
            LoadDatas();
        }

        private async void LoadDatas(List<ServiceDocumentListModel> listModel = null)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    // A null or empty argument means fetch from the server; this is also why an
                    // empty search result is handled before it gets here.
                    if (listModel == null || listModel.Count == 0)
                    {
                        list = await businessLogic.GetMinibarListMobile(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId);
                        // Newest CreatedDate first; the sorted list replaces the cache and becomes
                        // what is shown.
                        list = list.OrderByDescending(a => a.CreatedDate).ToList();
                        listModel = list;
                    }

                    // A new adapter is built on every load and must get this activity as its
                    // listener again, or row buttons stop reaching OnButtonClickListener.
                    adapter = new ServiceDocumentAdapter(this, listModel);
                    lvItems.Adapter = adapter;
                    adapter.NotifyDataSetChanged();

                    adapter.SetActionButtonListener(this);
                }
            }
            catch (Exception exc)
            {
                UserInterfaceUtils.ShowError(this, exc);
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void EditRow(ServiceDocumentListModel model)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                Dictionary<string, object> values = new Dictionary<string, object>();
                // The document's key is passed as "PkId" to MinibarDocumentActivity to open that
                // document for editing.
                values.Add("PkId", model.DocumentPkId);

                ActivityUtils.StartActivity(typeof(MinibarDocumentActivity), this, values);
            }
            catch (Exception exc)
            {
                UserInterfaceUtils.ShowError(this, exc);
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void DeleteRow(ServiceDocumentListModel model)
        {

        }

        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            // Clicks whose selected object is not a ServiceDocumentListModel are ignored.
            ServiceDocumentListModel model = e.SelectedObject as ServiceDocumentListModel;
            if (model == null)
                return;

            // "Edit" and "Delete" go to their handlers; any other event type is ignored.
            switch (e.EventType)
            {
                case "Edit":
                    this.EditRow(model);
                    break;
                case "Delete":
                    this.DeleteRow(model);
                    break;
                default:
                    break;
            }
        }
    }
}
