/*
 * Shows a filterable list of booking documents and, when opened from check-in, lets the user pick
 * one to hand back. InitControls finds the views, sets both date filters to run from January 1 of
 * the current year to one month ahead, moves the filter layout into an expandable panel, and loads
 * the list. LoadData fetches documents for the two date ranges and the optional room, rebuilding
 * the adapter each time. Tapping a row toggles a single selection, and the check-in button passes
 * that row's document id to CheckInActivity.FillControlAction and closes the screen. The static
 * IsDirect flag decides whether that button is visible and is set back to true when the screen is
 * left.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.HotelMobile.Views.Adapter;
using System.Linq;

namespace SolmeVik.HotelMobile.Views
{
    [Activity(Label = "Захиалгын жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class BookingDocumentListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// These four properties read and write straight through to the two SmartDateView controls,
        /// so they can only be used after InitControls has assigned those views.
        /// </summary>
        private DateTime checkInBeginDate
        {
            get { return dteFilterCheckIn.BeginDate; }
            set { dteFilterCheckIn.BeginDate = value; }
        }
        private DateTime checkInEndDate
        {
            get { return dteFilterCheckIn.EndDate; }
            set { dteFilterCheckIn.EndDate = value; }
        }

        private DateTime checkOutBeginDate
        {
            get { return dteFilterCheckOut.BeginDate; }
            set { dteFilterCheckOut.BeginDate = value; }
        }
        private DateTime checkOutEndDate
        {
            get { return dteFilterCheckOut.EndDate; }
            set { dteFilterCheckOut.EndDate = value; }
        }
        private CodeEdit cdeRoom;
        /// <summary>
        /// Static, so it is shared by every instance; when it is false at InitControls the check-in
        /// button is shown. Back, destroy and a completed check-in selection all set it to true
        /// again.
        /// </summary>
        public static bool IsDirect { get; set; } = true;
        private ListView lvItems;
        private SmartDateView dteFilterCheckIn;
        private SmartDateView dteFilterCheckOut;
        private List<BookingDocumentListModel> list;
        /// <summary>
        /// An empty model means nothing is selected; the check-in handler treats PkId == 0 as that
        /// case.
        /// </summary>
        private BookingDocumentListModel selectedRow { get; set; } = new BookingDocumentListModel();
        BookingDocumentAdapter adapter;
        public BookingDocumentListActivity()
        {
            LayoutName = "booking_document_list";
            ActivityId = "BookingDocumentList";
        }
        public override void InitControls()
        {
            try
            {
                base.InitControls();

                LinearLayout formContainer = FindViewById<LinearLayout>(Resource.Id.llFormContainer);
                LinearLayout filterRootLayout = FindViewById<LinearLayout>(Resource.Id.llFilter);
                ExpandableControl ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
                SmartButton btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);
                SmartButton btnCheckIn = FindViewById<SmartButton>(Resource.Id.btnCheckIn);
                lvItems = FindViewById<ListView>(Resource.Id.lvItems);
                dteFilterCheckIn = FindViewById<SmartDateView>(Resource.Id.dteFilterCheckIn);
                // Example: if today is 15 March, both ranges run from 1 January to 15 April of the
                // same year.
                dteFilterCheckIn.BeginDate = new DateTime(DateTime.Now.Year, 1, 1);
                dteFilterCheckIn.EndDate = DateTime.Now.AddMonths(1);
                dteFilterCheckOut = FindViewById<SmartDateView>(Resource.Id.dteFilterCheckOut);
                dteFilterCheckOut.BeginDate = new DateTime(DateTime.Now.Year, 1, 1);
                dteFilterCheckOut.EndDate = DateTime.Now.AddMonths(1);
                cdeRoom = FindViewById<CodeEdit>(Resource.Id.cde_room);
                cdeRoom.CodeEditId = "MobileRoom";

                // The layout is detached from its parent first, because an Android view can belong
                // to only one parent before SetContentLayout adds it elsewhere. It is then made
                // visible so it shows inside the panel.
                formContainer.RemoveView(filterRootLayout);
                filterRootLayout.Visibility = Android.Views.ViewStates.Visible;
                ecFilter.SetContentLayout(filterRootLayout);

                if (IsDirect)
                {
                    btnCheckIn.Visibility = Android.Views.ViewStates.Gone;
                }
                else
                {
                    btnCheckIn.Visibility = Android.Views.ViewStates.Visible;
                }

                btnFilter.Click += (s, e) =>
                {
                    // After a filter run, the panel content stays open only when the panel is
                    // pinned.
                    ecFilter.llContent.Visibility = ecFilter.isPinned ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                    LoadData();
                };

                btnCheckIn.Click += (s, e) =>
                {
                    // Ignores repeated taps while a previous tap is still being handled.
                    if (ActionInProgress)
                        return;
                    try
                    {
                        ActionInProgress = true; UserInterfaceUtils.ShowLoading(this);
                        // The return still runs the finally block, so the loading indicator is
                        // closed and ActionInProgress is cleared.
                        if (selectedRow.PkId == 0)
                        {
                            UserInterfaceUtils.ShowNotificationWarning(this, "Баримт сонгоогүй байна.", "Анхааруулга");
                            return;
                        }
                        // If no handler is registered, nothing is passed back, but the screen
                        // still closes.
                        CheckInActivity.FillControlAction?.Invoke(selectedRow.DocumentPkId);
                        Finish();
                        IsDirect = true;
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        ActionInProgress = false; UserInterfaceUtils.CloseLoading();
                    }
                };

                lvItems.ItemClick += LvItems_ItemClick;
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            IsDirect = true;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            IsDirect = true;
        }
        /// <summary>
        /// Exceptions from the awaited call surface inside this try. The finally block runs only
        /// after the fetch ends, so the loading indicator covers the whole request.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    List<BookingDocumentListModel> _list;
                    // The room filter is an empty string when no room is chosen (PkId 0);
                    // otherwise it is the id as text, so room 12 becomes "12". The other filters
                    // are sent empty, and the status argument "A, N" is passed unchanged.
                    var response = await businessLogic.GetBookingDocumentList(checkInBeginDate, checkInEndDate, checkOutBeginDate, checkOutEndDate, cdeRoom.PkId == 0 ? string.Empty : cdeRoom.PkId + string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "A, N");
                    _list = response;
                    // A new adapter is built from the fresh list on every load, replacing the
                    // previous one.
                    adapter = new BookingDocumentAdapter(this, _list, null);
                    lvItems.Adapter = adapter;
                    adapter.NotifyDataSetChanged();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        private void LvItems_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                selectedRow = adapter[e.Position];
                if (selectedRow == null)
                    return;
                // Tapping the row that is already marked clears its mark and resets the selection
                // to the empty model; any other row becomes marked.
                if (selectedRow.IsClicked)
                {
                    selectedRow.IsClicked = false;
                    selectedRow = new BookingDocumentListModel();
                }
                else
                {
                    selectedRow.IsClicked = true;
                }

                // Clears the mark on every row whose DocumentPkId differs from the current
                // selection, so only one row stays marked. After a deselect, no row remains marked
                // unless another row shares the empty model's DocumentPkId.
                adapter.Datasource.Where(a => a.DocumentPkId != selectedRow.DocumentPkId).ToList().ForEach(a => { a.IsClicked = false; });
                adapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
