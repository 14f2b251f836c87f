/*
 * Shows the list of online service documents for this device's company, filtered by status.
 * InitControls finds the views, sets up a four-segment status selector, wires the handlers and
 * then calls LoadData. LoadData fetches the company registry number and shows it, then starts
 * RefreshData. RefreshData posts the date range, hardware id and registry number as JSON, caches
 * the returned list in Data and binds the items whose status equals filterType. Changing the
 * segment re-filters the cached Data without another request, and the add button opens the request
 * screen with the registry number and customer name.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Android.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Онлайн үйлчилгээ жагсаалт",
        ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OnlineServiceActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Status code that list items are matched against; it starts as "N", the same code that
        /// segment index 0 maps to.
        /// </summary>
        public string filterType = "N";
        SmartDateView sdeDate;
        SmartTextView txtCompanyRegistry;
        SmartListView lvData;
        string CompanyRegistry;
        string CompanyName;

        /// <summary>
        /// Full list from the last response that had items; it stays null until then, so segment
        /// changes do nothing before the first successful load.
        /// </summary>
        List<OnlineServiceDocumentModel> Data;

        public OnlineServiceActivity()
        {
            ActivityId = "OnlineServiceActivity";
            LayoutName = "ui_onlineservice_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            sdeDate = ResourcesUtils.FindViewById<SmartDateView>(this, "sdeDate");
            txtCompanyRegistry = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCompanyRegistry");
            lvData = ResourcesUtils.FindViewById<SmartListView>(this, "lvData");

            var sscFilterType = ResourcesUtils.FindViewById<SmartSegmentedControl>(this, "sscFilterType");

            SelectionIndicatorSettings indicatorSetting = new SelectionIndicatorSettings();
            indicatorSetting.Color = ControlUtils.GetColor(this, "blue");
            indicatorSetting.Position = SelectionIndicatorPosition.Fill;
            indicatorSetting.StrokeThickness = 10;
            indicatorSetting.CornerRadius = 6;

            sscFilterType.SelectionIndicatorSettings = indicatorSetting;
            sscFilterType.BackColor = Color.Transparent;
            sscFilterType.SegmentWidth = 120;
            sscFilterType.SegmentHeight = 60;
            sscFilterType.SegmentBorderThickness = 2;
            sscFilterType.SegmentCornerRadius = 6;
            sscFilterType.FontSize = 14;
            sscFilterType.FontColor = ControlUtils.GetColor(this, "blue");

            sscFilterType.SelectionTextColor = Color.White;

            // The order of these items matters: each position is turned into a status code by the
            // switch in SscFilterType_SelectionChanged.
            var filterTypes = new System.Collections.ObjectModel.ObservableCollection<SfSegmentItem>();
            filterTypes.Add(new SfSegmentItem() { Text = $"{"Хүлээгдэж буй"}" });
            filterTypes.Add(new SfSegmentItem() { Text = $"{"Хийж эхэлсэн"}" });
            filterTypes.Add(new SfSegmentItem() { Text = $"{"Хийж дууссан"}" });
            filterTypes.Add(new SfSegmentItem() { Text = $"{"Бүх"}" });

            sscFilterType.ItemsSource = filterTypes;

            sscFilterType.SelectionChanged += SscFilterType_SelectionChanged;

            var btnAdd = ResourcesUtils.FindViewById<SmartButton>(this, "btnAdd");
            btnAdd.SetBackgroundTint("green");
            btnAdd.Click += BtnAdd_Click;

            // Called last, because LoadData writes to txtCompanyRegistry and RefreshData reads
            // sdeDate, so both must already be found.
            LoadData();
        }

        protected override void FillControls()
        {
            base.FillControls();
        }

        /// <summary>
        /// Async void, so callers can't await it; RefreshData is also started without being
        /// awaited, so the finally below may close the loading indicator while the refresh is still
        /// running; RefreshData shows its own indicator.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var api = new AuthenticationLogic())
                {
                    // The registry number must be set before RefreshData runs, because it goes
                    // into the request body.
                    CompanyRegistry = await api.GetCompanyRegistryNumber();

                    txtCompanyRegistry.Text = CompanyRegistry;

                    RefreshData();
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

        private async void RefreshData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // The anonymous object's property names become the JSON keys, and the date range
                // comes from sdeDate's begin and end values.
                string json = JsonConvert.SerializeObject(new
                {
                    StartDate = sdeDate.BeginDate,
                    EndDate = sdeDate.EndDate,
                    DeviceCode = MobileUtils.GetHardwareId(),
                    DeviceName = "Mobile",
                    RegistryNumber = CompanyRegistry
                });

                var proxy = new ServiceProxy();

                var result = await proxy.PostAsync<OnlineServiceModel>(string.Format("http://{0}:{1}/api/solmevik/GetOnlineServiceList", "203.0.113.10", CommonConfiguration.SupportDomainPort), json, "<BASIC_AUTH_TOKEN>");

                if (result != null)
                {
                    if (result.Time != null)
                    {
                        this.CompanyName = result.Time.CustomerName;

                        // With registry "1234567" and customer name "ABC" this shows
                        // "1234567-ABC"; a null or empty name leaves just "1234567".
                        txtCompanyRegistry.Text = $"{CompanyRegistry}{(string.IsNullOrEmpty(CompanyName) ? string.Empty : "-" + CompanyName)}";
                    }
                }

                // A null result or an empty list leaves Data and the current adapter unchanged.
                bool bLoad = result != null && result.List.Count > 0;

                if (bLoad)
                {
                    Data = result.List;

                    // Exact string comparison, so only items whose ServiceStatus equals filterType
                    // are listed.
                    List<OnlineServiceDocumentModel> filter = Data.Where(a => a.ServiceStatus == filterType).ToList();

                    // Each refresh builds a new adapter over the filtered copy and does not update
                    // the old one.
                    OnlineServiceAdapter adapter = new OnlineServiceAdapter(this, filter, null);
                    lvData.Adapter = adapter;
                    adapter.NotifyDataSetChanged();
                    adapter.NotifyDataSetInvalidated();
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

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // Taps are ignored while ActionInProgress is set.
            if (ActionInProgress)
            {
                return;
            }

            try
            {
                Type menu = ApplicationUtils.GetMenuType("SolmeVik.Droid.UI;OnlineServiceRequestActivity");

                Dictionary<string, object> param = new Dictionary<string, object>();
                // CompanyName is null unless a refresh returned a Time object, so the next screen
                // may get a null customer name.
                param.Add("RegistryNumber", this.CompanyRegistry);
                param.Add("CustomerName", this.CompanyName);

                ActivityUtils.StartActivity(menu, this, param);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
        }

        private void SscFilterType_SelectionChanged(object sender, Syncfusion.Android.Buttons.SelectionChangedEventArgs e)
        {
            if(Data == null)
            {
                return;
            }

            try
            {
                int index = e.Index;

                // Index 0 gives "N", 1 gives "P", 2 gives "C" and 3 gives "A". Any other index
                // gives "", which matches only items with an empty ServiceStatus.
                switch (index)
                {
                    case 0: filterType = "N"; break;
                    case 1: filterType = "P"; break;
                    case 2: filterType = "C"; break;
                    case 3: filterType = "A"; break;
                    default: filterType = ""; break;
                }

                // For "A" the cached list itself is bound without filtering; every other code gets
                // a filtered copy.
                List<OnlineServiceDocumentModel> filter = Data;

                if (filterType != "A")
                {
                    filter = Data.Where(a => a.ServiceStatus == filterType).ToList();
                }

                OnlineServiceAdapter adapter = new OnlineServiceAdapter(this, filter, null);
                lvData.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                adapter.NotifyDataSetInvalidated();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
