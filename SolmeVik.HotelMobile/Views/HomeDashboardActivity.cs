/*
 * Builds a hotel summary screen that fetches dashboard rows for a chosen date and location and
 * writes them into text views. InitControls binds the views and wires pull-to-refresh, the date
 * editor and the location picker, and each of these calls Load with a recalculation flag of "Y" or
 * "N". Load stores the fetched list in the shared model field and then calls LoadData, which picks
 * rows by their DataType tag and fills each panel from them. The static HomeLoadData delegate lets
 * other code trigger the same Load. Every view must be bound before the first Load, because
 * LoadData writes to those fields.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Application;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HotelMobile.Views
{
    /// <summary>
    /// Orientation, keyboard and screen-size changes are declared as handled here, so the activity
    /// is not rebuilt on rotation and the fetched model and bound views stay as they are.
    /// </summary>
    [Activity(Label = "Нүүр хуудас", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class HomeDashboardActivity : BaseLayout
    {
        DateTime DocumentDate => HotelMobileApplicationController.getDate(DateTime.Now);
        private SwipeRefreshLayout swipeRefreshLayout;
        private CodeEdit cdeLocation;
        private SmartDateEdit smartDateEdit;
        private CardView llFilter;
        private LinearLayout llRoomInfo;
        private LinearLayout llBookingInfo;
        private LinearLayout llGuestInfo;
        private LinearLayout llServiceAmtInfo;
        private LinearLayout llTopServices;
        private LinearLayout llPaymentInfo;
        private LinearLayout llTotalAmount;
        private SmartTextView valueMiddleLeftRoomInfo;
        private SmartTextView valueMiddleCenterRoomInfo;
        private SmartTextView valueMiddleRightRoomInfo;
        private SmartTextView txtTodayGuestQty;
        private SmartTextView txtWeeklyGuestQty;
        private SmartTextView txtMonthlyGuestQty;
        private SmartTextView txtTotalGuestQty;
        private SmartTextView txtCheckedInGuestQty;
        private SmartTextView txtCheckedOutGuestQty;
        private SmartTextView txtMinibarAmount;
        private SmartTextView txtLaundryAmount;
        private SmartTextView txtRoomServiceAmount;
        private SmartTextView txtMinibarName;
        private SmartTextView txtLaundryName;
        private SmartTextView txtRoomServiceName;
        private SmartTextView txtCashAmount;
        private SmartTextView txtBankAmount;
        private SmartTextView txtLoanAmount;
        private SmartTextView txtTotalAmt;
        private SmartTextView txtRoomAmt;
        private SmartTextView txtServiceAmt;
        private SmartTextView txtRoomUsagePercent;

        /// <summary>
        /// Static, so it holds the Load of whichever instance last ran InitControls. It stays null
        /// until an instance has assigned it, and invoking it then throws.
        /// </summary>
        public static Action<string> HomeLoadData;

        /// <summary>
        /// Rows tagged by DataType. Each Load replaces the whole list and only LoadData reads it.
        /// It stays null if the result entry is not a List&lt;HomeDashboardModel&gt;, because the
        /// as cast yields null rather than throwing.
        /// </summary>
        private List<HomeDashboardModel> model;

        /// <summary>
        /// LayoutName and ActivityId are assigned before InitControls, so they are already set when
        /// base.InitControls runs inside it.
        /// </summary>
        public HomeDashboardActivity(Context context) : base(context)
        {
            LayoutName = "home_dashboard";
            ActivityId = "HomeDashboard";
            InitControls();
        }

        /// <summary>
        /// Being async void, callers cannot await it. Exceptions raised before or after the await
        /// land in the catch below and are shown to the user. Load("N") is started before the
        /// location query, and since Load is also async void, the two requests proceed without
        /// waiting on each other.
        /// </summary>
        public override async void InitControls()
        {
            try
            {
                base.InitControls();

                swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
                // Pull-to-refresh asks the server to recalculate with "Y". Load returns to this
                // handler at its first await, so the refresh spinner is cleared while the request
                // may still be running; Load's own loading indicator covers that period.
                swipeRefreshLayout.Refresh += (a, b) =>
                {
                    Load("Y");
                    swipeRefreshLayout.Refreshing = false;
                };

                cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
                // The CodeEditId tells the picker which lookup to use. Filling a location reloads
                // with "Y" and clearing it reloads with the default "N", as the handlers at the
                // end show.
                cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
                cdeLocation.Filled += CdeLocation_Filled;
                cdeLocation.Cleared += CdeLocation_Cleared;

                smartDateEdit = FindViewById<SmartDateEdit>(Resource.Id.smartDateEdit);
                // The handler below is attached after this assignment, so setting the starting
                // date cannot reach it. Load later turns EditValue back into a DateTime by
                // formatting it as a string and parsing that string.
                smartDateEdit.EditValue = DateTime.Now;
                smartDateEdit.EditValueChanged += (a, b) =>
                {
                    Load("N");
                };

                llFilter = FindViewById<CardView>(Resource.Id.llFilter);
                llRoomInfo = FindViewById<LinearLayout>(Resource.Id.llRoomInfo);
                llBookingInfo = FindViewById<LinearLayout>(Resource.Id.llBookingInfo);
                llGuestInfo = FindViewById<LinearLayout>(Resource.Id.llGuestInfo);
                llServiceAmtInfo = FindViewById<LinearLayout>(Resource.Id.llServiceAmtInfo);
                llTopServices = FindViewById<LinearLayout>(Resource.Id.llTopServices);
                llPaymentInfo = FindViewById<LinearLayout>(Resource.Id.llPaymentInfo);
                llTotalAmount = FindViewById<LinearLayout>(Resource.Id.llTotalAmount);
                valueMiddleLeftRoomInfo = FindViewById<SmartTextView>(Resource.Id.valueMiddleLeftRoomInfo);
                valueMiddleCenterRoomInfo = FindViewById<SmartTextView>(Resource.Id.valueMiddleCenterRoomInfo);
                valueMiddleRightRoomInfo = FindViewById<SmartTextView>(Resource.Id.valueMiddleRightRoomInfo);
                txtTodayGuestQty = FindViewById<SmartTextView>(Resource.Id.txtTodayGuestQty);
                txtWeeklyGuestQty = FindViewById<SmartTextView>(Resource.Id.txtWeeklyGuestQty);
                txtMonthlyGuestQty = FindViewById<SmartTextView>(Resource.Id.txtMonthlyGuestQty);
                txtTotalGuestQty = FindViewById<SmartTextView>(Resource.Id.txtTotalGuestQty);
                txtCheckedInGuestQty = FindViewById<SmartTextView>(Resource.Id.txtCheckedInGuestQty);
                txtCheckedOutGuestQty = FindViewById<SmartTextView>(Resource.Id.txtCheckedOutGuestQty);
                txtMinibarAmount = FindViewById<SmartTextView>(Resource.Id.txtMinibarAmount);
                txtLaundryAmount = FindViewById<SmartTextView>(Resource.Id.txtLaundryAmount);
                txtRoomServiceAmount = FindViewById<SmartTextView>(Resource.Id.txtRoomServiceAmount);
                txtMinibarName = FindViewById<SmartTextView>(Resource.Id.txtMinibarName);
                txtLaundryName = FindViewById<SmartTextView>(Resource.Id.txtLaundryName);
                txtRoomServiceName = FindViewById<SmartTextView>(Resource.Id.txtRoomServiceName);
                txtCashAmount = FindViewById<SmartTextView>(Resource.Id.txtCashAmount);
                txtBankAmount = FindViewById<SmartTextView>(Resource.Id.txtBankAmount);
                txtLoanAmount = FindViewById<SmartTextView>(Resource.Id.txtLoanAmount);
                txtTotalAmt = FindViewById<SmartTextView>(Resource.Id.txtTotalAmt);
                txtRoomAmt = FindViewById<SmartTextView>(Resource.Id.txtRoomAmt);
                txtServiceAmt = FindViewById<SmartTextView>(Resource.Id.txtServiceAmt);
                txtRoomUsagePercent = FindViewById<SmartTextView>(Resource.Id.txtRoomUsagePercent);

                // Assigned before the first Load, so the delegate is usable as soon as data starts
                // loading.
                HomeLoadData = Load;

                Load("N");

                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    // The location card is made visible only when more than one location comes
                    // back. With zero or one location, or a null result, it keeps the visibility
                    // it has in the layout.
                    var filter = await businessLogic.GetAll<Location>("", "");
                    if (filter != null && filter.Count > 1) llFilter.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Fills the panels from the model. The three top-service names are reset to "-" on every
        /// call, so names from an earlier fetch do not survive when TopService rows are missing. A
        /// panel whose tag is absent keeps its previous values. With a null or empty model, only
        /// those three names change.
        /// </summary>
        protected override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(Context);
                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    txtMinibarName.Text = "-";
                    txtLaundryName.Text = "-";
                    txtRoomServiceName.Text = "-";
                    if (model != null && model.Count > 0)
                    {
                        // Room, booking, guest and service panels read only the first row carrying
                        // their tag, and they ignore any further rows with the same tag.
                        if (model.Where(a => a.DataType == "RoomInfo").Any())
                        {
                            var totalRoomQty = model.Where(a => a.DataType == "RoomInfo").FirstOrDefault().TotalRoomQty;
                            var activeRoomQty = model.Where(a => a.DataType == "RoomInfo").FirstOrDefault().ActiveRoomQty;
                            var emptyRoomQty = model.Where(a => a.DataType == "RoomInfo").FirstOrDefault().EmptyRoomQty;
                            valueMiddleLeftRoomInfo.Text = totalRoomQty + string.Empty;
                            valueMiddleCenterRoomInfo.Text = activeRoomQty + string.Empty;
                            valueMiddleRightRoomInfo.Text = emptyRoomQty + string.Empty;
                            // The decimal casts keep the fraction before rounding to one place.
                            // For example, 3 active of 7 total gives 300/7 = 42.857…, which is
                            // shown as "(42.9%)". A total of 0 shows "(0%)" instead of dividing by
                            // zero.
                            txtRoomUsagePercent.Text = "(" + (totalRoomQty == 0 ? 0 : Math.Round(((decimal)activeRoomQty * 100) / (decimal)totalRoomQty, 1)) + "%)";
                        }

                        if (model.Where(a => a.DataType == "BookingInfo").Any())
                        {
                            var BookingQtyToday = model.Where(a => a.DataType == "BookingInfo").FirstOrDefault().BookingQtyToday;
                            var BookingQtyThisWeek = model.Where(a => a.DataType == "BookingInfo").FirstOrDefault().BookingQtyThisWeek;
                            var BookingQtyThisMonth = model.Where(a => a.DataType == "BookingInfo").FirstOrDefault().BookingQtyThisMonth;

                            txtTodayGuestQty.Text = BookingQtyToday + string.Empty;
                            txtWeeklyGuestQty.Text = BookingQtyThisWeek + string.Empty;
                            txtMonthlyGuestQty.Text = BookingQtyThisMonth + string.Empty;
                        }

                        if (model.Where(a => a.DataType == "GuestInfo").Any())
                        {
                            var totalGuestQty = model.Where(a => a.DataType == "GuestInfo").FirstOrDefault().TotalGuestQty;
                            var checkedInGuestQty = model.Where(a => a.DataType == "GuestInfo").FirstOrDefault().CheckedInGuestQty;
                            var checkedOutGuestQty = model.Where(a => a.DataType == "GuestInfo").FirstOrDefault().CheckedOutGuestQty;

                            txtTotalGuestQty.Text = totalGuestQty + string.Empty;
                            txtCheckedInGuestQty.Text = checkedInGuestQty + string.Empty;
                            txtCheckedOutGuestQty.Text = checkedOutGuestQty + string.Empty;
                        }

                        if (model.Where(a => a.DataType == "ServiceInfo").Any())
                        {
                            var minibarAmount = model.Where(a => a.DataType == "ServiceInfo").FirstOrDefault().MinibarAmount;
                            var laundryAmount = model.Where(a => a.DataType == "ServiceInfo").FirstOrDefault().LaundryAmount;
                            var roomServiceAmount = model.Where(a => a.DataType == "ServiceInfo").FirstOrDefault().RoomServiceAmount;

                            // A null amount is shown as the plain text "0", while any other value
                            // goes through AmountFormatter. The same pattern is used for each
                            // amount field below.
                            txtMinibarAmount.Text = minibarAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(minibarAmount));
                            txtLaundryAmount.Text = laundryAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(laundryAmount));
                            txtRoomServiceAmount.Text = roomServiceAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(roomServiceAmount));
                        }

                        // For each of the Minibar, Laundry and RoomService types, the first
                        // TopService row of that type supplies its Name, or its Id when Name is
                        // null. When no row of that type exists, the name stays "-".
                        if (model.Where(a => a.DataType == "TopService").ToList() != null)
                        {
                            if (model.Where(a => a.DataType == "TopService").ToList().Count > 0)
                            {
                                var minibarName = model.Where(a => a.DataType == "TopService").ToList().Where(a => a.Type == "Minibar").FirstOrDefault() != null
                                    ? model.Where(a => a.DataType == "TopService" && a.Type == "Minibar").FirstOrDefault().Name ?? model.Where(a => a.DataType == "TopService" && a.Type == "Minibar").FirstOrDefault().Id
                                    : null;
                                var laundryName = model.Where(a => a.DataType == "TopService").ToList().Where(a => a.Type == "Laundry").FirstOrDefault() != null
                                    ? model.Where(a => a.DataType == "TopService" && a.Type == "Laundry").FirstOrDefault().Name ?? model.Where(a => a.DataType == "TopService" && a.Type == "Laundry").FirstOrDefault().Id
                                    : null;
                                var roomServiceName = model.Where(a => a.DataType == "TopService").ToList().Where(a => a.Type == "RoomService").FirstOrDefault() != null
                                    ? model.Where(a => a.DataType == "TopService" && a.Type == "RoomService").FirstOrDefault().Name ?? model.Where(a => a.DataType == "TopService" && a.Type == "RoomService").FirstOrDefault().Id
                                    : null;

                                txtMinibarName.Text = minibarName ?? "-";
                                txtLaundryName.Text = laundryName ?? "-";
                                txtRoomServiceName.Text = roomServiceName ?? "-";
                            }
                        }

                        // Unlike the panels above, payment amounts are summed over every
                        // PaymentInfo row. For example, two rows with cash 100 and 250 give 350
                        // before formatting.
                        if (model.Where(a => a.DataType == "PaymentInfo") != null)
                        {
                            var sumCashAmount = model.Where(a => a.DataType == "PaymentInfo").ToList().Sum(a => a.CashAmount);
                            var sumBankAmount = model.Where(a => a.DataType == "PaymentInfo").ToList().Sum(a => a.BankAmount);
                            var sumLoanAmount = model.Where(a => a.DataType == "PaymentInfo").ToList().Sum(a => a.LoanAmount);

                            txtCashAmount.Text = sumCashAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(sumCashAmount));
                            txtBankAmount.Text = sumBankAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(sumBankAmount));
                            txtLoanAmount.Text = sumLoanAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(sumLoanAmount));
                        }

                        // Totals are likewise summed across all TotalAmountInfo rows, with each of
                        // the three sums formatted separately.
                        if (model.Where(a => a.DataType == "TotalAmountInfo") != null)
                        {
                            var sumTotalAmount = model.Where(a => a.DataType == "TotalAmountInfo").ToList().Sum(a => a.TotalAmount);
                            var sumRoomAmount = model.Where(a => a.DataType == "TotalAmountInfo").ToList().Sum(a => a.RoomAmount);
                            var sumServiceAmount = model.Where(a => a.DataType == "TotalAmountInfo").ToList().Sum(a => a.ServiceAmount);

                            txtTotalAmt.Text = sumTotalAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(sumTotalAmount));
                            txtRoomAmt.Text = sumRoomAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(sumRoomAmount));
                            txtServiceAmt.Text = sumServiceAmount == null ? 0 + string.Empty : HotelMobileApplicationController.AmountFormatter(Convert.ToDecimal(sumServiceAmount));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");

            }
            finally
            {
                // Closes the indicator opened at the top whether filling succeeds or throws. That
                // means LoadData manages its own indicator even when Load has already opened one.
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// The flag is passed through unchanged to GetHomeDashboardInfoMobile. Pull-to-refresh and
        /// filling a location send "Y". The first load, a date change and clearing the location
        /// send "N".
        /// </summary>
        public async void Load(string isCalculate = "N")
        {
            try
            {
                UserInterfaceUtils.ShowLoading(Context);
                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    // The request uses the editor's date, parsed from its string form, and the
                    // location picker's PkId. The result is read by the "HomeDashboardModel" key.
                    var result = await businessLogic.GetHomeDashboardInfoMobile(DateTime.Parse(smartDateEdit.EditValue + string.Empty), cdeLocation.PkId, isCalculate);
                    model = result["HomeDashboardModel"] as List<HomeDashboardModel>;
                }
                // Runs after the using block has disposed the business logic, so filling the views
                // does not keep that object alive. If the fetch throws, the catch skips this call
                // and the previous model's values stay on screen.
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
            finally
            {
                // Paired with the ShowLoading at the top, so the indicator closes after success,
                // failure or a null model alike.
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Clearing the location reloads without recalculation, using whatever PkId the picker now
        /// reports.
        /// </summary>
        private void CdeLocation_Cleared(object sender, EventArgs e)
        {
            Load();
        }

        /// <summary>
        /// Choosing a location reloads with recalculation requested.
        /// </summary>
        private void CdeLocation_Filled(object sender, EventArgs e)
        {
            Load("Y");
        }
    }
}
