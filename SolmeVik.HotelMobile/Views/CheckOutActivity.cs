/*
 * Runs the hotel check-out screen for a single room. Picking a room in the room code edit fires
 * its Filled handler, which clears the screen and calls LoadDataAsync. That method fetches the
 * check-out data from HotelMobileBusinessLogic into the shared Models dictionary and then copies
 * the header dates and amounts into the controls. The calculate button reloads the same way with
 * EntityStatus.YES. The save button validates and then writes the displayed amounts back into the
 * header through FillModel. The ActionInProgress flag keeps the async handlers from overlapping,
 * and PrepareDataSource must register the three model keys before any handler indexes Models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile.Views
{
    /// <summary>
    /// ConfigurationChanges makes the activity handle rotation, keyboard and screen-size changes
    /// itself instead of being recreated, so the loaded Models and field values survive those
    /// changes.
    /// </summary>
    [Activity(Label = "Зочин гаргах", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class CheckOutActivity : DocumentActivity
    {
        #region Поле
        SmartDateEdit dteDocumentDate;
        SmartDateEdit dteCheckInBeginDate;
        SmartDateEdit dteCheckInEndDate;
        SmartEditText txtDocumentNumber;
        /// <summary>
        /// Room picker. Its PkId is the RoomPkId sent to every business-logic call, and its Filled
        /// and Cleared events drive loading and clearing.
        /// </summary>
        SolmeVik.Droid.UI.CodeEdit cdeRoom;
        CheckBox chkHasHalfRoomPrice;
        CheckBox chkBillToExprense;
        SmartButton btnSave;
        SmartButton btnCalcAmount;
        SmartButton btnPayPayment;
        SmartTextView txtRoomPrice;
        SmartTextView txtServiceAmt;
        SmartTextView txtCityTaxAmount;
        SmartTextView txtVatAmount;
        SmartTextView txtServiceChargeAmount;
        SmartTextView txtTotalAmount;
        SmartTextView txtPaidAmount;
        SmartTextView txtPayBalance;

        /// <summary>
        /// When true, ValidateControls rejects the document with a warning even if the base checks
        /// pass.
        /// </summary>
        bool DisAllowSave { get; set; }
        #endregion

        #region Property
        /// <summary>
        /// Copied from GeneralConfiguration in PrepareDataSource, together with VatPercent and
        /// UsePricePolice.
        /// </summary>
        public decimal CityTaxPercent { get; set; }
        public decimal VatPercent { get; set; }
        public bool UsePricePolice { get; set; }

        public override DateTime DocumentDate
        {
            // Unboxes EditValue, so this throws if the date editor holds null or a value that is
            // not a DateTime.
            get { return (DateTime)dteDocumentDate.EditValue; }
            set { dteDocumentDate.EditValue = value; }
        }

        public override string DocumentNumber
        {
            get { return txtDocumentNumber.Text; }
            set { txtDocumentNumber.Text = value; }
        }

        public long RoomPkId
        {
            get { return cdeRoom.PkId; }
            set { cdeRoom.FillByPkId(value); }
        }

        /// <summary>
        /// Maps the checkbox to EntityValue.YES or NO. GetCheckOutInfo passes this string to the
        /// server, so the half-day choice shapes the amounts it returns.
        /// </summary>
        public string HasHalfRoomPrice
        {
            get { return chkHasHalfRoomPrice.Checked ? EntityValue.YES : EntityValue.NO; }
            set { chkHasHalfRoomPrice.Checked = (value == EntityValue.YES); }
        }

        /// <summary>
        /// The getter reads the checkbox. GetCheckOutInfo sends this value to the server alongside
        /// HasHalfRoomPrice.
        /// </summary>
        public string IsExpense
        {
            get { return chkBillToExprense.Checked ? EntityValue.YES : EntityValue.NO; }
            set
            {

            }
        }

        bool BillToExpense { get; set; }
        /// <summary>
        /// Balance still to pay, set in FillSumAmountsAsync as header total minus paid amount;
        /// ValidatePayment checks it before saving.
        /// </summary>
        public decimal PayAmount { get; set; }
        /// <summary>
        /// Copied from header.HalfRoomAmount on every amount refresh and written back into the
        /// header by FillModel.
        /// </summary>
        public decimal HalfRoomPrice { get; set; }
        /// <summary>
        /// Set to 100 or 0 by the expense checkbox handler (as is ServiceDiscountPercent) and
        /// stored on the header in FillModel.
        /// </summary>
        decimal RoomDiscountPercent { get; set; }
        decimal ServiceDiscountPercent { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Configures the base document activity: the layout to inflate, the activity and document
        /// identifiers, copying allowed, no journal, and automatic document numbering.
        /// </summary>
        public CheckOutActivity()
        {
            LayoutName = "check_out";
            ActivityId = "CheckOutDocument";
            DocumentType = "CheckOutDocument";
            HasJournal = false;
            AllowCopy = true;
            UseDocumentNumbering = true;
        }
        #endregion

        #region Event
        /// <summary>
        /// Calls the base first, then looks up every view and wires the handlers. The whole body is
        /// inside try, so a missing view id shows an error dialog instead of ending the activity.
        /// </summary>
        public override void InitControls()
        {
            try
            {
                base.InitControls();

                dteDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.dteDocumentDate);
                dteCheckInBeginDate = FindViewById<SmartDateEdit>(Resource.Id.dteCheckInBeginDate);
                dteCheckInEndDate = FindViewById<SmartDateEdit>(Resource.Id.dteCheckInEndDate);
                txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
                cdeRoom = FindViewById<SolmeVik.Droid.UI.CodeEdit>(Resource.Id.cdeRoom);
                // CodeEditId selects the lookup the picker uses, and Criteria restricts which
                // rooms it offers.
                cdeRoom.CodeEditId = "MobileRoom";
                cdeRoom.Criteria = "RoomStatus = 'F'";
                chkHasHalfRoomPrice = FindViewById<CheckBox>(Resource.Id.chkHasHalfRoomPrice);
                chkBillToExprense = FindViewById<CheckBox>(Resource.Id.chkBillToExprense);
                txtRoomPrice = FindViewById<SmartTextView>(Resource.Id.txtRoomPrice);
                txtServiceAmt = FindViewById<SmartTextView>(Resource.Id.txtServiceAmt);
                txtCityTaxAmount = FindViewById<SmartTextView>(Resource.Id.txtCityTaxAmount);
                txtVatAmount = FindViewById<SmartTextView>(Resource.Id.txtVatAmount);
                txtServiceChargeAmount = FindViewById<SmartTextView>(Resource.Id.txtServiceChargeAmount);
                txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
                txtPaidAmount = FindViewById<SmartTextView>(Resource.Id.txtPaidAmount);
                txtPayBalance = FindViewById<SmartTextView>(Resource.Id.txtPayBalance);
                btnCalcAmount = FindViewById<SmartButton>(Resource.Id.btnCalcAmount);
                btnPayPayment = FindViewById<SmartButton>(Resource.Id.btnPayPayment);
                btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);

                // Ignored while another action runs. Clearing before the load means a failed load
                // leaves zeros on screen instead of the previous room's figures.
                cdeRoom.Filled += async (s, e) =>
                {
                    if (ActionInProgress)
                    {
                        return;
                    }

                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        ActionInProgress = true;

                        Clear();
                        // EntityStatus.NO marks a plain load, while the calculate button passes
                        // YES. The value goes unchanged to the server call in GetCheckOutInfo.
                        await LoadDataAsync(EntityStatus.NO);
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        // Runs on success, error or early return, so the flag and the loading
                        // dialog are always reset.
                        ActionInProgress = false;
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // Resets only the on-screen fields; the Models entries from the last load stay in
                // place.
                cdeRoom.Cleared += (s, e) =>
                {
                    try
                    {
                        Clear();
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                // Mirrors the checkbox into the loaded header. Setting Checked from code also
                // raises this event (FillHeader, ClearHeader), and the null check covers a screen
                // with no header loaded yet.
                chkHasHalfRoomPrice.CheckedChange += (s, e) =>
                {
                    try
                    {
                        CheckInHeader header = (CheckInHeader)Models["CheckInHeader"];
                        if (header == null)
                        {
                            return;
                        }

                        header.HasHalfRoomPrice = chkHasHalfRoomPrice.Checked ? EntityValue.YES : EntityValue.NO;
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };


                // Checking the box sets percent-type discounting at 100 percent for both room and
                // service; unchecking resets both percents to 0 but leaves DiscountType unchanged.
                chkBillToExprense.CheckedChange += (s, e) =>
                {
                    try
                    {
                        CheckInHeader header = (CheckInHeader)Models["CheckInHeader"];
                        header.IsExpense = chkBillToExprense.Checked ? EntityValue.YES : EntityValue.NO;

                        if (chkBillToExprense.Checked)
                        {
                            header.DiscountType = "P";
                            RoomDiscountPercent = 100;
                            ServiceDiscountPercent = 100;
                        }
                        else
                        {
                            RoomDiscountPercent = 0;
                            ServiceDiscountPercent = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                // Recalculates for the selected room. The early return when no room exists still
                // passes through finally, so the flag and the loading dialog are reset.
                btnCalcAmount.Click += async (s, e) =>
                {
                    if (ActionInProgress)
                    {
                        return;
                    }

                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        ActionInProgress = true;

                        if (!cdeRoom.IsExists)
                        {
                            return;
                        }

                        await LoadDataAsync(EntityStatus.YES);

                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        ActionInProgress = false;
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // Validate shows its own warnings. FillModel runs only when both expense and
                // payment checks return no message.
                btnSave.Click += async(s, e) =>
                {
                    if (ActionInProgress)
                    {
                        return;
                    }

                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        ActionInProgress = true;

                        if (await Validate())
                        {
                            FillModel();
                        }
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        ActionInProgress = false;
                        UserInterfaceUtils.CloseLoading();
                    }
                };
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Registers the three model keys that the handlers, GetCheckOutInfo and the validators
        /// read by name, and snapshots the tax and price-policy settings.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            Models.Add("CheckInHeader", new CheckInHeader());
            Models.Add("CheckInGuestLine", new List<CheckInGuestLine>());
            Models.Add("SaleVoucherLine", new List<SaleVoucherLine>());
            CityTaxPercent = GeneralConfiguration.CityTaxPercent;
            VatPercent = GeneralConfiguration.VatPercent;
            UsePricePolice = GeneralConfiguration.UsePricePolice;
        }

        /// <summary>
        /// The header arrives as a List&lt;object&gt;, and only its first element is kept, so an
        /// empty list throws. Guest lines are converted to a typed list, and any other model goes
        /// to the base class.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "CheckInHeader")
            {
                Models[modelName] = (model as List<object>)[0];
            }
            else if (modelName == "CheckInGuestLine")
            {
                Models[modelName] = (model as List<object>).Cast<CheckInGuestLine>().ToList();
            }
            else
            {
                base.SetModel(modelName, model);
            }            
        }

        /// <summary>
        /// When no guest line is still active, the stay is closed: the header becomes inactive and
        /// all amounts are parsed back from the displayed texts. Otherwise only TotalAmount is
        /// updated, from the balance. Parse errors are shown, not rethrown.
        /// </summary>
        public override void FillModel()
        {
            try
            {
                base.FillModel();

                var list = Models["CheckInGuestLine"] as List<CheckInGuestLine>;
                // Guests whose IsActive is YES are still staying; an empty result means everyone
                // has checked out.
                List<CheckInGuestLine> activeList = list.Where(a => a.IsActive == EntityStatus.YES).ToList();

                CheckInHeader header = (CheckInHeader)Models["CheckInHeader"];
                if (activeList.Count() == 0)
                {
                    header.IsActive = EntityStatus.NO;
                    header.TotalAmount = decimal.Parse(txtTotalAmount.Text);
                    // Net of VAT and city tax, rounded to two places; for example a total of
                    // 118000 with VAT 10000 and city tax 1000 gives 107000.
                    header.TotalAmountNonVat = Math.Round(decimal.Parse(txtTotalAmount.Text) - decimal.Parse(txtVatAmount.Text) - decimal.Parse(txtCityTaxAmount.Text), 2);
                    header.BaseTotalAmount = decimal.Parse(txtTotalAmount.Text);
                    header.CityTaxAmount = decimal.Parse(txtCityTaxAmount.Text);
                    header.VatAmount = decimal.Parse(txtVatAmount.Text);
                    header.RoomAmount = decimal.Parse(txtRoomPrice.Text);
                    header.ServiceAmount = decimal.Parse(txtServiceAmt.Text);
                    header.HalfRoomAmount = HalfRoomPrice;
                    header.TotalDiscountAmount = decimal.Zero;
                    header.RoomDiscountPercent = RoomDiscountPercent;
                    header.ServiceDiscountPercent = ServiceDiscountPercent;
                    // Check-out time is the device clock formatted as hours and minutes, and the
                    // check-out user is the signed-in user.
                    header.ReceiptionCheckOutTime = DateTime.Now.ToString("HH:mm");
                    header.CheckOutUserPkId = ApplicationController.CurrentUser.PkId;
                    header.CheckOutNote = string.Empty;
                    header.ServiceChargeAmount = decimal.Parse(txtServiceChargeAmount.Text);
                    header.RoomServiceChargeAmount = decimal.Zero;
                    header.IsHandByDiscount = EntityValue.NO;
                }
                else
                {
                    // The leading "0" lets an empty balance text parse as zero; for example ""
                    // becomes "0", and "50000" becomes "050000", which is 50000.
                    header.TotalAmount = decimal.Parse("0" + txtPayBalance.Text);
                }

                // Set in both branches, so every save marks the header as modified with percent
                // discounting.
                header.DiscountType = "P";
                header.Status = EntityStatus.MODIFIED;

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Adds nothing to the base; the controls are filled instead by FillHeader and
        /// FillSumAmountsAsync after a load.
        /// </summary>
        protected override void FillControls()
        {
            base.FillControls();
        }

        /// <summary>
        /// Clears the room picker, then the dates, checkboxes and amount texts. Errors are shown
        /// rather than thrown.
        /// </summary>
        public override void ClearControls()
        {
            try
            {
                base.ClearControls();

                cdeRoom.Clear();
                Clear();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// The DisAllowSave warning appears only when the base validation has already passed, so
        /// the user sees one problem at a time.
        /// </summary>
        public override bool ValidateControls()
        {
            var isValid = base.ValidateControls();
            if (isValid && DisAllowSave)
            {
                UserInterfaceUtils.ShowWarning(this, "Зочин гарсан баримтыг засах боломжгүй!\n");
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Fire-and-forget wrapper that callers cannot await; errors are handled inside
        /// LoadDataAsync.
        /// </summary>
        public async void LoadData(string isCalc)
        {
            await LoadDataAsync(isCalc);
        }

        /// <summary>
        /// The order matters: GetCheckOutInfo replaces the Models entries, and FillHeader and
        /// FillSumAmountsAsync then read the new header. Errors are shown here and not rethrown, so
        /// the calling handler's catch never sees them.
        /// </summary>
        async Task LoadDataAsync(string isCalc)
        {
            try
            {
                await GetCheckOutInfo(isCalc);

                FillHeader();
                await FillSumAmountsAsync(isCalc);

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Runs both checks even when the first one fails, showing each non-empty message in its
        /// own warning, and returns false if either failed.
        /// </summary>
        async Task<bool> Validate()
        {
            bool isValid = true;
            string str = string.Empty;
            
            str = await ValidateExpense();
            if (!string.IsNullOrEmpty(str))
            {
                UserInterfaceUtils.ShowWarning(this, str);
                isValid = false;
            }

            str = ValidatePayment(PayAmount);
            if (!string.IsNullOrEmpty(str))
            {
                UserInterfaceUtils.ShowWarning(this, str);
                isValid = false;
            }

            return isValid;
        }


        /// <summary>
        /// The stay dates show only their date part, while the document date keeps the full
        /// check-out time. Setting the checkboxes raises their CheckedChange handlers, which write
        /// the same values back into the header.
        /// </summary>
        void FillHeader()
        {
            try
            {
                CheckInHeader header = (CheckInHeader)Models["CheckInHeader"];
                dteCheckInBeginDate.EditValue = header.CheckInDate.Date;
                dteCheckInEndDate.EditValue = header.CheckOutDate.Date;
                dteDocumentDate.EditValue = header.CheckOutDate;
                chkHasHalfRoomPrice.Checked = header.HasHalfRoomPrice == EntityValue.YES;
                chkBillToExprense.Checked = header.IsExpense == EntityValue.YES;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Fire-and-forget wrapper around FillSumAmountsAsync.
        /// </summary>
        async void FillSumAmounts(string isCalc)
        {
            await FillSumAmountsAsync(isCalc);
        }

        /// <summary>
        /// Zeros the amounts first, so a missing header leaves a zeroed screen. The rest comes from
        /// the header plus the paid amount fetched from the server.
        /// </summary>
        async Task FillSumAmountsAsync(string isCalc)
        {
            try
            {
                ClearNumAmount();

                CheckInHeader header = (CheckInHeader)Models["CheckInHeader"];

                if (header == null)
                {
                    return;
                }

                HalfRoomPrice = header.HalfRoomAmount;

                decimal paidAmount = await GetCheckOutPaidAmount(header.PkId, header.CheckInDate, header.CheckOutDate);
                txtPaidAmount.Text = Tools.AmountToText(paidAmount);

                txtTotalAmount.Text = Tools.AmountToText(header.TotalAmount);
                // For example, a total of 150000 with 100000 already paid leaves a balance of
                // 50000.
                PayAmount = header.TotalAmount - paidAmount;
                txtPayBalance.Text = Tools.AmountToText(PayAmount);
                // Room price includes the extra-bed amount, and the service-charge text below adds
                // the room service charge to the general one.
                txtRoomPrice.Text = Tools.AmountToText(header.RoomAmount + header.AddBedAmount);
                txtServiceAmt.Text = Tools.AmountToText(header.ServiceAmount);

                decimal vatAmount = header.VatAmount;
                txtVatAmount.Text = Tools.AmountToText(vatAmount);

                txtCityTaxAmount.Text = Tools.AmountToText(header.CityTaxAmount);

                txtServiceChargeAmount.Text = Tools.AmountToText(header.ServiceChargeAmount + header.RoomServiceChargeAmount);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Does nothing when no room is selected. Sends the room, the half-day and expense flags,
        /// the calculation mode and the current sale voucher lines to the server, and receives
        /// lists of objects keyed by model name.
        /// </summary>
        async Task GetCheckOutInfo(string isCalc)
        {
            try
            {
                using (HotelMobileBusinessLogic bll = new HotelMobileBusinessLogic())
                {
                    if (RoomPkId <= 0)
                    {
                        return;
                    }

                    var models = await bll.GetCheckOutInfo(RoomPkId,
                                                    HasHalfRoomPrice,
                                                    0,
                                                    0,
                                                    "",
                                                    0,
                                                    isCalc,
                                                    Models["SaleVoucherLine"] as List<SaleVoucherLine>,
                                                    IsExpense);

                    // SingleOrDefault yields null when no header is returned and throws if more
                    // than one is.
                    var header = ((List<object>)models["CheckInHeader"]).Cast<CheckInHeader>().SingleOrDefault();
                    var gLines = ((List<object>)models["CheckInGuestLine"]).Cast<CheckInGuestLine>().ToList();
                    var slLines = ((List<object>)models["SaleVoucherLine"]).Cast<SaleVoucherLine>().ToList();

                    // IsCheckOut is the inverse of IsActive, and ValidatePayment counts the lines
                    // with IsCheckOut equal to NO.
                    foreach (var gLine in gLines)
                    {
                        if (gLine.IsActive == EntityStatus.NO)
                        {
                            gLine.IsCheckOut = EntityStatus.YES;
                        }
                        else
                        {
                            gLine.IsCheckOut = EntityStatus.NO;
                        }
                    }

                    // When nothing came back, the previously loaded models are kept.
                    if (header == null && gLines.Count() == 0)
                    {
                        return;
                    }

                    Models["CheckInGuestLine"] = gLines;
                    Models["CheckInHeader"] = header;
                    Models["SaleVoucherLine"] = slLines;
                    // Binds the activity's document key to the check-in document, which the base
                    // class presumably uses when saving.
                    PkId = header.DocumentPkId;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Resets the dates, checkboxes and amounts on screen but leaves Models untouched.
        /// </summary>
        void Clear()
        {
            ClearHeader();
            ClearNumAmount();
        }

        void ClearHeader()
        {
            // Unchecking the boxes raises their handlers, which write NO into the loaded header
            // and reset the discount percents to 0.
            dteCheckInBeginDate.EditValue = DateTime.Now;
            dteCheckInEndDate.EditValue = DateTime.Now;
            chkHasHalfRoomPrice.Checked = false;
            chkBillToExprense.Checked = false;
        }

        /// <summary>
        /// Resets PayAmount and six amount texts to "0"; FillSumAmountsAsync overwrites the room
        /// price and service texts on the next load.
        /// </summary>
        void ClearNumAmount()
        {
            PayAmount = decimal.Zero;
            txtCityTaxAmount.Text = "0";
            txtVatAmount.Text = "0";
            txtServiceChargeAmount.Text = "0";
            txtTotalAmount.Text = "0";
            txtPaidAmount.Text = "0";
            txtPayBalance.Text = "0";
        }

        /// <summary>
        /// Applies only when the header is billed to expense. Any Restaurant service with a
        /// positive total blocks expense billing. An empty string means no objection.
        /// </summary>
        async Task<string> ValidateExpense()
        {
            string result = string.Empty;
            var header = Models["CheckInHeader"] as CheckInHeader;

            if (header.IsExpense == EntityValue.YES)
            {
                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    var itemList = await businessLogic.GetServiceAmountList(header.PkId, "");
                    
                    if (itemList != null && itemList.Count > 0)
                    { 
                        if (itemList.Exists(a => a.TotalAmount > 0 && a.ServiceType == "Restaurant"))
                        {
                            result = "Рестораны үйлчилгээ авсан тул зардал руу бичих боломжгүй байна.";
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects every failed rule into one newline-separated message: an unpaid balance when no
        /// guest remains, guest dates outside the stay, negative day counts, a document date
        /// outside the stay, and room and half-room amounts both zero. For example, a stay from day
        /// 1 to day 5 with a guest leaving on day 6 fails the date rule.
        /// </summary>
        string ValidatePayment(decimal payAmount)
        {
            string result = string.Empty;
            var gLine = Models["CheckInGuestLine"] as List<CheckInGuestLine>;
            var header = Models["CheckInHeader"] as CheckInHeader;

            // Counts guests still staying; zero means the room is being fully closed, so any
            // non-zero balance blocks saving.
            int gCount = gLine.Where(a => a.IsCheckOut == EntityStatus.NO).Count();
            if (gCount == 0 && payAmount != 0)
            {
                result = "Төлбөрийн үлдэгдэлтэй байна!\n";
            }

            if (gLine.Any(a => a.CheckInDate.Date < header.CheckInDate.Date || a.CheckOutDate.Date > header.CheckOutDate.Date))
            {
                result += "Зочны орох огноо, гарах огноо зөрчилтэй байна!\n";
            }

            if (gLine.Any(a => a.DayQty < 0))
            {
                result += "Зочны хоногийн тоо 0-ээс бага байж болохгүй!\n";
            }


            if (header.CheckInDate.Date > DocumentDate.Date || header.CheckOutDate.Date < DocumentDate.Date)
            {
                result += "Баримтын огноо зөрчилтэй байна!\n";
            }

            if (header.HalfRoomAmount == 0 && header.RoomAmount == 0)
            {
                result += "Өрөөний үнэ болон хагас өдрийн хоёулаа 0 байж болохгүй!\n";                
            }

            return result;
        }

        /// <summary>
        /// Asks the server for the amount already paid for this room and stay, using the current
        /// RoomPkId plus the header key and stay dates, and disposes the business-logic object
        /// afterwards.
        /// </summary>
        public async Task<decimal> GetCheckOutPaidAmount(long checkInHeaderPkId, DateTime checkInDate, DateTime checkOutDate)
        {
            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                decimal paidAmount = await businessLogic.GetCheckOutPaidAmount(RoomPkId, checkInHeaderPkId, checkInDate, checkOutDate);

                return paidAmount;
            }
        }
        #endregion
    }
}
