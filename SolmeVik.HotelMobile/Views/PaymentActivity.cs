/*
 * Android screen for taking a payment against a room's check-in, split into cash, bank and loan
 * amounts. Picking a room loads the outstanding Balance and the paid amount. Each amount is typed
 * in a pop-up dialog that writes into a read-only field, and that field's change handler shows the
 * matching cashier, bank or customer picker and recomputes the remaining amount. On save,
 * ValidateControls turns the three amounts into PaymentHeader rows under Models["PaymentHeader"]
 * and checks them, ValidateCheckIn checks the document date against the stay, and SaveData stores
 * the document and its rows in one call. The ActionInProgress flag, Balance and CheckInHeaderPkId
 * are shared across the handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile.Views
{
    /// <summary>
    /// The ConfigurationChanges flags make Android keep this activity alive on rotation,
    /// screen-size or keyboard changes, so typed amounts and loaded state are not lost by a
    /// restart.
    /// </summary>
    [Activity(Label = "Төлбөр төлөлт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class PaymentActivity : DocumentActivity
    {
        #region // Variables
        /// <summary>
        /// Every control field is bound in InitControls and stays null until then, so the
        /// properties below may be used only after InitControls has run.
        /// </summary>
        private SmartDateEdit dteDocumentDate;
        private SmartEditText txtDocumentNumber;
        private SmartEditText txtDocumentDesc;
        private SmartTextView txtPayAmount;
        private SmartTextView txtPaidAmount;
        private SmartTextView txtCashAmount;
        private SmartTextView txtBankAmount;
        private SmartTextView txtLoanAmount;
        private CodeEdit cdeRoom;
        private CodeEdit cdeCashier;
        private CodeEdit cdeBank;
        private CodeEdit cdeCustomer;
        private CheckBox chkIsPrePay;
        private LinearLayout llCashier;
        private LinearLayout llCustomer;
        private LinearLayout llBank;
        private SmartButton btnSave;

        #endregion

        #region // Prop
        /// <summary>
        /// Unboxing EditValue to DateTime throws if the date editor holds null, so a date must be
        /// set before this is read.
        /// </summary>
        public override DateTime DocumentDate { get { return (DateTime)dteDocumentDate.EditValue; } set { dteDocumentDate.EditValue = value; } }
        public override string DocumentNumber { get { return txtDocumentNumber.Text; } set { txtDocumentNumber.Text = value; } }
        public override string DocumentDesc { get { return txtDocumentDesc.Text; } set { txtDocumentDesc.Text = value; } }
        public long RoomPkId { get { return cdeRoom.PkId; } set { cdeRoom.FillByPkId(value); } }
        /// <summary>
        /// Empty text reads as zero. Any other text goes through decimal.Parse and throws
        /// FormatException if it cannot be parsed, so the setter's AmountToText output is what the
        /// getter parses back.
        /// </summary>
        public decimal PaymentBalance { get { return decimal.Parse((txtPayAmount.Text == String.Empty ? "0" : txtPayAmount.Text)); } set { txtPayAmount.Text = BusinessLogic.Tools.AmountToText(value); } }
        /// <summary>
        /// Unlike the neighbouring properties, empty text is not mapped to zero here.
        /// </summary>
        public decimal PaidAmount { get { return decimal.Parse(txtPaidAmount.Text); } set { txtPaidAmount.Text = BusinessLogic.Tools.AmountToText(value); } }
        /// <summary>
        /// The three tender amounts have no setters; they change only when the amount dialog or the
        /// room-clear handler writes the text views.
        /// </summary>
        public decimal CashAmount { get { return decimal.Parse((txtCashAmount.Text == String.Empty ? "0" : txtCashAmount.Text)); } }
        public decimal BankAmount { get { return decimal.Parse((txtBankAmount.Text == String.Empty ? "0" : txtBankAmount.Text)); } }
        public decimal LoanAmount { get { return decimal.Parse((txtLoanAmount.Text == String.Empty ? "0" : txtLoanAmount.Text)); } }
        /// <summary>
        /// Copied from the selected RoomView when a room is picked; null until then, and the
        /// lookups below send it to the business layer as 0.
        /// </summary>
        public long? CheckInHeaderPkId { get; set; }
        /// <summary>
        /// Outstanding amount loaded for the chosen room. It is the base for CalcAmount and the
        /// upper limit that ValidateControls allows the live rows to sum to.
        /// </summary>
        public decimal Balance { get; set; }
        #endregion


        #region // Init
        /// <summary>
        /// Only sets base-class flags and the layout name; controls are not available until
        /// InitControls.
        /// </summary>
        public PaymentActivity() : base()
        {
            this.LayoutName = "payment";
            ActivityId = "PaymentDocument";
            DocumentType = "PaymentDocument";
            HasJournal = true;
            AllowCopy = true;
            UseDocumentNumbering = true;
        }

        /// <summary>
        /// Binds the views, points each lookup editor at its data source and wires the handlers.
        /// The whole body sits in a try, so any failure while binding is shown as an error dialog
        /// instead of ending the activity.
        /// </summary>
        public override void InitControls()
        {
            try
            {
                base.InitControls();
                dteDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.dteDocumentDate);
                txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
                txtDocumentDesc = FindViewById<SmartEditText>(Resource.Id.txtDocumentDesc);
                llCashier = FindViewById<LinearLayout>(Resource.Id.llCashier);
                llCustomer = FindViewById<LinearLayout>(Resource.Id.llCustomer);
                llBank = FindViewById<LinearLayout>(Resource.Id.llBank);
                chkIsPrePay = FindViewById<CheckBox>(Resource.Id.chkIsPrePay);


                cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
                // The lookup editors choose their data by CodeEditId; the room editor is also
                // limited by the criteria string on the next line.
                cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
                cdeRoom.SolmeVik.Criteria = "RoomStatus = 'F'";
                cdeCashier = FindViewById<CodeEdit>(Resource.Id.cdeCashier);
                cdeCashier.SolmeVik.CodeEditId = "MobileUser";
                cdeBank = FindViewById<CodeEdit>(Resource.Id.cdeBank);
                cdeBank.SolmeVik.CodeEditId = "MobileBank";
                cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);
                cdeCustomer.SolmeVik.CodeEditId = "MobileFinanceCustomer";

                txtPayAmount = FindViewById<SmartTextView>(Resource.Id.txtPayAmount);
                txtPaidAmount = FindViewById<SmartTextView>(Resource.Id.txtPaidAmount);


                txtCashAmount = FindViewById<SmartTextView>(Resource.Id.txtCashAmount);
                // Tapping the read-only amount opens the dialog. The dialog is not modal, so the
                // loading indicator closes as soon as it is shown, and the chosen value arrives
                // later through the text view's AfterTextChanged.
                txtCashAmount.Click += delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        this.OnCreateDialog("Бэлнээр төлөх дүн", txtCashAmount);
                    }
                    catch(Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // Any amount shows the cashier row and focuses its picker, and an empty amount
                // hides it; both branches recompute the remaining amount. Example: Balance 100000,
                // cash 30000, bank empty and loan 20000 give PaymentBalance 100000 - 30000 - 0 -
                // 20000 = 50000.
                txtCashAmount.AfterTextChanged += delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        if (txtCashAmount.Text.Length > 0)
                        {
                            llCashier.Visibility = ViewStates.Visible;
                            cdeCashier.RequestFocus();

                            this.CalcAmount();
                        }
                        else
                        {
                            llCashier.Visibility = ViewStates.Gone;

                            this.CalcAmount();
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
                };

                txtBankAmount = FindViewById<SmartTextView>(Resource.Id.txtBankAmount);
                // Same dialog flow as cash, titled for the bank amount.
                txtBankAmount.Click += delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        this.OnCreateDialog("Банкаар төлөх дүн", txtBankAmount);
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // A bank amount reveals the bank picker, which ValidateControls requires whenever
                // BankAmount is above zero.
                txtBankAmount.AfterTextChanged += delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        if (txtBankAmount.Text.Length > 0)
                        {
                            llBank.Visibility = ViewStates.Visible;
                            cdeBank.RequestFocus();

                            this.CalcAmount();
                        }
                        else
                        {
                            llBank.Visibility = ViewStates.Gone;

                            this.CalcAmount();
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
                };

                txtLoanAmount = FindViewById<SmartTextView>(Resource.Id.txtLoanAmount);
                // Same dialog flow, titled for the loan amount.
                txtLoanAmount.Click += delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        this.OnCreateDialog("Зээлээр төлөх дүн", txtLoanAmount);
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // A loan amount reveals the customer picker, because loan rows need a CustomerPkId
                // to pass validation.
                txtLoanAmount.AfterTextChanged += delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        if (txtLoanAmount.Text.Length > 0)
                        {
                            llCustomer.Visibility = ViewStates.Visible;
                            cdeCustomer.RequestFocus();

                            this.CalcAmount();
                        }
                        else
                        {
                            llCustomer.Visibility = ViewStates.Gone;

                            this.CalcAmount();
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
                };

                // Ignored while a save runs. A selection that is not a RoomView returns before
                // anything changes; otherwise the check-in key is stored first, because
                // GetPaymentBalance and the later check-in lookups read it.
                cdeRoom.Filled += async (s, e) =>
                {
                    if (ActionInProgress) return;

                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        RoomView roomView = cdeRoom.GetSelectedObject() as RoomView;
                        if (roomView == null) return;

                        this.CheckInHeaderPkId = roomView.CheckInHeaderPkId;
                        await this.GetPaymentBalance();
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowWarning(this, ex.Message, "Анхааруулга");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // Clearing the tender fields fires their AfterTextChanged handlers, which hide the
                // pickers and run CalcAmount with the old Balance. Because txtPayAmount is cleared
                // last, the remaining amount ends up empty rather than equal to that Balance.
                // Balance and CheckInHeaderPkId keep their old values.
                cdeRoom.Cleared += (s, e) =>
                {
                    if (ActionInProgress) return;

                    try
                    {
                        txtPaidAmount.Text = String.Empty;
                        txtCashAmount.Text = String.Empty;
                        txtLoanAmount.Text = String.Empty;
                        txtBankAmount.Text = String.Empty;
                        txtPayAmount.Text = String.Empty;
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
                // ActionInProgress blocks re-entry from repeated taps while the awaits run, and it
                // also mutes the room handlers. The finally resets the flag and the loading
                // indicator on every path, including the early returns.
                btnSave.Click += async (a, b) =>
                {
                    if (ActionInProgress) return;
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        ActionInProgress = true;

                        // Besides checking input, ValidateControls rebuilds the PaymentHeader rows
                        // through FillPaymentHeader, so it has to run before SaveData reads
                        // Models["PaymentHeader"].
                        if (ValidateControls() == false) return;

                        // A non-empty message means the check-in is missing or the document date
                        // lies outside the stay, and the save stops there.
                        string error = await ValidateCheckIn();
                        if (String.IsNullOrEmpty(error) == false)
                        {
                            UserInterfaceUtils.ShowWarning(this, await ValidateCheckIn(), "Анхааруулга");
                            return;
                        }

                        FillDocument();

                        await SaveData();

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа.", "Амжилттай.");
                        // The activity closes only after a successful save; any exception keeps it
                        // open with the error shown.
                        this.Finish();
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
        #endregion

        #region // Data
        /// <summary>
        /// Registers the list that SetModel, FillPayment, FillPaymentHeader, ValidateControls and
        /// SaveData all read under the same key.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            Models.Add("PaymentHeader", new List<PaymentHeader>());
        }

        /// <summary>
        /// Loaded payment rows arrive as List&lt;object&gt;. Cast throws InvalidCastException if
        /// any element is not a PaymentHeader, and any other model name is left to the base class.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "PaymentHeader")
            {
                Models[modelName] = (model as List<object>).Cast<PaymentHeader>().ToList();
                return;
            }

            base.SetModel(modelName, model);
        }
        #endregion

        #region // Controls

        public override void FillModel()
        {
            base.FillModel();
        }

        protected override void FillControls()
        {
            base.FillControls();

        }

        public override void ClearControls()
        {
            base.ClearControls();

        }

        /// <summary>
        /// The base result is computed first, but FillPaymentHeader still runs, so the rows match
        /// the current inputs whatever the base decided. The tax check runs only when the base
        /// passed. All other checks add to one message, and any message shown sets the result to
        /// false.
        /// </summary>
        public override bool ValidateControls()
        {
            bool result = base.ValidateControls();

            FillPaymentHeader();

            List<PaymentHeader> tempList = (Models["PaymentHeader"] as List<PaymentHeader>);

            var errorMessage = String.Empty;

            if (result == true)
            {
                // A row flagged with TaxStatus YES blocks the edit whatever its Status, including
                // rows about to be deleted.
                if (tempList.Exists(a => a.TaxStatus == EntityValue.YES) == true)
                {
                    result = false;
                    UserInterfaceUtils.ShowNotificationWarning(this, "НӨАТУС илгээгдэсэн баримт засах боломжгүй!", "Анхааруулга");
                }
            }

            // Rows marked DELETED are left out of the sums, so clearing every amount gives zero
            // and moves focus to the cash field.
            if (tempList.Where(a => a.Status != EntityStatus.DELETED).Sum(a => a.Amount) == 0)
            {
                errorMessage += "Дүн оруулаагүй байна!\n";
                this.txtCashAmount.RequestFocus();
            }
            
            // Paying exactly the balance is allowed. Example: Balance 50000 with cash 30000 and
            // bank 25000 gives 55000, which is rejected.
            if (Balance < tempList.Where(a => a.Status != EntityStatus.DELETED).Sum(a => a.Amount))
            {
                errorMessage += $"Төлөх дүнгээс илүү төлөх боломжгүй!\n";
            }

            if (!this.cdeRoom.IsExists)
            {
                errorMessage += "Өрөө сонгоогүй байна!\n";
                this.cdeRoom.RequestFocus();
            }

            // GetValueOrDefault treats a null BankPkId the same as 0, so either counts as missing
            // on a live bank row.
            if (tempList.Count(a => a.BankPkId.GetValueOrDefault() == 0 && a.Status != EntityStatus.DELETED && a.PaymentType == "B") > 0)
            {
                errorMessage += $"Банк тодорхойгүй мөр байна!\n";
            }

            if(tempList.Count(a => a.CustomerPkId.GetValueOrDefault() == 0 && a.Status != EntityStatus.DELETED && a.PaymentType == "E") > 0)
            {
                errorMessage += $"Зээлийн харилцагч сонгоогүй байна!\n";
            }

            if (tempList.Count(a => a.CashierPkId.GetValueOrDefault() == 0 && a.Status != EntityStatus.DELETED && a.PaymentType == "C") > 0)
            {
                errorMessage += $"Касс сонгоогүй байна!\n";
            }

            if (string.IsNullOrEmpty(this.txtDocumentDesc.Text.Trim()))
            {
                errorMessage += "Гүйлгээний утга хоосон байж болохгүй!\n";
            }

            if (string.IsNullOrEmpty(this.txtDocumentNumber.Text.Trim()))
            {
                errorMessage += "Баримтын дугаар оруулна уу!\n";
            }

            // Checks the picker itself, next to the row check above, because the bank key is
            // copied into the row only when a positive bank amount exists.
            if(this.BankAmount > 0 && !cdeBank.IsExists)
            {
                errorMessage += $"Банк сонгоно уу!\n";
            }

            if(this.LoanAmount > 0 && !cdeCustomer.IsExists)
            {
                errorMessage += $"Зээлийн харилцагч сонгоно уу!\n";
            }

            if (!String.IsNullOrEmpty(errorMessage))
            {
                UserInterfaceUtils.ShowWarning(this, errorMessage, "Анхааруулга");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Keeps at most one row per payment type (C cash, E loan, B bank) by having FillPayment
        /// reuse or create it. Then it stamps the shared document, room and rate fields on every
        /// row in the list, DELETED rows included. Exceptions are shown and swallowed, so
        /// validation carries on with whatever state the list reached.
        /// </summary>
        private void FillPaymentHeader()
        {
            try
            {
                // Cash passes the cashier key by name and leaves the customer key null. The loan
                // call passes the customer key in position, so it lands in customerPkId and the
                // cashier stays null.
                this.FillPayment("C", decimal.Parse((txtCashAmount.Text == String.Empty ? "0" : txtCashAmount.Text)), decimal.Parse((txtCashAmount.Text == String.Empty ? "0" : txtCashAmount.Text)), null, cdeCashier.GetPkId());
                this.FillPayment("E", decimal.Parse((txtLoanAmount.Text == String.Empty ? "0" : txtLoanAmount.Text)), decimal.Parse((txtLoanAmount.Text == String.Empty ? "0" : txtLoanAmount.Text)), cdeCustomer.GetPkId());
                // FillPayment has no bank parameter and returns null for a zero amount, so
                // BankPkId is set only on a live bank row.
                var bank = this.FillPayment("B", this.BankAmount, this.BankAmount);
                if (bank != null) bank.BankPkId = cdeBank.GetPkId();

                var list = this.Models["PaymentHeader"] as List<PaymentHeader>;
                list.Where(a => a.Status != EntityStatus.DELETED && a.PaymentType == "B").ToList().ForEach(a =>
                {
                    // Rebuilds Amount from AmountFC at a rate of 1. The "0" prefix still parses,
                    // so an AmountFC of 25000 becomes "025000" and then 25000.
                    a.Amount = decimal.Parse("0" + a.AmountFC.ToString()) * decimal.Parse("0" + 1.ToString());
                });

                if (list != null && list.Count > 0)
                {
                    foreach (PaymentHeader model in list)
                    {
                        model.DocumentPkId = this.PkId;
                        model.DocumentDate = this.DocumentDate;
                        model.DocumentNumber = this.DocumentNumber;
                        model.DocumentDesc = this.DocumentDesc;
                        model.DocumentType = this.DocumentType;
                        model.BookingDocumentPkId = 0;
                        // A missing or zero check-in key is stored as null, not as 0.
                        model.CheckInHeaderPkId = (this.CheckInHeaderPkId ?? 0) == 0 ? null : this.CheckInHeaderPkId;
                        model.RoomPkId = this.cdeRoom.GetPkId();
                        model.RoomId = this.cdeRoom.GetId();
                        model.BookingDocumentNumber = null;
                        // Every row, bank and loan included, records the cashier picker's key as
                        // ReceiptionPkId.
                        model.ReceiptionPkId = this.cdeCashier.PkId;
                        model.CurrencyPkId = 1;
                        model.Rate = 1;
                        // Each row's PaidAmount is the tender amount of its own type; an unknown
                        // type gets 0.
                        model.PaidAmount = model.PaymentType == "C" ? this.CashAmount : model.PaymentType == "B" ? this.BankAmount : model.PaymentType == "E" ? this.LoanAmount : 0;
                        model.PaymentBalance = decimal.Parse(this.txtPayAmount.Text);
                        model.PaymentSelection = "M";

                        model.IsPrePay = (this.chkIsPrePay.Checked ? EntityValue.YES : EntityValue.NO);
                        // ADDED and DELETED rows keep their status, and every other row becomes
                        // MODIFIED so that it is written again on save.
                        model.Status = (model.Status == EntityStatus.ADDED || model.Status == EntityStatus.DELETED) ? model.Status : EntityStatus.MODIFIED;
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Finds the first row of the given type. Its status becomes DELETED when the amount is
        /// zero, ADDED when it was ADDED or DELETED, and MODIFIED otherwise. Example: a loaded cash
        /// row whose amount is cleared becomes DELETED and null is returned; typing 5000 later
        /// turns it back to ADDED. A negative amount marks an existing row MODIFIED but returns
        /// before its amounts change.
        /// </summary>
        private PaymentHeader FillPayment(string type, decimal amountFc, decimal amount, long? customerPkId = null, long? cashierPkId = null)
        {
            PaymentHeader model = null;

            model = ((Models["PaymentHeader"] as List<PaymentHeader>).Where(a => a.PaymentType == type)).ToList().FirstOrDefault();
            if(model != null)
            {
                model.Status = (amountFc == 0 ? EntityStatus.DELETED : (model.Status == EntityStatus.ADDED || model.Status == EntityStatus.DELETED ? EntityStatus.ADDED : EntityStatus.MODIFIED));
            }

            if (amountFc <= 0)
            {
                return null;
            }


            // A new row gets a fresh key from EntityUtils.CreateNewPkId, starts as ADDED and is
            // appended to the shared list, so later calls for the same type find it.
            if (model == null)
            {
                model = new PaymentHeader
                {
                    PkId = EntityUtils.CreateNewPkId(),
                    Status = EntityStatus.ADDED,
                    DocumentPkId = this.PkId,
                    PaymentType = type
                };

                (Models["PaymentHeader"] as List<PaymentHeader>).Add(model);
            }

            model.Amount = amount;
            model.AmountFC = amountFc;
            // Both keys are overwritten on every call, so a row carries only the key its caller
            // passed and the other one stays null.
            model.CustomerPkId = customerPkId;
            model.CashierPkId = cashierPkId;

            return model;
        }

        /// <summary>
        /// Empty tender fields count as zero. The result can go negative when the tenders exceed
        /// Balance, and it is shown through the PaymentBalance setter.
        /// </summary>
        private void CalcAmount()
        {
            PaymentBalance = Balance - CashAmount - BankAmount - LoanAmount;
        }
        #endregion

        /// <summary>
        /// Builds a dialog that edits one amount field. The current text is reformatted to prefill
        /// the editor. The positive button writes the reformatted amount, or empty text, back to
        /// the field. The negative button clears the field, and the field's AfterTextChanged then
        /// hides the matching picker and recalculates.
        /// </summary>
        public Dialog OnCreateDialog(string title, SmartTextView textView)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            LayoutInflater inflater = LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.dialog_payment, null);

            SmartTextView tvTitle = (SmartTextView)view.FindViewById(Resource.Id.txtTitle);
            SmartEditText txtAmount = (SmartEditText)view.FindViewById(Resource.Id.txtAmount);

            tvTitle.Text = title;
            tvTitle.SetTypeface(null, TypefaceStyle.Bold);
            tvTitle.TextAlignment = TextAlignment.Center;

            // The prefill runs the field's text through decimal.Parse, so the text must be
            // parseable, or empty.
            txtAmount.Text = (!string.IsNullOrEmpty(textView.Text) ? SolmeVik.HotelMobile.BusinessLogic.Tools.AmountToText(decimal.Parse(textView.Text)) : string.Empty);

            builder.SetView(view).SetPositiveButton("Оруулах", new EventHandler<DialogClickEventArgs>((object sender, DialogClickEventArgs e) =>
            {
                textView.Text = (!string.IsNullOrEmpty(txtAmount.Text) ? SolmeVik.HotelMobile.BusinessLogic.Tools.AmountToText(decimal.Parse(txtAmount.Text)) : string.Empty);
            })
            ).SetNegativeButton("Болих", new EventHandler<DialogClickEventArgs>((object sender, DialogClickEventArgs e) =>
            {
                textView.Text = string.Empty;

                builder.Dispose();
            })
            );

            builder.Create();
            // Show builds and displays the dialog and returns it without waiting for a button.
            return builder.Show();
        }

        #region // Document
        /// <summary>
        /// Asks for the totals of the current check-in with booking key 0 and the selected room. A
        /// null answer leaves every field unchanged. Otherwise Balance becomes the validation
        /// limit, and the remaining amount restarts from the full balance. Exceptions are shown
        /// here and do not reach the room handler's catch.
        /// </summary>
        private async Task GetPaymentBalance()
        {
            try
            {
                var payAmount = await this.GetPayAmount(this.CheckInHeaderPkId, 0);
                if (payAmount == null) return;

                this.Balance = payAmount.Balance;
                this.PaymentBalance = payAmount.Balance;
                this.PaidAmount = payAmount.PaidAmount;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Loads every check-in header through GetAll with empty arguments and filters in memory.
        /// SingleOrDefault gives null when nothing matches, which includes a null
        /// CheckInHeaderPkId, and throws if two headers share the key.
        /// </summary>
        private async Task<CheckInHeader> GetPaymentCheckInHeader()
        {
            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                var allCheckInList = await businessLogic.GetAll<CheckInHeader>("", "");
                var checkInHeader = allCheckInList.SingleOrDefault(a => a.PkId == this.CheckInHeaderPkId);

                return checkInHeader;
            }
        }

        private async Task<SolmeVik.HotelMobile.Entity.BusinessModel.PaidPaymentModel> GetPayAmount(long? checkInHeaderPkId, long? bookingDocumentPkId)
        {
            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                // Missing keys are sent as 0 together with the room picker's current key.
                var list = await businessLogic.GetPaidAmount((checkInHeaderPkId ?? 0), (bookingDocumentPkId ?? 0), this.RoomPkId);
                return list;
            }
        }

        /// <summary>
        /// Returns null when an active check-in's stay contains the document date, with both ends
        /// included. Otherwise it returns that check-in's CheckOutDate, or the document date when
        /// no active check-in matches. The document date is cut to midnight, but the stay dates are
        /// compared with their time parts, so a check-in time later than midnight rejects a payment
        /// dated on the arrival day.
        /// </summary>
        private async Task<DateTime?> CheckPaymentDate(long? checkInHeaderPkId)
        {
            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                var date = DocumentDate.Date;

                var allCheckInList = await businessLogic.GetAll<CheckInHeader>("", "");
                var checkInHeader = allCheckInList.SingleOrDefault(a => a.PkId == checkInHeaderPkId && a.IsActive == EntityValue.YES);

                if (checkInHeader != null && checkInHeader.CheckInDate <= date && checkInHeader.CheckOutDate >= date) return null;
                else return checkInHeader?.CheckOutDate ?? date;
            }
        }

        private async Task<CheckInHeader> GetCheckInHeader(long checkInHeaderPkId)
        {
            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                var allCheckInList = await businessLogic.GetAll<CheckInHeader>("", "");
                var checkInHeader = allCheckInList.SingleOrDefault(a => a.PkId == checkInHeaderPkId);

                return checkInHeader;
            }
        }

        private async Task<List<PaymentHeader>> GetPaymentHeader(long checkInHeaderPkId, long documentPkId)
        {
            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                var allPaymentList = await businessLogic.GetAll<PaymentHeader>("", "");
                var paymentList = allPaymentList.Where(a => a.CheckInHeaderPkId == checkInHeaderPkId && a.DocumentPkId != documentPkId).ToList();

                return paymentList;
            }
        }

        /// <summary>
        /// An empty string means the payment may go ahead. Any other text is a warning for the
        /// user: one for a missing check-in, and one for a document date outside the stay that also
        /// shows both stay dates as yyyy/MM/dd.
        /// </summary>
        private async Task<String> ValidateCheckIn()
        {
            var checkInHeader = await this.GetPaymentCheckInHeader();
            var result = string.Empty;

            if (checkInHeader == null || checkInHeader.PkId <= 0)
            {
                result = "Сул өрөөнд төлбөр төлж болохгүй!";
                return result;
            }

            if (checkInHeader.PkId > 0)
            {
                var paymentDate = await this.CheckPaymentDate(checkInHeader.PkId);

                if (paymentDate != null)
                {
                    result = String.Format("Төлбөр төлөлтийн огноо зочны орсон огноо, гарах огнооны хооронд байх ёстой! Орох огноо: {0}, гарах огноо: {1}", checkInHeader.CheckInDate.ToString("yyyy/MM/dd"), checkInHeader.CheckOutDate.ToString("yyyy/MM/dd"));
                }
                return result;
            }

            return null;
        }
        #endregion

        #region//Save

        /// <summary>
        /// Puts the document model and the full PaymentHeader list, DELETED rows included, into one
        /// GenericObjectSet and hands it to a single Save call.
        /// </summary>
        private async Task SaveData()
        {
            try
            {
                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    GenericObjectSet objectSet = new GenericObjectSet();
                    // Models["Document"] must hold a Document entity, otherwise the cast throws
                    // InvalidCastException before anything is saved.
                    objectSet.Set((SolmeVik.HotelMobile.Entity.Document)this.Models["Document"]);
                    objectSet.Set(this.Models["PaymentHeader"] as List<PaymentHeader>);

                    await businessLogic.Save(objectSet);
                }
            }
            catch (Exception e)
            {
                // A bare throw keeps the original stack trace; the save button's handler shows the
                // error, and the activity stays open.
                throw;
            }
        }
        #endregion
    }
}
