/*
 * Shows the check-in details of one room on three tabs: stay dates, guests, and service totals by
 * type. InitControls builds the two grids and the tabs, then hooks the room editor so that each
 * fill runs LoadData, and uses a "RoomPkId" intent extra to prefill the room. LoadData asks
 * HotelMobileBusinessLogic for three lists for the chosen room. It parses every element from its
 * JSON text into an entity and binds the header dates, the guest rows and the service rows.
 * Double-tapping a service row opens CheckinServiceDetailActivity for that check-in and service
 * type.
 */
using System;
using Android.App;
using Android.Widget;
using Android.Content.PM;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.FENVOTRO.Common;
using Syncfusion.SfDataGrid;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.Droid.Controls.Inherited;
using Syncfusion.Android.TabView;

namespace SolmeVik.HotelMobile
{
    /// <summary>
    /// Declaring these configuration changes stops Android from recreating the activity on
    /// rotation, keyboard or screen-size changes, so loaded grids and fields stay as they are.
    /// </summary>
    [Activity(Label = "Өрөөний төлөв", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class CheckinInfoActivity : BaseAppCompatActivity
    {
        private GridControl gridControl;
        private GridControl gridControlService;
        private CodeEdit cdeRoom;
        private SfTabView sfTabView;
        private SmartTextView txtCheckInDate, txtCheckOutDate, txtTotalDay, txtCustomer;

        public CheckinInfoActivity()
        {
            // The layout named here must contain every view id looked up in InitControls;
            // otherwise FindViewById returns null and the later member accesses throw.
            LayoutName = "checkin_info";
            ActivityId = "CheckinInfoActivity";
        }

        public override void InitControls()
        {
            base.InitControls();

            txtCheckInDate = this.FindViewById<SmartTextView>(Resource.Id.txtCheckInDate);
            txtCheckOutDate = this.FindViewById<SmartTextView>(Resource.Id.txtCheckOutDate);
            txtTotalDay = this.FindViewById<SmartTextView>(Resource.Id.txtTotalDay);
            txtCustomer = this.FindViewById<SmartTextView>(Resource.Id.txtCustomer);
            Android.Widget.LinearLayout llMain = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.llMain);
            Android.Widget.LinearLayout llFilter = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.llFilter);
            ExpandableControl ecFilter = this.FindViewById<ExpandableControl>(Resource.Id.ecFilter);
            SmartButton btnFilter = this.FindViewById<SmartButton>(Resource.Id.btnFilter);
            cdeRoom = this.FindViewById<SolmeVik.Droid.UI.CodeEdit>(Resource.Id.cdeRoom);
            // The room editor is bound to the "MobileRoom" lookup; the PkId the user picks is the
            // key that LoadData sends to the server.
            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
            cdeRoom.SolmeVik.DisplayFormat = "{0}";
            gridControl = this.FindViewById<GridControl>(Resource.Id.gridControl);
            gridControlService = this.FindViewById<GridControl>(Resource.Id.gridControlService);

            GridUtils.AddColumn(this.gridControl, "Name", "Нэр", true);
            GridUtils.AddColumn(this.gridControl, "RegisterNumber", "РД", true);
            GridUtils.AddColumn(this.gridControl, "CountryId", "Улс", true);
            GridUtils.AddColumn(this.gridControl, "PhoneNumber", "Утас", true);
            // Multiple grouping lets the guest grid be grouped by more than one column at the same
            // time.
            gridControl.GroupingMode = GroupingMode.Multiple;

            GridUtils.AddColumn(this.gridControlService, "ServiceTypeStr", "Үйлчилгээний төрөл", true);
            // TotalAmount is declared as a number field, so the grid treats it as numeric rather
            // than as plain text.
            GridUtils.AddColumn(this.gridControlService, "TotalAmount", "Дүн", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.Number);
            gridControlService.GridDoubleTapped += GridControlService_GridDoubleTapped;

            // This subscription comes before the RoomPkId prefill below, so any Filled event
            // raised during that prefill already reaches LoadData.
            cdeRoom.Filled += CdeRoom_Filled;

            var l1 = FindViewById<Android.Widget.LinearLayout>(Resource.Id.l1);
            var l2 = FindViewById<Android.Widget.LinearLayout>(Resource.Id.l2);
            var l3 = FindViewById<Android.Widget.LinearLayout>(Resource.Id.l3);
            sfTabView = this.FindViewById<SfTabView>(Resource.Id.sfTabView);
            // The three layouts are forced visible before they become tab content;
            // VisibleHeaderCount 3 matches the three items added below, so all the headers show
            // together.
            l1.Visibility = l3.Visibility = Android.Views.ViewStates.Visible;
            l2.Visibility = Android.Views.ViewStates.Visible;
            sfTabView.VisibleHeaderCount = 3;

            sfTabView.Items.Add(new SfTabItem() { Title = "Ерөнхий мэдээлэл", Content = l1 });
            sfTabView.Items.Add(new SfTabItem() { Title = "Зочин", Content = l2 });
            sfTabView.Items.Add(new SfTabItem() { Title = "Үйлчилгээ", Content = l3 });

            // A positive id from the starting intent preselects the room; zero or a negative id
            // leaves the editor empty, and nothing loads until a room is picked.
            long roomPkId = this.Intent.GetObject<long>("RoomPkId");

            if (roomPkId > 0)
            {
                cdeRoom.FillByPkId(roomPkId);
            }
        }

        private void GridControlService_GridDoubleTapped(object sender, GridDoubleTappedEventArgs e)
        {
            try
            {
                // The selected row is read as a ServiceAmountLine, the type LoadData binds to this
                // grid; its header id and service type become the extras for the detail screen.
                var model = this.gridControlService.SelectedItem as ServiceAmountLine;
                ActivityUtils.StartActivity<CheckinServiceDetailActivity>(this, new Dictionary<string, object>()
                {
                    { "CheckInHeaderPkId", model.CheckInHeaderPkId },
                    { "ServiceType", model.ServiceType }
                });
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
        }

        private void CdeRoom_Filled(object sender, System.EventArgs e)
        {
            LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                // A PkId of 0 means no room is chosen; returning here still runs the finally
                // block, so CloseLoading is called even though ShowLoading was not.
                if (cdeRoom.PkId == 0)
                {
                    return;
                }

                UserInterfaceUtils.ShowLoading(this);

                // The business logic object is disposed once the awaited call finishes, whether it
                // succeeded or threw.
                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    var result = await businessLogic.GetCheckinInfo(cdeRoom.PkId);

                    // Each element is turned back into text with ToString and parsed by Json.NET.
                    // Only the first header is used, so an empty List1 gives null and clears the
                    // date fields below.
                    var c = ((List<object>)result.List1)
                        .Select(a => JsonConvert.DeserializeObject<CheckInHeader>(a.ToString()))
                        .FirstOrDefault();

                    // The guest rows replace the grid's source on every load, so guests from one
                    // room never mix with another's.
                    gridControl.ItemsSource = ((List<object>)result.List2).Select(a => JsonConvert.DeserializeObject<CheckInGuestLine>(a.ToString())).ToList();

                    if (c != null)
                    {
                        // The date is printed as year/month/day, followed by a space and the
                        // separately stored time value.
                        txtCheckInDate.Text = string.Format("{0:yyyy/MM/dd} {1}", c.CheckInDate, c.CheckInTime);
                        txtCheckOutDate.Text = string.Format("{0:yyyy/MM/dd} {1}", c.CheckOutDate, c.CheckOutTime);
                        txtTotalDay.Text = c.DayQty.ToString();
                    }
                    else
                    {
                        txtCheckInDate.Text = txtCheckOutDate.Text = txtTotalDay.Text = string.Empty;
                    }

                    // The service lines are bound last; each row carries CheckInHeaderPkId and
                    // ServiceType, which the double-tap handler reads.
                    gridControlService.ItemsSource = ((List<object>)result.List3).Select(a => JsonConvert.DeserializeObject<ServiceAmountLine>(a.ToString())).ToList();
                }
            }
            catch (Exception ex)
            {
                // Because the method is async void there is no task for a caller to observe, so
                // failures in the fetch or in parsing are reported here as an error dialog.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
