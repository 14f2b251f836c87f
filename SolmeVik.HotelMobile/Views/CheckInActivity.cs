/*
 * Builds a check-in document on a phone screen from an existing booking, prices the stay and saves
 * it. The booking button opens BookingDocumentListActivity. The static FillControlAction points at
 * FillControlByBookingDocument, so any holder of it can fill this screen from a booking document
 * key. Filling loads the booking header and guest lines through HotelMobileBusinessLogic, fills
 * the controls and sets IsFilled. Saving runs in a fixed order: CalcAmount validates and prices,
 * FillModel copies controls into the Models dictionary, and SaveData sends every model in one
 * GenericObjectSet. Each handler shares the ActionInProgress flag, which stops one user action
 * from starting while another runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.POS.Enums;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HotelMobile.Views
{
    /// <summary>
    /// Declaring orientation, keyboard and screen-size changes means Android does not recreate the
    /// activity on rotation. The Models lists, flags and loaded booking therefore stay in memory
    /// instead of being rebuilt.
    /// </summary>
    [Activity(Label = "Зочин оруулах",
    ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class CheckInActivity : DocumentActivity
    {
        #region Controls

        private SmartDateEdit dteDocumentDate, dteCheckInBeginDate, dteCheckInEndDate;
        private SmartTimePicker beginTimePicker, endTimePicker;
        private SmartTextView txtSpendQty, txtGuestQty, txtChildQty, txtAdditionalBed;
        private SmartTextView txtBookingInfo;
        private SmartTextView txtRoomPrice, txtAdditionalBedPrice, txtCityTaxAmount, txtVatAmount, txtServiceChargeAmount, txtTotalAmount;
        private SmartEditText txtDocumentNumber;
        /// <summary>
        /// Each lookup gets its CodeEditId in InitControls. The room lookup is also narrowed by the
        /// room type lookup through its Criteria string.
        /// </summary>
        private CodeEdit cdeBookingDocument, cdeRoomType, cdeRoom, cdeCustomer, cdePriceChannel;
        private CheckBox chkIsHalfDay, chkIsDirectPayment;
        private SmartButton btnSave, btnCalcAmount;
        private SmartImageButton imgBtnBooking;
        private SmartImageButton imgBtnClear;

        #endregion

        #region Fields

        /// <summary>
        /// Static, so it holds the FillControlByBookingDocument of whichever CheckInActivity
        /// instance last ran InitControls, not one per instance.
        /// </summary>
        public static Action<long> FillControlAction;

        /// <summary>
        /// True only after a booking header has been loaded into the controls. Both the save and
        /// calculate buttons refuse to run until then. ClearControls and the clear button reset it.
        /// </summary>
        private bool IsFilled;

        /// <summary>
        /// CalcAmount and FillModel catch their own exceptions and show them rather than throwing.
        /// They set these flags false on entry and true only on their last line, so the save
        /// handler can tell that a step failed and stop.
        /// </summary>
        private bool IsAmountCalculated, IsModelFilled;

        #endregion

        #region Properties

        /// <summary>
        /// Unboxes the editor value. It throws if the date editor does not hold a DateTime.
        /// </summary>
        public override DateTime DocumentDate
        {
            get { return (DateTime)dteDocumentDate.EditValue; }
            set { dteDocumentDate.EditValue = value; }
        }

        public override string DocumentNumber
        {
            get { return txtDocumentNumber.Text; }
            set { txtDocumentNumber.Text = value; }
        }

        public DateTime CheckInDate
        {
            get { return (DateTime)dteCheckInBeginDate.EditValue; }
            set { dteCheckInBeginDate.EditValue = value; }
        }

        public DateTime CheckOutDate
        {
            get { return (DateTime)dteCheckInEndDate.EditValue; }
            set { dteCheckInEndDate.EditValue = value; }
        }

        public long RoomPkId
        {
            get { return cdeRoom.PkId; }
            set { cdeRoom.FillByPkId(value); }
        }

        /// <summary>
        /// Gives 0 when no room type is picked, because GetPkId is null and GetValueOrDefault turns
        /// that into 0.
        /// </summary>
        public long RoomTypePkId
        {
            get { return cdeRoomType.GetPkId().GetValueOrDefault(); }
            set { cdeRoomType.FillByPkId(value); }
        }

        /// <summary>
        /// The getter is null when no price channel is chosen. The setter casts to long, so it
        /// needs a non-null value.
        /// </summary>
        public  long? PricePolicePkId
        {
            get { return cdePriceChannel.GetPkId(); }
            set { cdePriceChannel.FillByPkId((long)value); }
        }

        /// <summary>
        /// Null when no room is selected or the selected object is not a RoomView. Guard on this
        /// before reading room fields.
        /// </summary>
        private RoomView Room
        {
            get { return cdeRoom.GetSelectedObject() as RoomView; }
        }

        private RoomType RoomType
        {
            get { return cdeRoomType.GetSelectedObject() as RoomType; }
        }

        /// <summary>
        /// Prefers the selected room's minimum and falls back to the room type's. With neither
        /// selected it gives 0; for example, no room and a type with GuestMinQty 2 gives 2.
        /// </summary>
        public int MinGuestQty
        {
            get { return Room == null ? RoomType == null ? 0 : RoomType.GuestMinQty : Room.GuestMinQty; }
        }

        /// <summary>
        /// Set from the selected room's LocationId whenever a room is picked or loaded, then copied
        /// into the header's POSId.
        /// </summary>
        private string POSId { get; set; }

        /// <summary>
        /// Set when the check-in already linked to the loaded booking is inactive. ValidateControls
        /// then blocks calculation and saving.
        /// </summary>
        private bool DisallowSave { get; set; }

        /// <summary>
        /// Key of the loaded booking document, written to the header as BookingDocumentPkId.
        /// </summary>
        private long? BookingPkId { get; set; }

        public string BookingDocumentNumber
        {
            get { return txtBookingInfo.Text; }
            set { txtBookingInfo.Text = value; }
            
        }

        /// <summary>
        /// The amount properties keep their value only as text. The getters parse with
        /// decimal.Parse under the current culture and throw on empty text, which is why
        /// ClearControls writes 0 into every one of them.
        /// </summary>
        private decimal RoomAmount
        {
            get { return decimal.Parse(txtRoomPrice.Text); }
            set { txtRoomPrice.Text = value + string.Empty; }
        }

        private decimal AdditionalBedAmount
        {
            get { return decimal.Parse(txtAdditionalBedPrice.Text); }
            set { txtAdditionalBedPrice.Text = value + string.Empty; }
        }

        private decimal CityTaxAmount
        {
            get { return decimal.Parse(txtCityTaxAmount.Text); }
            set { txtCityTaxAmount.Text = value + string.Empty; }
        }

        private decimal VatAmount
        {
            get { return decimal.Parse(txtVatAmount.Text); }
            set { txtVatAmount.Text = value + string.Empty; }
        }

        private decimal ServiceChargeAmount
        {
            get { return decimal.Parse(txtServiceChargeAmount.Text); }
            set { txtServiceChargeAmount.Text = value + string.Empty; }
        }

        private decimal TotalAmount
        {
            get { return decimal.Parse(txtTotalAmount.Text); }
            set { txtTotalAmount.Text = value + string.Empty; }
        }

        /// <summary>
        /// These amounts have no control of their own. CalcAmount resets the discount and
        /// service-charge figures to 0 before each pricing run.
        /// </summary>
        public decimal RoomServiceChargeAmount { get; set; }

        public decimal RoomDiscountAmount { get; set; }

        public decimal ServiceDiscountAmount { get; set; }
        
        public decimal CardDiscountAmount { get; set; }

        private decimal TotalVoucherAmount { get; set; }

        /// <summary>
        /// Assigned only in Add mode during CalcAmount, as the sum of the room service lines' base
        /// amounts.
        /// </summary>
        private decimal ServiceAmount { get; set; }
        
        private decimal HalfRoomAmount { get; set; }

        /// <summary>
        /// The same list object held in Models. FillControlByBookingDocument clears and refills it
        /// in place, so the saved list is the one that was filled.
        /// </summary>
        private List<CheckInGuestLine> CheckInGuestLines
        {
            get { return Models["CheckInGuestLine"] as List<CheckInGuestLine>; }
        }

        #endregion

        #region Contructor

        /// <summary>
        /// Turns document numbering on and copying off, and sets the layout name and document type
        /// that the base activity works with.
        /// </summary>
        public CheckInActivity()
        {
            LayoutName = "check_in";
            ActivityId = "CheckInDocument";

            DocumentType = "CheckInDocument";
            HasJournal = false;
            AllowCopy = false;
            UseDocumentNumbering = true;
        }

        #endregion

        #region Init Method

        /// <summary>
        /// Finds every control and attaches its handlers. Any failure here is shown to the user
        /// instead of crashing the activity. It also publishes FillControlAction, which is why it
        /// must run before a booking can be loaded.
        /// </summary>
        public override void InitControls()
        {
            try
            {
                base.InitControls();

                dteDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.dteDocumentDate);

                dteCheckInBeginDate = FindViewById<SmartDateEdit>(Resource.Id.dteCheckInBeginDate);
                // Changing either date recalculates the day count. The ActionInProgress check
                // skips this while a booking is being loaded, so the booking's own DayQty is kept
                // rather than being overwritten.
                dteCheckInBeginDate.EditValueChanged += delegate
                {
                    if (ActionInProgress) return;
                    try
                    {
                        ActionInProgress = true;
                        CalcDifferenceDays();
                    }
                    catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
                    finally { ActionInProgress = false; }
                };

                dteCheckInEndDate = FindViewById<SmartDateEdit>(Resource.Id.dteCheckInEndDate);
                dteCheckInEndDate.EditValueChanged += delegate
                {
                    if (ActionInProgress) return;
                    try
                    {
                        ActionInProgress = true;
                        CalcDifferenceDays();
                    }
                    catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
                    finally { ActionInProgress = false; }
                };

                beginTimePicker = FindViewById<SmartTimePicker>(Resource.Id.beginTimePicker);
                // Both time pickers start at the current time of day as TimeSpan text, for example
                // "14:05:33.1234567", until a booking supplies its own times.
                beginTimePicker.EditValue = DateTime.Now.TimeOfDay + string.Empty;

                endTimePicker = FindViewById<SmartTimePicker>(Resource.Id.endTimePicker);
                endTimePicker.EditValue = DateTime.Now.TimeOfDay + string.Empty;

                txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
                txtBookingInfo = FindViewById<SmartTextView>(Resource.Id.txtBookingInfo);
                imgBtnBooking = FindViewById<SmartImageButton>(Resource.Id.imgBtnBooking);
                // Opens the booking list with BookingDocumentListActivity.IsDirect set to false
                // first. The loading indicator closes as soon as StartActivity returns, not when
                // the list screen closes.
                imgBtnBooking.Click += delegate
                {
                    if (ActionInProgress)
                        return;

                    try
                    {
                        ActionInProgress = true;

                        UserInterfaceUtils.ShowLoading(this);

                        BookingDocumentListActivity.IsDirect = false;

                        ActivityUtils.StartActivity(typeof(BookingDocumentListActivity), this, null);
                    }
                    catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
                    finally
                    {
                        ActionInProgress = false;
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                imgBtnClear = FindViewById<SmartImageButton>(Resource.Id.imgBtnClear);
                // Unlike the other buttons, this one does not check ActionInProgress. It clears
                // IsFilled, so a new booking must be chosen before saving.
                imgBtnClear.Click += delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        IsFilled = false;
                        ClearControls();
                    }
                    catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
                    finally { UserInterfaceUtils.CloseLoading(); }
                };

                btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
                // The save steps must run in this order. IsFilled must be true, then CalcAmount
                // reprices from the current inputs, then FillModel builds the models from those
                // amounts, then SaveData sends them. A return inside the try still reaches
                // finally, so the flag is reset and the loading indicator closed.
                btnSave.Click += async delegate 
                {
                    if (ActionInProgress)
                        return;

                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        ActionInProgress = true;

                        // Without a loaded booking there are no guest lines or booking key to
                        // save.
                        if (!IsFilled)
                        {
                            UserInterfaceUtils.ShowNotificationWarning(this, "Захиалга сонгоно уу.", "Анхааруулга");
                            return;
                        }

                        await CalcAmount();
                        if (!IsAmountCalculated)
                            return;
                        FillModel();
                        if (!IsModelFilled)
                            return;
                        await SaveData();

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа.", "Амжилттай.");
                        Finish();
                    }
                    catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
                    finally
                    {
                        ActionInProgress = false;
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                btnCalcAmount = FindViewById<SmartButton>(Resource.Id.btnCalcAmount);
                // Runs only the pricing step, so the totals can be checked before saving. It is
                // guarded by IsFilled just like the save button.
                btnCalcAmount.Click += async delegate
                {
                    if (ActionInProgress)
                        return;

                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        ActionInProgress = true;

                        if (!IsFilled)
                        {
                            UserInterfaceUtils.ShowNotificationWarning(this, "Захиалга сонгоно уу.", "Анхааруулга");
                            return;
                        }

                        await CalcAmount();
                    }
                    catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
                    finally
                    {
                        ActionInProgress = false;
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                cdeRoomType = FindViewById<CodeEdit>(Resource.Id.cdeRoomType);
                cdeRoomType.SolmeVik.CodeEditId = "MobileRoomType";
                // Picking a room type empties the room lookup and limits it to rooms of that type.
                // For example, type key 5 gives the criteria "RoomTypePkId = 5". Key 0 gives no
                // filter.
                cdeRoomType.Filled += delegate
                {
                    cdeRoom.Clear();
                    cdeRoom.SolmeVik.Criteria = cdeRoomType.PkId == 0 ? string.Empty : $"RoomTypePkId = {cdeRoomType.PkId}";
                };
                cdeRoomType.Cleared += delegate
                {
                    cdeRoom.SolmeVik.Criteria = string.Empty;
                };

                cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
                cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
                // Picking a room sets POSId and selects the room's own type. It then recounts
                // guests and extra beds from the guest lines. The ActionInProgress guard skips all
                // of this while a booking is loading, and that loading code does the same work
                // itself.
                cdeRoom.Filled += delegate 
                {
                    if (ActionInProgress) return;
                    try
                    {
                        ActionInProgress = true;
                        if (Room == null)
                            return;

                        POSId = Room.LocationId;
                        
                        cdeRoomType.FillByPkId((long)Room.RoomTypePkId);

                        CheckBedAndGuestQty();
                    }
                    catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
                    finally { ActionInProgress = false; }
                };

                cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);
                cdeCustomer.SolmeVik.CodeEditId = "MobileFinanceCustomer";

                cdePriceChannel = FindViewById<CodeEdit>(Resource.Id.cdePriceChannel);
                cdePriceChannel.SolmeVik.CodeEditId = "MobilePriceChannel";

                chkIsHalfDay = FindViewById<CheckBox>(Resource.Id.chkIsHalfDay);
                chkIsDirectPayment = FindViewById<CheckBox>(Resource.Id.chkIsDirectPayment);

                txtSpendQty = FindViewById<SmartTextView>(Resource.Id.txtSpendQty);
                // Each quantity field opens a number picker dialog instead of a keyboard, so its
                // text stays a whole number.
                txtSpendQty.Click += TxtSpendQty_Click;

                txtGuestQty = FindViewById<SmartTextView>(Resource.Id.txtGuestQty);
                txtGuestQty.Click += TxtGuestQty_Click;

                txtChildQty = FindViewById<SmartTextView>(Resource.Id.txtChildQty);
                txtChildQty.Click += TxtChildQty_Click;

                txtAdditionalBed = FindViewById<SmartTextView>(Resource.Id.txtAdditionalBed);
                txtAdditionalBed.Click += TxtAdditionalBed_Click;

                txtRoomPrice = FindViewById<SmartTextView>(Resource.Id.txtRoomPrice);
                txtAdditionalBedPrice = FindViewById<SmartTextView>(Resource.Id.txtAdditionalBedPrice);
                txtCityTaxAmount = FindViewById<SmartTextView>(Resource.Id.txtCityTaxAmount);
                txtVatAmount = FindViewById<SmartTextView>(Resource.Id.txtVatAmount);
                txtServiceChargeAmount = FindViewById<SmartTextView>(Resource.Id.txtServiceChargeAmount);
                txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);

                // Published last, after every control it touches has been found.
                FillControlAction = FillControlByBookingDocument;
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
        }

        #endregion

        #region Base Override

        /// <summary>
        /// Registers one model per name. FillModel, SaveData, SetModel and the guest-count helpers
        /// index Models by exactly these keys, so a renamed key breaks them at run time.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            Models.Add("CheckInHeader", new CheckInHeader());
            
            Models.Add("CheckInGuestLine", new List<CheckInGuestLine>());

            Models.Add("MinibarLine", new List<MinibarLine>());

            Models.Add("RoomServiceLine", new List<RoomServiceLine>());

            Models.Add("SaleVoucherLine", new List<SaleVoucherLine>());

            Models.Add("PaymentHeader", new List<PaymentHeader>());
        }
        
        /// <summary>
        /// Loaded data arrives as List&lt;object&gt;. The header takes the list's first element,
        /// which throws if the list is empty. The line lists are cast to their element type, which
        /// throws InvalidCastException on a mismatch. Any other name, PaymentHeader included, goes
        /// to the base class.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "CheckInHeader")
                Models[modelName] = (model as List<object>)[0];
            else if (modelName == "CheckInGuestLine")
                Models[modelName] = (model as List<object>).Cast<CheckInGuestLine>().ToList();

            else if (modelName == "MinibarLine")
                Models[modelName] = (model as List<object>).Cast<MinibarLine>().ToList();

            else if (modelName == "RoomServiceLine")
                Models[modelName] = (model as List<object>).Cast<RoomServiceLine>().ToList();
            
            else if (modelName == "SaleVoucherLine")
                Models[modelName] = (model as List<object>).Cast<SaleVoucherLine>().ToList();

            else
                base.SetModel(modelName, model);
        }

        /// <summary>
        /// FillDocument and base.FillModel run outside the try, so their exceptions reach the save
        /// handler's catch. Everything after them is caught here and leaves IsModelFilled false,
        /// which makes the save handler stop.
        /// </summary>
        public override void FillModel()
        {
            FillDocument();
            base.FillModel();

            try
            {
                IsModelFilled = false;
                /* Fill CheckInHeader */
                CheckInHeader checkInHeader = (CheckInHeader)Models["CheckInHeader"];
                checkInHeader.DocumentPkId = PkId;
                checkInHeader.DocumentType = DocumentType;
                checkInHeader.DocumentNumber = DocumentNumber;
                checkInHeader.DocumentDate = DocumentDate;
                checkInHeader.DocumentDesc = "Гар утаснаас үүсгэсэн баримт";
                checkInHeader.BookingDocumentPkId = BookingPkId;
                checkInHeader.BookingDocumentNumber = BookingDocumentNumber;

                checkInHeader.CheckInDate = CheckInDate.Date;
                checkInHeader.CheckOutDate = CheckOutDate.Date;                
                checkInHeader.CheckInTime = beginTimePicker.EditValue;
                checkInHeader.CheckOutTime = endTimePicker.EditValue;
                // int.Parse throws when the quantity text is empty, so a cleared form cannot be
                // saved until the quantities are filled.
                checkInHeader.DayQty = int.Parse(txtSpendQty.Text);

                checkInHeader.CustomerPkId = cdeCustomer.GetPkId();
                checkInHeader.RoomTypePkId = RoomTypePkId;
                // Reads the selected room type object, which is null when no room type is picked.
                // The resulting exception is caught below.
                checkInHeader.RoomTypeItemId = RoomType.ItemId;

                checkInHeader.PricePolicePkId = PricePolicePkId;

                checkInHeader.GuestQty = int.Parse(txtGuestQty.Text);
                checkInHeader.ChildQty = int.Parse(txtChildQty.Text);
                checkInHeader.BedQty = 0;
                checkInHeader.DiscountType = "P";

                checkInHeader.RoomAmount = RoomAmount;
                checkInHeader.AddBedAmount = AdditionalBedAmount;
                checkInHeader.ServiceAmount = ServiceAmount;
                checkInHeader.VatAmount = VatAmount;
                checkInHeader.CityTaxAmount = CityTaxAmount;
                checkInHeader.RoomDiscountAmount = RoomDiscountAmount;
                checkInHeader.ServiceDiscountAmount = ServiceDiscountAmount;
                // The total discount is the sum of the room and service discounts. CalcAmount
                // reset both to 0 just before.
                checkInHeader.TotalDiscountAmount = RoomDiscountAmount + ServiceDiscountAmount;
                checkInHeader.RoomDiscountPercent = 0;
                checkInHeader.ServiceDiscountPercent = 0;

                checkInHeader.TotalAmount = TotalAmount;
                // Strips taxes from the total. For example, a total of 115, city tax 1 and VAT 10
                // gives 104.
                checkInHeader.TotalAmountNonVat = Math.Round(TotalAmount - CityTaxAmount - VatAmount, 2);
                // Adds the discounts back to get the pre-discount total. For example, a total of
                // 90 with a room discount of 10 gives 100.
                checkInHeader.BaseTotalAmount = TotalAmount + RoomDiscountAmount + ServiceDiscountAmount;
                checkInHeader.IsActive = EntityValue.YES;
                checkInHeader.HalfRoomAmount = HalfRoomAmount;
                
                checkInHeader.HasHalfRoomPrice = chkIsHalfDay.Checked ? EntityValue.YES : EntityValue.NO;
                checkInHeader.ReceiptionPkId = ApplicationController.CurrentUser.PkId;

                checkInHeader.CheckInNote = string.Empty;

                checkInHeader.ServiceChargeAmount = ServiceChargeAmount;
                checkInHeader.RoomServiceChargeAmount = RoomServiceChargeAmount;
                checkInHeader.ServiceChargePercent = 0;
                checkInHeader.RoomServiceChargePercent = 0;
                checkInHeader.IsHandByDiscount = EntityValue.NO;
                checkInHeader.DiscountTemplatePkId = 0;
                checkInHeader.CardDiscountAmount = 0;
                checkInHeader.POSId = POSId;

                // In Add mode a new header key is created on every call. The room is fixed here,
                // and the user and card fields are initialized.
                if (EntryMode == EntryMode.Add)
                {
                    checkInHeader.RoomPkId = checkInHeader.CurrentRoomPkId = cdeRoom.PkId;
                    checkInHeader.PkId = EntityUtils.CreateNewPkId();

                    checkInHeader.ReceiptionCheckInTime = DateTime.Now.ToString("HH:mm");
                    checkInHeader.CheckInUserPkId = ApplicationController.CurrentUser.PkId;
                    
                    checkInHeader.CardId = null;
                    checkInHeader.CardCustomerName = null;
                    checkInHeader.CardPassword = null;
                    checkInHeader.CardSearchType = null;
                }

                // CurrentRoomPkId always follows the current room selection. RoomPkId is assigned
                // only in Add mode above.
                checkInHeader.CurrentRoomPkId = cdeRoom.PkId;
                checkInHeader.Status = EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;

                /* CheckInGuestLine Model: the guests of a booking come with its document */
                foreach (var checkInGuestLine in CheckInGuestLines)
                {
                    // Ties every guest line to this activity's document key so it is saved under
                    // the new check-in.
                    checkInGuestLine.DocumentPkId = PkId;
                }

                /* RoomService Model */
                var roomServiceLines = Models["RoomServiceLine"] as List<RoomServiceLine>;
                foreach (var roomServiceLine in roomServiceLines)
                {
                    // Uses the header's RoomPkId and PkId, so this loop has to run after the
                    // header is filled.
                    roomServiceLine.RoomPkId = checkInHeader.RoomPkId;
                    roomServiceLine.CheckInHeaderPkId = checkInHeader.PkId;
                    roomServiceLine.DocumentDate = DocumentDate;
                }

                /* Fill Voucher Model */
                var saleVoucherLine = Models["SaleVoucherLine"] as List<SaleVoucherLine>;
                foreach (SaleVoucherLine voucher in saleVoucherLine)
                {
                    // Links each sale voucher line to the check-in header key set above.
                    voucher.CheckInHeaderPkId = checkInHeader.PkId;
                }
                IsModelFilled = true;
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
        }

        protected override void FillControls()
        {
            base.FillControls();
        }

        /// <summary>
        /// Resets every control to its default. The amounts are written as 0 so that their parsing
        /// getters keep working. The Models lists and BookingPkId are left as they are, and the
        /// next booking load replaces the guest list.
        /// </summary>
        public override void ClearControls()
        {
            try
            {
                base.ClearControls();
                dteDocumentDate.EditValue = DateTime.Now;
                txtDocumentNumber.Text = string.Empty;
                txtBookingInfo.Text = string.Empty;
                // The chained assignment gives both dates the same current moment, so the day
                // count works out to 0.
                dteCheckInBeginDate.EditValue = dteCheckInEndDate.EditValue = DateTime.Now;
                beginTimePicker.EditValue = endTimePicker.EditValue = DateTime.Now.TimeOfDay + string.Empty;
                txtSpendQty.Text = txtGuestQty.Text = txtChildQty.Text = txtAdditionalBed.Text = string.Empty;
                cdeRoomType.Clear();
                cdeRoom.Clear();
                cdeCustomer.Clear();
                cdePriceChannel.Clear();
                chkIsDirectPayment.Checked = chkIsHalfDay.Checked = false;
                TotalAmount =
                    ServiceChargeAmount =
                    VatAmount =
                    CityTaxAmount =
                    AdditionalBedAmount =
                    RoomAmount = 0;

                // Resetting these makes the form require a fresh booking and lifts any block left
                // by an inactive check-in.
                DisallowSave = false;
                IsFilled = false;
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
        }

        /// <summary>
        /// The form-level checks run only if the base validation passes. An inactive linked
        /// check-in gives one warning and stops there. Otherwise each failed check shows its own
        /// warning, so several can appear at once.
        /// </summary>
        public override bool ValidateControls()
        {
            var isValid = base.ValidateControls();

            if (isValid)
            {
                if (DisallowSave)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Зочин гарсан баримтыг засах боломжгүй!", "Анхааруулга");
                    isValid = false;
                }
                else
                {
                    // Whether a customer is required depends on the
                    // GeneralConfiguration.ChooseCustomerCheckIn setting.
                    if (GeneralConfiguration.ChooseCustomerCheckIn && !cdeCustomer.IsExists)
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, "Харилцагч сонгоогүй байна!", "Анхааруулга");
                        isValid = false;
                    }

                    // Skipped when no room is selected. int.Parse throws on empty guest text, and
                    // CalcAmount's catch then shows that error.
                    if (Room is RoomView && int.Parse(txtGuestQty.Text) > Room.GuestMaxQty)
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, "Зочны тоо өрөөний зочдын дээд хэмжээнээс их байж болохгүй!", "Анхааруулга");
                        isValid = false;
                    }

                    if (!cdeRoom.IsExists)
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, "Өрөө сонгоно уу.", "Анхааруулга");
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        #endregion

        #region Custom Method

        /// <summary>
        /// Bundles the document, header and every line list into one set and saves them in a single
        /// call. Failures are not caught here, so they reach the save handler's catch and Finish is
        /// never reached.
        /// </summary>
        async Task SaveData()
        {
            using (var businessLogic = new HotelMobileBusinessLogic())
            {
                var models = new GenericObjectSet();

                models.Set((Document)Models["Document"]);
                models.Set((CheckInHeader)Models["CheckInHeader"]);
                models.Set(CheckInGuestLines);
                models.Set(Models["MinibarLine"] as List<MinibarLine>);
                models.Set(Models["RoomServiceLine"] as List<RoomServiceLine>);
                models.Set(Models["SaleVoucherLine"] as List<SaleVoucherLine>);
                models.Set(Models["PaymentHeader"] as List<PaymentHeader>);

                await businessLogic.Save(models);
            }
        }

        /// <summary>
        /// An async void callback, so its caller cannot await it. Every error is therefore caught
        /// and shown inside this method. It refuses to run while another action holds
        /// ActionInProgress.
        /// </summary>
        private async void FillControlByBookingDocument(long documentPkId)
        {
            if (ActionInProgress)
                return;

            try
            {
                ActionInProgress = true;
                UserInterfaceUtils.ShowLoading(this);

                BookingHeader header = new BookingHeader();

                using(HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    // Only the first header returned for the booking is used.
                    var bookingTaskList = await businessLogic.GetBookingHeaderByDocumentPkId(documentPkId);

                    if (bookingTaskList != null && bookingTaskList.Count > 0)
                        header = bookingTaskList.FirstOrDefault();

                    var bookingGuestList = await businessLogic.GetBookingGuestLine(documentPkId);

                    // Cleared in place so that Models keeps the same list. Each booking guest line
                    // is copied into a new check-in guest line.
                    CheckInGuestLines.Clear();

                    foreach (BookingLine guest in bookingGuestList)
                    {
                        CheckInGuestLine checkInGuestLine = new CheckInGuestLine();

                        ReflectionUtils.CopyPropertyValues(guest, checkInGuestLine);

                        // The reception check-in and check-out times and the user keys are stamped
                        // with the current time and current user, not taken from the booking.
                        checkInGuestLine.ReceiptionCheckInTime = DateTime.Now.TimeOfDay.ToString();
                        checkInGuestLine.ReceiptionCheckOutTime = DateTime.Now.TimeOfDay.ToString();

                        checkInGuestLine.CheckInUserPkId = ApplicationController.CurrentUser.PkId;
                        checkInGuestLine.CheckOutUserPkId = ApplicationController.CurrentUser.PkId;

                        checkInGuestLine.GuestNote = string.Empty;
                        // Marked ADDED in Add mode and MODIFIED otherwise, matching the header
                        // status FillModel sets.
                        checkInGuestLine.Status = EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;
                        CheckInGuestLines.Add(checkInGuestLine);
                    }
                }

                if (header != null)
                {
                    BookingPkId = header.DocumentPkId;
                    dteDocumentDate.EditValue = header.DocumentDate;
                    txtDocumentNumber.Text = header.DocumentNumber;
                    txtBookingInfo.Text = header.DocumentNumber;
                    dteCheckInBeginDate.EditValue = header.CheckInDate;
                    dteCheckInEndDate.EditValue = header.CheckOutDate;
                    beginTimePicker.EditValue = header.CheckInTime;
                    endTimePicker.EditValue = header.CheckOutTime;
                    txtSpendQty.Text = header.DayQty + string.Empty;
                    txtGuestQty.Text = header.GuestQty + string.Empty;
                    txtChildQty.Text = header.ChildQty + string.Empty;

                    // Keys that are null, 0 or negative are not loaded, which leaves those lookups
                    // empty. The room type is filled before the room, because the room type's
                    // Filled handler empties and re-filters the room lookup.
                    if (header.RoomTypePkId.HasValue && header.RoomTypePkId > 0)
                        await cdeRoomType.FillByPkIdAsync((long)header.RoomTypePkId);

                    if (header.RoomPkId.HasValue && header.RoomPkId > 0)
                        await cdeRoom.FillByPkIdAsync((long)header.RoomPkId);

                    if (Room != null)
                        POSId = Room.LocationId;

                    // Recounts adults, children and extra beds from the guest lines. This replaces
                    // the guest and child counts just copied from the header.
                    CheckBedAndGuestQty();

                    if (header.CustomerPkId.HasValue && header.CustomerPkId > 0)
                        await cdeCustomer.FillByPkIdAsync((long)header.CustomerPkId);

                    if (header.PricePolicePkId.HasValue && header.PricePolicePkId > 0)
                        await cdePriceChannel.FillByPkIdAsync((long)header.PricePolicePkId);

                    // Overwrites the extra-bed count just derived from the guest lines with the
                    // header's BedAddAmount.
                    txtAdditionalBed.Text = header.BedAddAmount + string.Empty;
                    chkIsHalfDay.Checked = header.HasHalfRoomPrice == "Y";

                    // If a check-in already exists for this booking and is inactive, saving is
                    // blocked. A null result, meaning no existing check-in, leaves saving allowed.
                    var isActive = await CheckIsActive(header.DocumentPkId);

                    if (isActive == EntityStatus.NO)
                        DisallowSave = true;

                    // Reached only when the whole load succeeds, which is what lets the save and
                    // calculate buttons run.
                    IsFilled = true;
                }
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
            finally
            {
                ActionInProgress = false;
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Loads every check-in header and filters them in memory. It gives null when none
        /// references the booking, and throws InvalidOperationException from SingleOrDefault when
        /// more than one does.
        /// </summary>
        public async Task<string> CheckIsActive(long bookingDocumentPkId)
        {
            using (var businessLogic = new HotelMobileBusinessLogic())
            {
                var checkInHeaderList = await businessLogic.GetAll<CheckInHeader>("", "");
                var checkInHeader = checkInHeaderList.SingleOrDefault(a => a.BookingDocumentPkId == bookingDocumentPkId);

                if (checkInHeader == null)
                    return null;

                return checkInHeader.IsActive;
            }
        }

        /// <summary>
        /// Counts any line not marked as a child as a guest. For example, three lines with one
        /// child give "2" guests and "1" child.
        /// </summary>
        private void SetGuestValue()
        {
            var checkInGuestLines = (List<CheckInGuestLine>)Models["CheckInGuestLine"];

            txtGuestQty.Text = checkInGuestLines.Where(a => a.IsChild != EntityValue.YES).Count() + string.Empty;
            txtChildQty.Text = checkInGuestLines.Where(a => a.IsChild == EntityValue.YES).Count() + string.Empty;
        }

        /// <summary>
        /// Writes the extra-bed count and then the guest and child counts. It returns without
        /// changes if the guest list is absent.
        /// </summary>
        private void CheckBedAndGuestQty()
        {
            if ((Dictionary<string, object>)Models == null)
                return;

            var checkInGuestLines = (List<CheckInGuestLine>)Models["CheckInGuestLine"];

            if (checkInGuestLines == null)
                return;

            int additionalBedQty = checkInGuestLines.Count(a => a.HasAdditionalBed == EntityStatus.YES);
            txtAdditionalBed.Text = additionalBedQty + string.Empty;

            SetGuestValue();
        }
        
        /// <summary>
        /// Validates the form, then zeroes the discounts and service charges. It takes room pricing
        /// from the business logic and adds the base amounts of the room service lines. With those
        /// values zeroed, the amount is room total plus services minus TotalVoucherAmount; for
        /// example, 100 + 20 gives 120.
        /// </summary>
        private async Task CalcAmount()
        {
            try
            {
                IsAmountCalculated = false;
                if (!ValidateControls())
                    return;

                CheckBedAndGuestQty();

                string hasVatPayer = GeneralConfiguration.IsVatPayer;
                var isCityTaxPayer = GeneralConfiguration.IsCityTaxPayer;

                RoomDiscountAmount = ServiceDiscountAmount = CardDiscountAmount = ServiceChargeAmount = RoomServiceChargeAmount = 0;

                var roomAmounts = await CalcRoomAmount();
                // A null result means there is no guest list. IsAmountCalculated stays false and
                // saving stops.
                if (roomAmounts == null)
                    return;

                var serviceAmounts = ((List<RoomServiceLine>)Models["RoomServiceLine"]).Sum(x => x.BaseAmount);

                decimal amount = roomAmounts.TotalAmount + serviceAmounts + RoomServiceChargeAmount + ServiceChargeAmount -
                                 RoomDiscountAmount - ServiceDiscountAmount - CardDiscountAmount - TotalVoucherAmount;

                if (EntryMode == EntryMode.Add)
                    ServiceAmount = serviceAmounts;

                HalfRoomAmount = roomAmounts.HalfRoomAmount;
                RoomAmount = roomAmounts.RoomAmount;
                AdditionalBedAmount = roomAmounts.AdditionalBedAmount;

                // Both charges were zeroed above, so this stores their sum for FillModel to read.
                ServiceChargeAmount = RoomServiceChargeAmount + ServiceChargeAmount;
                // VAT for display is rounded to 2 places and forced to 0 when IsFreeVat is set.
                // TotalAmount below is computed by GetAmount, which takes its own VAT figure and
                // does not see this zeroing.
                decimal vat = BillUtils.GetVatAmount(amount, hasVatPayer, isCityTaxPayer, 2);
                if (GeneralConfiguration.IsFreeVat)
                    vat = 0;

                CityTaxAmount = BillUtils.GetCityTaxAmount(amount, vat, isCityTaxPayer, 2);
                VatAmount = vat;

                TotalAmount = ApplicationUtils.Round(GetAmount(amount, hasVatPayer, isCityTaxPayer), 2);
                IsAmountCalculated = true;
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
        }

        /// <summary>
        /// Passes only adults to the pricing call, both those with an extra bed and those added as
        /// extra persons. The half-day checkbox is sent as "Y" or "N".
        /// </summary>
        private async Task<CalculateAmountModel> CalcRoomAmount()
        {
            var checkInGuestLines = (List<CheckInGuestLine>)Models["CheckInGuestLine"];
            if (checkInGuestLines == null)
                return null;

            var isAddBed = checkInGuestLines.Where(a => a.HasAdditionalBed == EntityValue.YES && a.IsChild != EntityValue.YES).ToList();
            var isAddGuest = checkInGuestLines.Where(a => a.IsAddPerson == EntityValue.YES && a.IsChild != EntityValue.YES).ToList();

            var roomAmounts = await GetRoomTotalAmount(cdePriceChannel.GetPkId(), CheckInDate, CheckOutDate, 
                                                        Room, RoomType, isAddBed, isAddGuest,
                                                        chkIsHalfDay.Checked ? "Y" : "N");

            return roomAmounts;
        }

        /// <summary>
        /// A missing price policy key becomes 0. The room type key comes from the RoomTypePkId
        /// property, not from the roomType argument.
        /// </summary>
        private async Task<CalculateAmountModel> GetRoomTotalAmount(long? pricePolicePkId,
                                                        DateTime beginDate, DateTime endDate,
                                                        RoomView room, RoomType roomType, 
                                                        List<CheckInGuestLine> isAddBed, List<CheckInGuestLine> isAddGuest,
                                                        string hasHalfRoomPrice)
        {
            CalculateAmountModel model = new CalculateAmountModel();

            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                model = await businessLogic.GetRoomTotalAmount(pricePolicePkId ?? 0, beginDate,
                                                              endDate, RoomTypePkId, room, roomType, isAddBed,
                                                              isAddGuest, hasHalfRoomPrice);
            }

            return model;
        }

        /// <summary>
        /// Taxes are computed to 6 places, and BillUtils.ItemTaxCalcMethod decides what is added.
        /// For amount 100, VAT 10 and city tax 1, NOTVAT gives 111, WITHVAT gives 101, and any
        /// other method gives 100.
        /// </summary>
        private decimal GetAmount(decimal amount, string hasVat, string hasCityTax)
        {
            decimal vatAmount = BillUtils.GetVatAmount(amount, hasVat, hasCityTax, 6);
            decimal cityTaxAmount = BillUtils.GetCityTaxAmount(amount, vatAmount, hasCityTax, 6);

            string cityTaxMethod = BillUtils.ItemTaxCalcMethod;

            if (cityTaxMethod == ItemTaxMethod.NOTVAT)
            {
                return amount + vatAmount + cityTaxAmount;
            }
            else if (cityTaxMethod == ItemTaxMethod.WITHVAT)
            {
                return amount + cityTaxAmount;
            }
            else
            {
                return amount;
            }
        }

        /// <summary>
        /// Counts calendar days between the dates and ignores the times. For example, the 10th to
        /// the 13th gives 3. An end date before the start date gives a negative count.
        /// </summary>
        private void CalcDifferenceDays()
        {
            TimeSpan dayQty = new TimeSpan();

            dayQty = CheckOutDate.Date.Subtract(CheckInDate.Date);

            txtSpendQty.Text = dayQty.Days + string.Empty;
        }

        /// <summary>
        /// The loading indicator spans only the building of the dialog. Show does not wait for a
        /// choice, so the indicator closes at once.
        /// </summary>
        private void TxtChildQty_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                OnCreateDialog("Хүүхдийн тоо", txtChildQty);
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        private void TxtAdditionalBed_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                OnCreateDialog("Нэмэлт орны тоо", txtAdditionalBed);
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        private void TxtGuestQty_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                OnCreateDialog("Зочны тоо", txtGuestQty);
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        private void TxtSpendQty_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                OnCreateDialog("Хоногийн тоо", txtSpendQty);
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Алдаа"); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        /// <summary>
        /// Builds a 1 to 100 number picker that starts from the field's current number, or 1 when
        /// the field is empty. Because the minimum is 1, a count of 0 cannot be picked here.
        /// Non-numeric field text makes int.Parse throw, and the caller shows that error.
        /// </summary>
        public Dialog OnCreateDialog(string title, SmartTextView textView)
        {
            var builder = new AlertDialog.Builder(this);
            var inflater = LayoutInflater;
            var v = inflater.Inflate(Resource.Layout.number_picker, null);

            var titleNumberPicker = (SmartTextView)v.FindViewById(Resource.Id.titleNumberPicker);
            var numberPicker = (NumberPicker)v.FindViewById(Resource.Id.picker);
            titleNumberPicker.Text = title;
            titleNumberPicker.TextAlignment = TextAlignment.Center;

            numberPicker.MinValue = 1;
            numberPicker.MaxValue = 100;
            numberPicker.Value = !string.IsNullOrEmpty(textView.Text) ? int.Parse(textView.Text) : 1;        

            builder.SetView(v)
                  .SetPositiveButton("Сонгох", (sender, e) =>
                  {
                      // Only the positive button writes back to the field. Cancelling leaves the
                      // old text unchanged.
                      textView.Text = numberPicker.Value + string.Empty;
                  })
                  .SetNegativeButton("Болих", (sender, e) =>
                  {
                      builder.Dispose();
                  });

            builder.Create();
            // Show builds and displays the dialog and returns it. The click handlers ignore that
            // return value.
            return builder.Show();
        }

        #endregion
    }
}
