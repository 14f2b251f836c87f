/*
 * Runs a portrait Android screen for entering one retail sale in three tabs: a header with date,
 * number, description and optional customer and seller, an item list of sale lines, and a payment
 * list of cash, bank, loan and discount rows. The Models dictionary is the shared state, keyed
 * "SaleHeader", "SaleLine", "SalePaymentLine", "InventoryHeader" and "InventoryLine", and the two
 * list fields point at the same list objects as their Models entries. Each change to items or
 * payments is followed by RefreshDiscount, RefreshData, RefreshPaymentData and RefreshPayAmount,
 * which rebuild the discount row, the totals and the amount still to pay. Saving runs in a fixed
 * order: Save validates, FillModel copies controls into the header, payment lines and inventory
 * out lines, an optional stock check and an optional tax-payer screen follow, and SaveSale posts
 * everything, prints the bill and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using ZXing.Mobile;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.RetailMobile.Entity.Interfaces;

namespace SolmeVik.RetailMobile
{
    /// <summary>
    /// Борлуулалтын баримт
    /// </summary>
    [Activity(Label = "Борлуулалтын баримт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SaleDocumentMobileActivity : DocumentActivity, IAdapterActionButtonListener
    {
        /// <summary>
        /// FillControls hides this button when a stored document is shown, so the save path starts
        /// only from a screen that was cleared for a new entry.
        /// </summary>
        private SmartButton btnSave;
        private Button btnAddNewItem;

        // item
        private SmartTextView txtItemTotalAmount;
        /// <summary>
        /// These item totals are rewritten by RefreshData from sums over listSaleLine after every
        /// change; the quantity goes through Tools.QtyToText and the amounts through
        /// Tools.AmountToText.
        /// </summary>
        private SmartTextView txtItemTotalQty;
        private SmartTextView txtItemDiscount;
        private SmartTextView txtItemPayAmount;
        private SmartTextView txtItemTotalCityTax;
        private SmartTextView txtItemTotalVat;

        /// <summary>
        /// Shows the rounded BaseAmount total of all lines; the cash dialog handler parses this
        /// text back with decimal.Parse to work out change, so it must stay in a number format that
        /// decimal.Parse accepts.
        /// </summary>
        private SmartTextView txtTotalAmount;
        /// <summary>
        /// Written by RefreshPayAmount and FillControls; FillPaymentLines parses this text to split
        /// the cash line into kept amount and change.
        /// </summary>
        private SmartTextView txtChangeAmount;
        /// <summary>
        /// Written by RefreshPayAmount and clamped at zero; Save parses it and refuses to continue
        /// while it is above zero.
        /// </summary>
        private SmartTextView txtPayAmount; // төлөх дүн

        private SmartTextView txtSeller; // борлуулагч
        private SmartTextView txtSaleCustomer; // харилцагч

        public static SaleDocumentMobileActivity SaleDocument { get; private set; }

        public static List<SaleLine> SaleLines { get; }

        ///<summary>
        ///Огноо
        ///</summary>
        private SmartDateEdit dteDocumentDate;

        ///<summary>
        ///Дугаар
        ///</summary>
        private SmartEditText txtDocumentNumber;

        ///<summary>
        ///Нэмэлт тайлбар
        ///</summary>
        private SmartEditText txtDocumentDesc;

        ///<summary>
        ///Тоо хэмжээ
        ///</summary>
        private SmartEditText etQty;

        ///<summary>
        ///И-баримт татдаг эсэх
        ///</summary>
        private CheckBox chkHasEbarimt;

        // табууд
        private SmartTabView sfTabView;

        // табын контентууд
        private LinearLayout llSaleHeader;
        private LinearLayout llSaleItem;
        private LinearLayout llSalePayment;

        // төлбөрт
        private LinearLayout llCash;
        private LinearLayout llBank;
        private LinearLayout llLoan;
        private LinearLayout llDiscount;

        // талбаруд
        private CodeEdit cdeSaleCustomer; // харилцагч
        private CodeEdit cdeSeller; // борлуулагч

        // list view-s
        private SmartListView lvSaleLine;
        private SmartListView lvSalePaymentLine;

        /// <summary>
        /// Same list object as Models["SaleLine"] after BindDataSources, so lines added or removed
        /// here are the ones FillModel, Save and SaveSale see.
        /// </summary>
        private List<SaleLine> listSaleLine; // барааны мөр
        /// <summary>
        /// Set from Models["SalePaymentLine"] by BindDataSources and re-read by RefreshPaymentData;
        /// it holds the display-only DISCOUNT and LOANCUSTOMER rows as well as real payments.
        /// </summary>
        private List<SalePaymentLine> listSalePaymentLine; // төлбөрийн мөр

        /// <summary>
        /// Rebuilt by SetSelectedItem and then notified by RefreshData; this screen is registered
        /// as its action-button listener so row buttons reach OnButtonClickListener.
        /// </summary>
        private SaleItemAdapter itemAdapter;
        private SalePaymentAdapter paymentAdapter;

        /// <summary>
        /// The dialogs are kept in fields because their Closed handlers read the entered amounts
        /// and confirmation flags back from these fields.
        /// </summary>
        private PaymentCashDialog paymentCashDialog;
        private PaymentLoanDialog paymentLoanDialog;
        private PaymentBankDialog paymentBankDialog;

        private ItemDiscountDialog itemDiscountDialog;

        /// <summary>
        /// Reloaded from the business logic each time the bank panel is tapped and handed to the
        /// bank dialog.
        /// </summary>
        private List<BankPaymentModel> bankPaymentList;

        /// <summary>
        /// Overwritten by GetMaterials for each sale line in FillSaleInventory; a null or empty
        /// list means the item itself is taken out of stock rather than its materials.
        /// </summary>
        private List<ItemView> MaterialItems; // орц материал

        /// <summary>
        /// Set by the customer code edit events and by the loan dialog, and written into the
        /// header's CustomerPkId and CustomerName by FillModel.
        /// </summary>
        private long? LoanCustomerPkId; // Зээл авах харилцагчийн дотоод түлхүүр
        private string LoanCustomerName; // Зээл авах харилцагчийн нэр
        

        /// <summary>
        /// These identifiers go to the base DocumentActivity; DocumentType is also stamped onto the
        /// sale header and every inventory out line built in FillSaleInventory.
        /// </summary>
        public SaleDocumentMobileActivity()
        {
            LayoutName = "sale_document";
            ActivityId = "SaleDocumentMobile";
            DocumentType = "Sale";
        }

        /// <summary>
        ///     Огноо
        /// </summary>
        public override DateTime DocumentDate
        {
            // GetDocumentNumber takes the date part of this value to fetch the headers already
            // saved for that day.
            get { return dteDocumentDate.DateTime; }
            set { dteDocumentDate.EditValue = value; }
        }

        /// <summary>
        ///     Бичилтийн дугаар
        /// </summary>
        public override string DocumentNumber
        {
            // FillModel converts a non-empty number with Convert.ToInt64 into BillNumber, so
            // anything other than digits throws there and Save shows the error.
            get { return txtDocumentNumber.Text; }
            set { txtDocumentNumber.Text = value; }
        }

        /// <summary>
        ///     Нэмэлт тайлбар
        /// </summary>
        public override string DocumentDesc
        {
            get { return txtDocumentDesc.Text; }
            set { txtDocumentDesc.Text = value; }
        }

        /// <summary>
        ///     Контрол цонхыг үүсгэх функц
        /// </summary>
        public override void InitControls()
        {
            // Looks up every view, builds the three tabs, shows optional fields according to
            // configuration and permission, and wires the click and lookup events.
            base.InitControls();

            // When the configuration check fails the activity is asked to finish, but the rest of
            // this method still runs in the same call.
            if(!RetailMobileUtils.CheckConfiguration(this))
            {
                Finish();
            }

            //content layouts
            llSaleHeader = FindViewById<LinearLayout>(Resource.Id.llSaleHeader);
            sfTabView = FindViewById<SmartTabView>(Resource.Id.sfTabView);
            dteDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.dteDocumentDate);
            txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
            txtDocumentDesc = FindViewById<SmartEditText>(Resource.Id.txtDocumentDesc);
            cdeSaleCustomer = FindViewById<CodeEdit>(Resource.Id.cdeSaleCustomer);
            cdeSeller = FindViewById<CodeEdit>(Resource.Id.cdeSeller);
            txtSeller = FindViewById<SmartTextView>(Resource.Id.lblSellerCode);
            txtSaleCustomer = FindViewById<SmartTextView>(Resource.Id.lblCustomerName);

            // Each code edit gets its lookup identifier here, ahead of the FillByPkId and GetPkId
            // calls made on it elsewhere in this class.
            cdeSaleCustomer.SolmeVik.CodeEditId = "MobileCustomer";
            cdeSeller.SolmeVik.CodeEditId = "MobileSeller";

            llSaleItem = FindViewById<LinearLayout>(Resource.Id.llSaleItem);
            lvSaleLine = FindViewById<SmartListView>(Resource.Id.lvSaleLine);
            btnAddNewItem = FindViewById<Button>(Resource.Id.btnAdd);
            txtItemTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtItemTotalAmount);
            txtItemTotalQty = FindViewById<SmartTextView>(Resource.Id.txtItemTotalQty);
            txtItemDiscount = FindViewById<SmartTextView>(Resource.Id.txtItemDiscount);
            txtItemPayAmount = FindViewById<SmartTextView>(Resource.Id.txtItemPayAmount);
            txtItemTotalCityTax = FindViewById<SmartTextView>(Resource.Id.txtItemTotalCityTax);
            txtItemTotalVat = FindViewById<SmartTextView>(Resource.Id.txtItemTotalVat);
            ImageButton btnPlus = FindViewById<ImageButton>(Resource.Id.btnPlus);
            ImageButton btnMinus = FindViewById<ImageButton>(Resource.Id.btnMinus);
            etQty = FindViewById<SmartEditText>(Resource.Id.etQty);
            chkHasEbarimt = FindViewById<CheckBox>(Resource.Id.chkHasEbarimt);

            llSalePayment = FindViewById<LinearLayout>(Resource.Id.llSalePayment);
            lvSalePaymentLine = FindViewById<SmartListView>(Resource.Id.lvPaymentLine);
            llCash = FindViewById<LinearLayout>(Resource.Id.llCash);
            llBank = FindViewById<LinearLayout>(Resource.Id.llBank);
            llLoan = FindViewById<LinearLayout>(Resource.Id.llLoan);
            llDiscount = FindViewById<LinearLayout>(Resource.Id.llDiscount);
            txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
            txtChangeAmount = FindViewById<SmartTextView>(Resource.Id.txtChangeAmount);
            txtPayAmount = FindViewById<SmartTextView>(Resource.Id.txtPayAmount);

            //buttons
            btnSave = FindViewById<SmartButton>(Resource.Id.save);
            btnSave.SetBackgroundTint("@color/light_green");

            //add tabviews
            sfTabView.AddTabView("Борлуулалт", llSaleHeader);
            sfTabView.AddTabView("Бараа", llSaleItem);
            sfTabView.AddTabView("Төлбөр төлөлт", llSalePayment);

            // Customer and seller fields stay hidden unless the matching configuration flag is
            // set; with the flag set, Save also demands a chosen value.
            if(Tools.UseCustomer)
            {
                cdeSaleCustomer.Visibility = txtSaleCustomer.Visibility = ViewStates.Visible;
            }
            if(Tools.UseSeller)
            {
                cdeSeller.Visibility = txtSeller.Visibility = ViewStates.Visible;
            }

            // The whole-document discount panel only appears for users holding the IsUseDiscount
            // permission on this activity.
            if(ApplicationUtils.HasPermission("SaleDocumentMobile", "IsUseDiscount"))
            {
                llDiscount.Visibility = ViewStates.Visible;
            }
            else
            {
                llDiscount.Visibility = ViewStates.Gone;
            }

            //register event
            btnAddNewItem.Click += BtnAddNewItem_Click;
            btnSave.Click += BtnSave_Click;
            llCash.Click += LinearLayoutCash_Click;
            llBank.Click += LinearLayoutBank_Click;
            llLoan.Click += LinearLayoutLoan_Click;
            llDiscount.Click += LinearLayoutDiscount_Click;
            cdeSaleCustomer.Filled += CdeSaleCustomer_Filled;
            cdeSaleCustomer.Cleared += CdeSaleCustomer_Cleared;
        }

        /// <summary>
        ///     Контрол дээр өгөгдөл бөглөх
        /// </summary>
        /// <param name="dataSources"></param>
        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            // Takes the list straight from Models rather than copying it, which keeps the field
            // and the model entry as the same object.
            listSaleLine = Models["SaleLine"] as List<SaleLine>;
            itemAdapter = new SaleItemAdapter(this, listSaleLine, null);
            lvSaleLine.Adapter = itemAdapter;
            itemAdapter.SetActionButtonListener(this);

            listSalePaymentLine = Models["SalePaymentLine"] as List<SalePaymentLine>;
            // Labels the bank, loan and cash lines that came from storage before the adapter is
            // created, so they display with names and formatted values.
            FillPaymentAdapter(listSalePaymentLine);
            paymentAdapter = new SalePaymentAdapter(this, listSalePaymentLine, null);
            lvSalePaymentLine.Adapter = paymentAdapter;

            // Both refreshes are needed on load: RefreshData fills the item totals and
            // RefreshPayAmount the remaining and change amounts from the loaded payments.
            this.RefreshData();
            this.RefreshPayAmount();
        }

        /// <summary>
        ///     Контрол дээрх өгөгдлүүдийг цэвэрлэх
        /// </summary>
        public override void ClearControls()
        {
            // Resets the screen for a new document: a default description, the header tab, zero
            // amounts, then a new number.
            base.ClearControls();

            DocumentDesc = "Гар утаснаас үүсгэсэн баримт";

            sfTabView.SelectedIndex = 0;

            txtChangeAmount.Text = txtPayAmount.Text = txtTotalAmount.Text = "0";

            // GetDocumentNumber is async void, so for non-random numbering it returns at its first
            // await and the number appears on screen later; for Random it returns at once and the
            // block below sets the number.
            GetDocumentNumber();

            // Random numbering derives the number from the document PkId: an id of up to five
            // digits is used whole, for example 12345 gives "12345"; a longer one drops its first
            // six digits, for example 123456789012 gives "789012".
            if(GeneralConfiguration.InvoiceNoType == "Random")
            {
                string strPkId = this.PkId.ToString("#0");

                if(strPkId.Length < 6)
                {
                    DocumentNumber = strPkId;
                }
                else
                {
                    DocumentNumber = strPkId.Substring(6, strPkId.Length - 6);
                }
            }
        }

        /// <summary>
        ///     Моделоос контрол дээр өгөгдөл бөглөх
        /// </summary>
        protected override void FillControls()
        {
            // ActionInProgress is shared with PrintBill, so a fill started while printing or
            // another fill is running returns without doing anything.
            if(ActionInProgress)
            {
                return;
            }

            try
            {
                ActionInProgress = true;

                base.FillControls();

                // The header was deserialized by SetModel; its stored values are pushed into the
                // controls below.
                var saleHeader = (SaleHeader) Models["SaleHeader"];

                DocumentNumber = saleHeader.DocumentNumber;
                DocumentDate = saleHeader.DocumentDate;
                DocumentDesc = saleHeader.DocumentDesc;
                txtTotalAmount.Text = saleHeader.TotalAmount + string.Empty;

                var salePayments = Models["SalePaymentLine"] as List<SalePaymentLine>;

                // Keeping the stored customer name here means a later FillModel writes it back
                // instead of clearing it.
                LoanCustomerName = saleHeader.CustomerName;

                // GetValueOrDefault turns a missing seller or customer into 0, which is what
                // FillByPkId receives in that case.
                cdeSeller.FillByPkId(saleHeader.SellerPkId.GetValueOrDefault());
                cdeSaleCustomer.FillByPkId(saleHeader.CustomerPkId.GetValueOrDefault());

                // Change shown for a stored document is the sum of ChangeAmount over its payment
                // lines; with no payment lines it is "0".
                if(salePayments == null || salePayments.Count == 0)
                {
                    txtChangeAmount.Text = "0";
                }
                else
                {
                    txtChangeAmount.Text = salePayments.Sum(a => a.ChangeAmount) + string.Empty;
                }

                // A stored document is displayed read-only as far as saving goes, because the save
                // button is removed from the layout.
                btnSave.Visibility = ViewStates.Gone;
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                ActionInProgress = false;
            }
        }

        /// <summary>
        ///     Моделыг бэлтгэх функц
        /// </summary>
        protected override void PrepareDataSource()
        {
            // Creates the empty models that the rest of the class reads by key; FillModel,
            // FillSaleInventory, SaveSale and PrintBill all cast these entries to these exact
            // types.
            base.PrepareDataSource();

            Models.Add("SaleHeader", new SaleHeader());
            Models.Add("SaleLine", new List<SaleLine>());
            Models.Add("SalePaymentLine", new List<SalePaymentLine>());
            
            Models.Add("InventoryHeader", new InventoryHeader());
            Models.Add("InventoryLine", new List<InventoryLine>());
        }

        /// <summary>
        ///     Моделыг сервиснээс авсан утгаар дүүргэх функц
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="model"></param>
        protected override void SetModel(string modelName, object model)
        {
            // Each model arrives as a list of objects whose ToString yields JSON; a header takes
            // only the first element, so an empty list throws, while line models deserialize every
            // element into a new typed list.
            if(modelName == "SaleHeader")
            {
                Models[modelName] = JsonConvert.DeserializeObject<SaleHeader>((model as List<object>)[0].ToString());
            }
            else if(modelName == "SaleLine")
            {
                var items = model as List<object>;

                // The lambda replaces its argument with the deserialized line and the Cast then
                // types the sequence, producing a fresh list that replaces the Models entry.
                Models[modelName] = items.Select(a =>
                {
                    a = JsonConvert.DeserializeObject<SaleLine>(a.ToString());
                    return a;
                }).Cast<SaleLine>().ToList();
            }
            else if(modelName == "SalePaymentLine")
            {
                var items = model as List<object>;

                Models[modelName] = items.Select(a =>
                {
                    a = JsonConvert.DeserializeObject<SalePaymentLine>(a.ToString());
                    return a;
                }).Cast<SalePaymentLine>().ToList();
            }
            else if(modelName == "InventoryHeader")
            {
                Models[modelName] = JsonConvert.DeserializeObject<InventoryHeader>((model as List<object>)[0].ToString());
            }
            else if(modelName == "InventoryLine")
            {
                var items = model as List<object>;

                Models[modelName] = items.Select(a =>
                {
                    a = JsonConvert.DeserializeObject<InventoryLine>(a.ToString());
                    return a;
                }).Cast<InventoryLine>().ToList();
            }
            else
            {
                // Any model name not handled here is left to the base activity.
                base.SetModel(modelName, model);
            }
        }

        /// <summary>
        ///     Моделд өгөгдөлөө бөглөх
        /// </summary>
        public override void FillModel()
        {
            // Order matters: lines and header are filled first, FillPaymentLines then adjusts the
            // cash line before CashAmount is summed, and FillSaleInventory runs last because it
            // copies the finished header into the inventory header.
            FillDocument();
            base.FillModel();

            var saleLines = Models["SaleLine"] as List<SaleLine>;
            
            // Every sale line is stamped with this document's PkId and date so the saved lines
            // point at the right document.
            saleLines.ForEach(a =>
            {
                a.DocumentPkId = PkId;
                a.DocumentDate = DocumentDate;
            });
            
            var saleHearder = (SaleHeader) Models["SaleHeader"];

            // A new header gets its own PkId only once; a second FillModel on the same screen
            // keeps the id already assigned.
            if(EntryMode == EntryMode.New && saleHearder.PkId == 0)
            {
                saleHearder.PkId = EntityUtils.CreateNewPkId();
            }

            saleHearder.DocumentDate = DocumentDate;

            saleHearder.DocumentPkId = PkId;
            saleHearder.DocumentNumber = DocumentNumber;
            // BillNumber is numeric; a number such as "7001" becomes 7001, and an empty number
            // leaves BillNumber untouched.
            if(!string.IsNullOrEmpty(DocumentNumber))
            {
                saleHearder.BillNumber = Convert.ToInt64(DocumentNumber);
            }

            saleHearder.DocumentType = DocumentType;
            saleHearder.DocumentDesc = DocumentDesc;
            saleHearder.CustomerPkId = LoanCustomerPkId;
            saleHearder.CustomerName = LoanCustomerName;
            saleHearder.RetailPkId = GeneralConfiguration.RetailPkId;
            saleHearder.CashierPkId = ApplicationController.CurrentUser.PkId;
            saleHearder.POSPkId = GeneralConfiguration.POSPkId;
            saleHearder.SellerPkId = cdeSeller.GetPkId();
            // Header totals are plain sums over the lines; for lines with PayAmount 1000 and 2500,
            // TotalPayAmount and VatpsAmount both become 3500, and ItemDiscountPercent is the
            // largest line percent, which needs at least one line, guaranteed by Save's empty-list
            // check.
            saleHearder.TotalItemQty = saleLines.Sum(a => a.Qty);
            saleHearder.TotalItemCount = saleLines.Count();
            saleHearder.TotalBaseAmount = saleLines.Sum(a => a.BaseAmount);
            saleHearder.TotalAmountNonVat = Math.Round(saleLines.Sum(a => a.AmountNonVat), 2);
            saleHearder.TotalAmount = saleLines.Sum(x => x.Amount);
            saleHearder.TotalPayAmount = saleLines.Sum(x => x.PayAmount);
            saleHearder.VatAmount = Math.Round(saleLines.Sum(x => x.VatAmount), 2);
            saleHearder.CityTaxAmount = Math.Round(saleLines.Sum(x => x.CityTaxAmount), 2);
            // Bank and loan totals are read from the field list, which still contains every row;
            // only rows with the matching PaymentType contribute.
            saleHearder.BankAmount = listSalePaymentLine.Where(a => a.PaymentType == "BANK").Sum(x => x.Amount);
            saleHearder.LoanAmount = listSalePaymentLine.Where(a => a.PaymentType == "LOAN").Sum(x => x.Amount);
            saleHearder.VatpsAmount = saleLines.Sum(x => x.PayAmount);
            saleHearder.TotalItemDiscount = saleLines.Sum(x => x.ItemDiscount);
            saleHearder.TotalDiscountAmount = saleLines.Sum(x => x.ItemDiscount);
            saleHearder.ItemDiscountPercent = saleLines.Max(x => x.DiscountPercent);
            saleHearder.StoreName = Tools.StoreName;
            saleHearder.Status = EntryMode == EntryMode.New ? EntityStatus.ADDED : EntityStatus.MODIFIED;

            // FillPaymentLines rewrites the cash line's Amount to tendered minus change, so
            // CashAmount below is the cash kept, for example 5000 tendered with 1500 change gives
            // 3500.
            FillPaymentLines();

            saleHearder.CashAmount = listSalePaymentLine.Where(a => a.PaymentType == "CASH").Sum(x => x.Amount);

            // Builds the inventory header and out lines from the sale lines and sets each line's
            // TotalCost and ProfitAmount.
            FillSaleInventory();
        }

        /// <summary>
        ///     Борлуулалтын хүснэгт нэмэхэд дуудагдана
        /// </summary>
        /// <param name="obj"></param>
        private void SetSelectedItem(object obj)
        {
            // Runs as the static callback from ItemListActivity; anything that is not an ItemView
            // is ignored.
            if(!(obj is ItemView item))
            {
                return;
            }
            // Keeps at most one line per item: picking an item already on the bill raises that
            // line's quantity instead of adding a second line.
            var oldLine = listSaleLine.FirstOrDefault(x => x.ItemPkId == item.PkId);

            if(oldLine == null)
            {
                // A new line starts at quantity 1 with base and sale price taken from the item's
                // SalePrice, so BaseAmount, Amount and PayAmount all equal that price until the
                // price and discount lookups below change them.
                var t = new SaleLine
                {
                    ItemPkId = item.PkId,
                    ItemId = item.Id,
                    ItemName = item.Name,
                    ItemPrintName = item.PrintName,
                    ItemType = item.Type,
                    Barcode = item.Barcode,
                    BaseMeasurePkId = item.MeasurePkId,
                    BaseMeasureQty = EntityValue.ONE,
                    MeasurePkId = item.MeasurePkId,
                    MeasureId = item.Measure,
                    VatpsCategoryId = item.VatpsCategoryId,
                    DepartmentPkId = item.DepartmentPkId,
                    Qty = EntityValue.ONE,
                    BasePrice = item.SalePrice,
                    Price = item.SalePrice,
                    UnitCost = item.UnitCost.GetValueOrDefault(),
                    HasVat = item.HasVat,
                    HasCityTax = item.HasCityTax,
                    AccountPkId = item.InventoryAccountPkId,                    
                    BaseAmount = item.SalePrice * EntityValue.ONE,
                    Amount = item.SalePrice * EntityValue.ONE,
                    PayAmount = item.SalePrice * EntityValue.ONE,
                    Status = EntityStatus.ADDED
                };
                // Each new line gets its own PkId and is linked to this document; the item's
                // inventory account and warehouse are carried for FillSaleInventory.
                t.PkId = EntityUtils.CreateNewPkId();
                t.DocumentPkId = PkId;
                t.ItemInventoryAccountPkId = item.InventoryAccountPkId;
                t.WarehousePkId = item.WarehousePkId;

                var newLine = t;

                // The configured default VAT category replaces the item's own category that was
                // set in the initializer above.
                newLine.VatpsCategoryId = GeneralConfiguration.DefaultVatpsCategoryId;

                // Price and automatic discount are looked up first, then BillUtils.SaleRowChanged
                // recalculates the line's amounts from the result.
                FillSaleLinePrice(newLine);

                //нэмэгдсэн хөнгөлөлтүүдтэй холбоотой дүнг тооцоолно
                BillUtils.SaleRowChanged(newLine);

                listSaleLine.Add(newLine);
            }
            else
            {
                // A repeated pick adds one to the quantity and recalculates the line through
                // FillSaleLineDiscount with zero percent and zero amount; the price lookup is not
                // repeated.
                oldLine.Qty += EntityValue.ONE;

                BillUtils.FillSaleLineDiscount(0, 0, oldLine);
            }

            // The adapter is rebuilt rather than notified so the list view is bound to the current
            // listSaleLine.
            itemAdapter = new SaleItemAdapter(this, listSaleLine, null);
            lvSaleLine.Adapter = itemAdapter;
            itemAdapter.SetActionButtonListener(this);

            // The discount row is updated before the payment list is rebound, and the remaining
            // amount last, so each step sees the values produced by the one before it.
            this.RefreshDiscount(listSaleLine);
            this.RefreshData();
            this.RefreshPayAmount();
            this.RefreshPaymentData();
        }

        /// <summary>
        /// Орц материал татах
        /// </summary>
        /// <param name="itemPkId"></param>
        private void GetMaterials(long? itemPkId)
        {
            // Blocks the calling thread until the material list for the item arrives; a null
            // itemPkId throws when Value is read.
            var retailMobileBusinessLogic = new RetailMobileBusinessLogic();
            MaterialItems = Task.Run(() => retailMobileBusinessLogic.GetItemMaterials(itemPkId.Value)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Finds the configured retail whose PkId matches; a null id yields null, and
        /// SingleOrDefault throws if two retails share the id.
        /// </summary>
        protected Retail GetWarehouse(long? warehousePkId)
        {
            var retailMobileBusinessLogic = new RetailMobileBusinessLogic();
            return ConfigModel.Retails.SingleOrDefault(x => x.PkId == warehousePkId && warehousePkId != null);
        }

        /// <summary>
        ///     Барааны хөнгөлөлт
        /// </summary>
        /// <param name="model"></param>
        private void ItemDiscount(SaleLine model)
        {
            // Opens the discount dialog for a single line; when it closes, the DISCOUNT payment
            // row is recalculated from all lines and the screen totals are refreshed.
            try
            {
                if(model != null)
                {
                    var oldDiscount = model.ItemDiscount;

                    itemDiscountDialog = null;
                    itemDiscountDialog = new ItemDiscountDialog(this, true, new List<SaleLine>() {model});
                    itemDiscountDialog.Show();
                        
                    itemDiscountDialog.Closed += (s, args) =>
                    {
                        // Totals every line's ItemDiscount, not only the edited one, because the
                        // DISCOUNT row shows the discount for the whole bill.
                        var totalDiscount = listSaleLine.Sum(x => x.ItemDiscount);

                        //нийт барааны хөнгөлөлтний мөрийн дүн төлбөрийг тооцоолно
                        var discountLine = listSalePaymentLine.SingleOrDefault(x => x.PaymentType == "DISCOUNT");

                        // With no DISCOUNT row yet, one is added even when the total is zero; an
                        // existing row is updated when the total is above zero and removed when it
                        // is zero or less.
                        if(discountLine == null)
                        {
                            listSalePaymentLine.Add(new SalePaymentLine
                            {
                                PaymentType = "DISCOUNT",
                                Name = "Хөнгөлөлт",
                                Value = Tools.AmountToText(totalDiscount),
                                IsPayment = EntityValue.NO
                            });
                        }
                        else
                        {
                            //төлөгдөх дүнгээс хөнгөлөлттэй бол тооцоолж хасна
                            if(totalDiscount > 0)
                            {
                                //хөнгөлөлтний мөрийг дахин тооцоолно
                                discountLine.Value = Tools.AmountToText(totalDiscount);
                            }
                            else
                            {
                                listSalePaymentLine.Remove(discountLine);
                            }
                        }
                        
                        RefreshData();
                        this.RefreshPaymentData();
                        this.RefreshPayAmount();
                    };
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        ///     Борлуулалтын мөрөнд байгаа барааны тоог өөрчлөх
        /// </summary>
        /// <param name="row">борлуулалтын баримтын өөрчлөгдсөн мөр</param>
        /// <param name="q">тоо хэмжээг өөрчлөх дүн</param>
        private void ChangeQty(SaleLine row, decimal q)
        {
            // Called with +1 or -1 from the row buttons; the quantity never goes below zero, for
            // example 1 minus 1 gives 0 and a further minus stays at 0, and Save rejects lines
            // with zero quantity.
            if(row == null)
            {
                return;
            }

            row.Qty += q;

            if(row.Qty < 0)
            {
                row.Qty = 0;
            }

            // Recalculates the line keeping its current discount percent and discount amount.
            BillUtils.FillSaleLineDiscount(row.DiscountPercent, row.ItemDiscount, row);

            this.RefreshDiscount(listSaleLine);
            RefreshData();
            this.RefreshPaymentData();
            this.RefreshPayAmount();
        }

        /// <summary>
        /// Сонгосон барааг устгах
        /// </summary>
        /// <param name="model"></param>
        private void DeleteItem(SaleLine model)
        {
            // Deletion happens only after the user confirms in the question dialog.
            try
            {
                if(model != null)
                {
                    UserInterfaceUtils.ShowQuestion(this, "Сонгогдсон барааг устгахдаа итгэлтэй байна уу?", "Асуулт",
                        () =>
                        {
                            // Lines that were already stored are queued in Models["Deleted"] and
                            // marked DELETED so the save can remove them; lines added on this
                            // screen are simply dropped from the list.
                            if(model.Status != EntityStatus.ADDED)
                            {
                                (Models["Deleted"] as List<object>).Add(model);
                                model.Status = EntityStatus.DELETED;
                            }

                            listSaleLine.Remove(model);

                            this.RefreshDiscount(listSaleLine);
                            RefreshData();
                            this.RefreshPaymentData();
                            this.RefreshPayAmount();
                        });
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Баримтын дугаар татах
        /// </summary>
        public async void GetDocumentNumber()
        {
            // Builds the next bill number from the headers saved on the document's day: the
            // highest BillNumber plus one, counting only the current user's bills in Cashier mode
            // and every bill in other non-random modes.
            if(GeneralConfiguration.InvoiceNoType == "Random")
            {
                return;
            }
            using(var businessLogic = new RetailMobileBusinessLogic())
            {
                string createdBy = ApplicationController.CurrentUser.Id;
                string cashierSequence = ApplicationController.CurrentUser.Sequence.ToString("#0");

                long maxDocumentNumber = 0;

                //өнөөдрийн баримтны бичилт авах
                var currentDate = DocumentDate.Date;

                var saleHeaders = await businessLogic.GetSaleHeaders(currentDate);

                var filtered = saleHeaders;
                if(GeneralConfiguration.InvoiceNoType == "Cashier")
                {
                    filtered = filtered.Where(a => a.CreatedBy == createdBy).ToList();
                }

                // With no bills yet that day the maximum stays at 0, so the first number is 1
                // outside Cashier mode.
                if(filtered.Count() > 0)
                {
                    maxDocumentNumber = filtered.Max(a => a.BillNumber);
                }

                //Кассын дараалалтай таарч байгаа эсэхийг шалгах
                if(GeneralConfiguration.InvoiceNoType == "Cashier" &&
                   maxDocumentNumber.ToString("#0").Length < cashierSequence.Length + 3)
                {
                    maxDocumentNumber = long.Parse(cashierSequence + "000");
                }

                maxDocumentNumber += 1;

                DocumentNumber = maxDocumentNumber.ToString();
            }
        }
        /// <summary>
        /// Үндсэн мэдээллийг дахин татах
        /// </summary>
        private void RefreshData()
        {
            // Recomputes the item tab totals and the header total from the current lines; does
            // nothing when listSaleLine is still null.
            try
            {
                if(listSaleLine != null)
                {
                    if(itemAdapter != null)
                    {
                        itemAdapter.NotifyDataSetChanged();
                    }

                    // BaseAmount totals are rounded to whole units before display, so 3499.6 shows
                    // as 3500; the same rounded value goes into txtTotalAmount.
                    var totalAmount = Math.Round(listSaleLine.Sum(a => a.BaseAmount), 0);
                    txtItemTotalQty.Text = $"{Tools.QtyToText(listSaleLine.Sum(a => a.Qty))}";
                    txtItemTotalAmount.Text = $"{Tools.AmountToText(totalAmount)}";
                    txtItemDiscount.Text =
                        $"{Tools.AmountToText(listSaleLine.Sum(a => a.ItemDiscount))}";
                    txtItemPayAmount.Text =
                        $"{Tools.AmountToText(Math.Round(listSaleLine.Sum(a => a.PayAmount), 0))}";
                    txtItemTotalCityTax.Text =
                        $"{Tools.AmountToText(listSaleLine.Sum(a => a.CityTaxAmount))}";
                    txtItemTotalVat.Text =
                        $"{Tools.AmountToText(listSaleLine.Sum(a => a.VatAmount))}";

                    txtTotalAmount.Text = Tools.AmountToText(totalAmount);

                    itemAdapter.NotifyDataSetInvalidated();
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Төлөх дүнг өөрчлөх
        /// </summary>
        private void RefreshPayAmount()
        {
            // Works out what is still owed and what is returned as change: the line PayAmount sum
            // rounded to whole units, minus the Amount of every payment row.
            try
            {
                if(listSalePaymentLine != null)
                {
                    var totalDocumentAmount = Math.Round(listSaleLine.Sum(a => a.PayAmount), 0);
                    var totalPaymentAmount = listSalePaymentLine.Sum(a => a.Amount);

                    // үлдэгдэл
                    decimal payAmount = totalDocumentAmount - totalPaymentAmount;
                    decimal changeAmount = 0;

                    // төлбөрийн нийт дүн нь бичилтийн дүнгээс их үед илүү төлөлтөнд нэмнэ
                    if(totalPaymentAmount > totalDocumentAmount)
                    {
                        changeAmount = totalPaymentAmount - totalDocumentAmount;
                    }

                    if(payAmount < 0)
                    {
                        payAmount = 0;
                    }

                    txtPayAmount.Text = $"{Tools.AmountToText(payAmount)}";
                    txtChangeAmount.Text = $"{Tools.AmountToText(changeAmount)}";
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Re-reads the payment list from Models, so after FillPaymentLines has replaced that entry
        /// the field follows the replaced list; then rebinds a new adapter to the payment list
        /// view.
        /// </summary>
        private void RefreshPaymentData()
        {
            try
            {
                listSalePaymentLine = Models["SalePaymentLine"] as List<SalePaymentLine>;

                if(listSalePaymentLine == null)
                {
                    return;
                }

                var adaperPs = new SalePaymentAdapter(this, listSalePaymentLine, null);
                lvSalePaymentLine.Adapter = adaperPs;
                adaperPs.NotifyDataSetChanged();
                adaperPs.NotifyDataSetInvalidated();
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Байгууллагын НӨАТ төлөгчийн мэдээлэл бөглөх
        /// </summary>
        private void FillTax()
        {
            // Hands SetTaxPayer to TaxPayerActivity as a static callback; the save continues from
            // that callback once the tax-payer screen reports back.
            TaxPayerActivity.SetTaxPayer = SetTaxPayer;
            ActivityUtils.StartActivity(typeof(TaxPayerActivity), this);
        }

        /// <summary>
        /// For an organization both the tax-payer id and name are required, and a missing one shows
        /// a warning and stops the save; otherwise the values go onto the header and SaveSale runs.
        /// </summary>
        private void SetTaxPayer(bool isOrganization, string taxPayerId, string taxPayerName)
        {
            try
            {
                if(isOrganization && string.IsNullOrEmpty(taxPayerId))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Татвар төлөгчийн дугаараа оруулна уу!", "Анхааруулга");
                    return;
                }
                if(isOrganization && string.IsNullOrEmpty(taxPayerName))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Татвар төлөгчийн нэрээ оруулна уу!", "Анхааруулга");
                    return;
                }

                var saleHeader = (SaleHeader) Models["SaleHeader"];
                saleHeader.TaxCustomerId = taxPayerId;
                saleHeader.TaxCustomerName = taxPayerName;
                // The header's tax customer type is "3" for an organization and "1" otherwise.
                saleHeader.TaxCustomerType = isOrganization ? "3" : "1";

                SaveSale();
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг хадгалах боломжгүй байна.");
            }
        }

        /// <summary>
        /// Борлуулалт хадгалах
        /// </summary>
        private async void SaveSale()
        {
            // Sends the document, header, lines, payments, inventory header and inventory lines
            // together with the e-receipt flag; the loading indicator stays up until the call
            // ends.
            UserInterfaceUtils.ShowLoading(this);

            using(var businessLogic = new RetailMobileBusinessLogic())
            {
                var saleHeader = (SaleHeader) Models["SaleHeader"];

                try
                {
                    var saleHeaderEntity = await businessLogic.SaveSale((Document) Models["Document"], saleHeader,
                        Models["SaleLine"] as List<SaleLine>, Models["SalePaymentLine"] as List<SalePaymentLine>,
                        Models["InventoryHeader"] as InventoryHeader, Models["InventoryLine"] as List<InventoryLine>,
                        chkHasEbarimt.Checked);

                    // Only a non-null result counts as saved: its e-receipt number, date, QR data
                    // and lottery are copied onto the local header so the printed bill carries
                    // them, then the bill is printed and the screen closed.
                    if(saleHeaderEntity != null)
                    {
                        //хадгалсан баримтаас и-баримтын мэдээллийг авна
                        saleHeader.TaxBillNo = saleHeaderEntity.TaxBillNo;
                        saleHeader.TaxBillDate = saleHeaderEntity.TaxBillDate;
                        saleHeader.TaxQRData = saleHeaderEntity.TaxQRData;
                        saleHeader.TaxLottery = saleHeaderEntity.TaxLottery;

                        // The company name on the header comes from the first configured company,
                        // or is empty when no company list is configured.
                        saleHeader.CompanyName =
                            ConfigModel.Companies == null ? string.Empty : ConfigModel.Companies[0].Name;

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа.", "Амжилттай.");

                        PrintBill();

                        Finish();
                    }
                }
                catch(Exception ex)
                {
                    UserInterfaceUtils.ShowNotificationError(this, ex);
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            }
        }

        /// <summary>
        /// Үлдэгдэл шалгах
        /// </summary>
        private async void CheckEndQty()
        {
            // Asks the business logic to check stock for the prepared inventory lines; any
            // exception is shown and stops the save, otherwise the flow continues to the tax-payer
            // screen or straight to SaveSale.
            UserInterfaceUtils.ShowLoading(this);
            using(var businessLogic = new RetailMobileBusinessLogic())
            {
                try
                {
                    await businessLogic.CheckItemEndQty(Models["InventoryLine"] as List<InventoryLine>);

                    if(chkHasEbarimt.Checked)
                    {
                        FillTax();
                    }
                    else
                    {
                        SaveSale();
                    }
                }
                catch(Exception ex)
                {
                    UserInterfaceUtils.ShowNotificationError(this, ex);
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            }
        }

        /// <summary>
        /// Төлбөрийн мөрүүд нэмэх
        /// </summary>
        private void FillPaymentLines()
        {
            if(listSalePaymentLine == null && listSalePaymentLine.Count == 0)
            {
                return;
            }

            // Only real payments with a positive amount are kept for saving, which drops the
            // display-only DISCOUNT and LOANCUSTOMER rows and zero-amount rows.
            var paymentLines = listSalePaymentLine.Where(x => x.IsPayment == EntityValue.YES && x.Amount > 0).ToList();
            var entityPaymentLines = Models["SalePaymentLine"] as List<SalePaymentLine>;

            // The cash line is taken from the model list before it is replaced, and it is the same
            // object kept in the filtered list, so the adjustment below carries into the saved
            // data.
            var cashPaymentLine = entityPaymentLines.Where(t => t.PaymentType == "CASH").FirstOrDefault();

            if(cashPaymentLine != null)
            {
                // The change shown on screen is parsed and rounded, then taken off the tendered
                // cash: 5000 tendered with change 1500 leaves Amount 3500, PayAmount 5000 and
                // ChangeAmount 1500.
                decimal changeAmount = ApplicationUtils.Round(Convert.ToDecimal(txtChangeAmount.Text));
                cashPaymentLine.Amount = cashPaymentLine.PayAmount - changeAmount;
                cashPaymentLine.ChangeAmount = changeAmount;
            }

            // Replaces the model entry with the filtered list; the listSalePaymentLine field keeps
            // referring to the full list until RefreshPaymentData re-reads Models.
            Models["SalePaymentLine"] = paymentLines;
        }

        /// <summary>
        ///     Материалтай бараануудыг орцод нэмж өгөөд борлуулалтын орлогын мөр болон
        ///     бараануудыг борлуулалтын зардлын мөрөөр шилжүүлж өгнө
        /// </summary>
        private void FillSaleInventory()
        {
            // The inventory header takes the sale header's property values except its PkId, and
            // the old inventory lines are cleared before new ones are built.
            var saleHeader = (SaleHeader) Models["SaleHeader"];

            var inventoryHeader = (InventoryHeader) Models["InventoryHeader"];
            ReflectionUtils.CopyPropertyValuesWithoutPkId(saleHeader, inventoryHeader);

            //эхлээд борлуулалтын ордерыг цэвэрлэнэ
            ClearInventoryLines();

            // Service items and lines with zero quantity produce no stock movement.
            var lines = (Models["SaleLine"] as List<SaleLine>).Where(e => !Tools.IsService(e.ItemType) && e.Qty > 0);
            var inventoryLine = (List<InventoryLine>) Models["InventoryLine"];

            foreach(var item in lines)
            {
                GetMaterials(item.ItemPkId);
                // Quantity is converted to base units: Qty 3 with BaseMeasureQty 12 gives 36, and
                // a BaseMeasureQty of 0 is treated as 1 so 3 stays 3.
                decimal qty = item.Qty * (item.BaseMeasureQty == 0 ? EntityValue.ONE : item.BaseMeasureQty);

                if(MaterialItems == null || MaterialItems.Count == 0)
                {
                    //барааны зарлагын мөр нэмнэ
                    var warehousePkId = item.WarehousePkId ?? saleHeader.RetailPkId.Value;
                    var warehouse = GetWarehouse(warehousePkId);

                    // An item without materials leaves stock itself, costed at its UnitCost times
                    // the base quantity, for example 36 units at 200 gives OutAmt 7200.
                    var outAmount = new InventoryLine
                    {
                        DocumentDate = inventoryHeader.DocumentDate,
                        DocumentPkId = PkId,
                        DocumentType = DocumentType,
                        ItemPkId = item.ItemPkId,
                        WarehousePkId = warehousePkId,
                        DepartmentPkId = item.DepartmentPkId,
                        AccountPkId = item.ItemInventoryAccountPkId ?? 0,
                        OppAccountPkId = warehouse?.CostAccountPkId,
                        CostAccountPkId = warehouse?.CostAccountPkId,                       
                        OutQty = qty,
                        OutAmt = ApplicationUtils.Round(item.UnitCost * qty),
                        UnitCost = item.UnitCost,
                        IsDebit = EntityValue.NO,
                        Status = EntityStatus.ADDED
                    };

                    inventoryLine.Add(outAmount);
                }
                else
                {
                    // An item with materials produces one out line per material instead, each
                    // recording the sold item as ProductPkId so its cost can be traced back.
                    MaterialItems.ForEach(a =>
                    {
                        var costAmount = a.CurrentUnitCost;
                        var convertQty = a.ConvertQty;

                        var warehousePkId = item.WarehousePkId ?? saleHeader.RetailPkId.Value;
                        var warehouse = GetWarehouse(warehousePkId);

                        // A material's quantity is the base quantity times its ConvertQty, costed
                        // at its CurrentUnitCost: 36 units with ConvertQty 0.5 at 200 gives OutQty
                        // 18 and OutAmt 3600.
                        var outAmount = new InventoryLine
                        {
                            ProductPkId = item.ItemPkId,
                            DocumentDate = inventoryHeader.DocumentDate,
                            DocumentPkId = PkId,
                            DocumentType = DocumentType,
                            ItemPkId = a.PkId,
                            DepartmentPkId = item.DepartmentPkId,
                            AccountPkId = a.InventoryAccountPkId ?? 0,
                            OppAccountPkId = warehouse?.CostAccountPkId,
                            CostAccountPkId = warehouse?.CostAccountPkId,
                            WarehousePkId = warehousePkId,
                            OutQty = qty * convertQty,
                            OutAmt = ApplicationUtils.Round(costAmount * qty * convertQty),
                            UnitCost = costAmount,
                            IsDebit = EntityValue.NO,
                            Status = EntityStatus.ADDED
                        };

                        //орц материалын зарлагын мөр нэмнэ
                        inventoryLine.Add(outAmount);
                    });
                }

                //барааны нийт өртгийг тооцоолно
                item.TotalCost = inventoryLine.Where(a =>
                    a.Status != EntityStatus.DELETED && (a.ItemPkId == item.ItemPkId || a.ProductPkId == item.ItemPkId)).Sum(a => a.OutAmt);

                //ашгийн дүн = НӨАТ-гүй дүн - өртөг
                item.ProfitAmount = item.AmountNonVat - item.TotalCost;
            }
        }

        /// <summary>
        ///     Төлбөрийн аддаптер дэлгэц бэлдэх
        /// </summary>
        /// <param name="listSalePaymentLine"></param>
        private void FillPaymentAdapter(List<SalePaymentLine> listSalePaymentLine)
        {
            // Sets the display name and formatted value of stored bank, loan and cash lines; the
            // ToList copies let the loop add rows to the same list safely.
            var bankPayments = listSalePaymentLine.Where(a => a.PaymentType == "BANK").ToList();

            foreach(SalePaymentLine line in bankPayments)
            {
                line.Name = $"Банк({line.BankName})";
                line.Value = Tools.AmountToText(line.Amount);
            }

            var loanPayments = listSalePaymentLine.Where(a => a.PaymentType == "LOAN").ToList();

            // Each stored loan line also gets a LOANCUSTOMER display row showing the loan
            // customer's name, matching the row the loan dialog adds.
            foreach(SalePaymentLine line in loanPayments)
            {
                line.Name = "Зээл";
                line.Value = Tools.AmountToText(line.Amount);
                listSalePaymentLine
                    .Add(new SalePaymentLine {PaymentType = "LOANCUSTOMER", Name = "Харилцагч", Value = LoanCustomerName, IsPayment = EntityValue.NO});
            }

            var cashPayments = listSalePaymentLine.Where(a => a.PaymentType == "CASH").ToList();
            foreach(SalePaymentLine cashLine in cashPayments)
            {
                cashLine.Name = "Бэлэн";
                cashLine.Value = Tools.AmountToText(cashLine.Amount);
            }

            if(paymentAdapter != null)
            {
                paymentAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Баримт хадгалах
        /// </summary>
        private void Save()
        {
            // Checks the bill in order, showing a warning and stopping at the first failure: lines
            // chosen, no zero quantity, no zero amount, required customer and seller, nothing left
            // to pay, a customer on every loan, and non-cash payments not above the bill; then
            // fills the model and starts the save chain.
            try
            {
                var saleLines = Models["SaleLine"] as List<SaleLine>;
                var paymentLines = Models["SalePaymentLine"] as List<SalePaymentLine>;

                // An ItemPkId of 0 counts as a line with no item chosen.
                if(saleLines == null || saleLines.Count() == 0 || saleLines.Any(a => a.ItemPkId == 0))
                {
                    UserInterfaceUtils.ShowWarning(this, "Бараа сонгоогүй байна!", "Анхааруулга", null);
                    return;
                }

                if(saleLines.Any(a => a.Qty == 0))
                {
                    UserInterfaceUtils.ShowWarning(this, "Барааны тоо хэмжээ 0 байж болохгүй!", "Анхааруулга", null);
                    return;
                }

                if(saleLines.Any(a => a.PayAmount == 0))
                {
                    UserInterfaceUtils.ShowWarning(this, "Барааны дүн 0 байж болохгүй!", "Анхааруулга", null);
                    return;
                }

                if(Tools.UseCustomer &&  !cdeSaleCustomer.IsExists)
                {
                    UserInterfaceUtils.ShowWarning(this, "Харилцагч сонгоогүй байна!", "Анхааруулга", null);
                    return;
                }

                if(Tools.UseSeller && !cdeSeller.IsExists)
                {
                    UserInterfaceUtils.ShowWarning(this, "Борлуулагч сонгоогүй байна!", "Анхааруулга", null);
                    return;
                }

                // The remaining amount comes from the text that RefreshPayAmount wrote, so it is
                // the rounded bill minus all payments.
                decimal payAmount = decimal.Parse(txtPayAmount.Text + string.Empty);

                if(payAmount > 0)
                {
                    UserInterfaceUtils.ShowWarning(this, "Төлбөрөө бүрэн төлнө үү!", "Анхааруулга", null);
                    return;
                }

                if(paymentLines.Any(a => a.PaymentType == "LOAN" && a.PayAmount > 0 && !a.CustomerPkId.HasValue))
                {
                    UserInterfaceUtils.ShowWarning(this, "Харилцагч сонгоогүй байна!", "Анхааруулга", null);
                    return;
                }

                // Bank and loan payments together may not exceed the sum of line Amount; cash is
                // excluded because overpaid cash is returned as change.
                if(paymentLines.Where(x => x.PaymentType != "CASH").Sum(a => a.Amount) >
                   saleLines.Sum(x => x.Amount))
                {
                    UserInterfaceUtils.ShowWarning(this, "Зээл болон банкаар төлсөн дүн нийт дүнгээс их байж болохгүй!", "Анхааруулга",
                        null);
                    return;
                }

                FillModel();

                //эхлээд барааны үлдэгдэл шалгаад дараа нь И-НӨАТ татах эсэхээ шалгана
                if(GeneralConfiguration.CheckInventoryBalance == EntityStatus.YES)
                {
                    CheckEndQty();
                }
                else
                {
                    if(chkHasEbarimt.Checked)
                    {
                        FillTax();
                    }
                    else
                    {
                        SaveSale();
                    }
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг хадгалах боломжгүй байна.");
            }
        }

        /// <summary>
        /// Борлуулалт баримт хэвлэх
        /// </summary>
        private void PrintBill()
        {
            // Skips printing while another guarded action is running; otherwise prints the saved
            // header, lines and positive-amount payments.
            if(this.ActionInProgress)
            {
                return;
            }

            try
            {
                this.ActionInProgress = true;

                UserInterfaceUtils.ShowLoading(this);

                // Runs after FillPaymentLines, so this reads the filtered payment list, and the
                // Amount filter keeps zero rows off the printed bill.
                var payments = ((List<SalePaymentLine>)Models["SalePaymentLine"]).Where(x => x.Amount > 0).Cast<object>().ToList();

                var entitiesForPrint = new Dictionary<string, object>();
                entitiesForPrint.Add("SaleHeader", new List<object>() { Models["SaleHeader"] });
                entitiesForPrint.Add("SaleLine", ((List<SaleLine>)Models["SaleLine"]).Cast<object>().ToList());
                entitiesForPrint.Add("SalePaymentLine", payments);

                // The three entity lists are turned into a data set with one table per listed
                // type, which the "Sale" print layout receives.
                var dataSet = entitiesForPrint.ToDataSet(new List<Type>
                        {
                            typeof(SaleHeader),
                            typeof(SaleLine),
                            typeof(SalePaymentLine)
                        });

                PrinterUtils.PrintDocument(this, "Sale", dataSet);
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                this.ActionInProgress = false;

                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Борлууаалтын мөр үнийг тооцоолно
        /// </summary>
        /// <param name="saleLine"></param>
        private void FillSaleLinePrice(SaleLine saleLine)
        {
            // Asks the business logic for the item's price and automatic discount and writes the
            // resulting price, discount and percent onto the line; manual discount marking is
            // cleared at the end.
            if(saleLine == null)
            {
                return;
            }

            // Price channel, discount template and wholesale price are reset before the lookup;
            // the same line is passed into GetItemPrice, and WholePrice is read only afterwards
            // for the discount lookup.
            saleLine.ItemPriceChannelPkId = null;
            saleLine.DiscountTemplatePkId = null;
            saleLine.WholePrice = 0;

            decimal salePrice = GetItemPrice(saleLine.ItemPkId, saleLine.MeasurePkId, saleLine.Qty, saleLine);

            // A price of zero or less leaves the line's existing BasePrice and Price unchanged.
            if(salePrice > 0)
            {
                saleLine.BasePrice = saleLine.Price = salePrice;
            }

            ItemDiscountModel itemDiscount = GetItemDiscount(saleLine.ItemPkId, saleLine.MeasurePkId,
                GeneralConfiguration.RetailPkId, saleLine.Qty, salePrice, saleLine.WholePrice, saleLine);

            // With a discount, the price is lowered by it and the line discount is the
            // rounded-down difference between base and discounted totals: BasePrice 1000, discount
            // 150, Qty 1 gives Price 850 and ItemDiscount 150.
            if(itemDiscount.Discount > 0)
            {
                saleLine.DiscountPercent = itemDiscount.DiscountPercent;
                saleLine.Price = ApplicationUtils.Round(saleLine.BasePrice - itemDiscount.Discount);
                saleLine.ItemDiscount = ApplicationUtils.RoundDown(ApplicationUtils.Round(saleLine.BasePrice * saleLine.Qty) -
                                        ApplicationUtils.RoundUp(saleLine.Price * saleLine.Qty));
            }
            else
            {
                // Without a discount the line discount is zero and the percent is worked out from
                // any gap between base and sale price, for example 1000 and 1000 give 0; a
                // BasePrice of 0 gives 0 instead of dividing.
                saleLine.ItemDiscount = 0;
                saleLine.DiscountPercent = ApplicationUtils.Round(saleLine.BasePrice == 0 ? 0 : (saleLine.BasePrice - saleLine.Price) * 100 / saleLine.BasePrice);
            }

            saleLine.IsHandByDiscount = EntityValue.NO;
        }

        /// <summary>
        /// Сонгосон барааны үнэ татах
        /// </summary>
        /// <param name="itemPkId"></param>
        /// <param name="measurePkId"></param>
        /// <param name="qty"></param>
        /// <param name="saleLine"></param>
        /// <returns></returns>
        public decimal GetItemPrice(long itemPkId, long? measurePkId, decimal qty, SaleLine saleLine)
        {
            // Prices are looked up for the document date with the header's price channel and
            // customer, each passed as 0 when not set.
            var saleHeader = Models["SaleHeader"] as SaleHeader;

            using(var businessLogic = new RetailMobileBusinessLogic())
            {
                return businessLogic.GetItemPrice(DocumentDate, itemPkId, measurePkId, qty, 0,
                    saleHeader.ItemPriceChannelPkId.GetValueOrDefault(), saleHeader.CustomerPkId.GetValueOrDefault(), saleLine);
            }
        }

        /// <summary>
        /// Бараа хөнгөлөлт татах
        /// </summary>
        /// <param name="itemPkId"></param>
        /// <param name="measurePkId"></param>
        /// <param name="retailPkId"></param>
        /// <param name="qty"></param>
        /// <param name="salePrice"></param>
        /// <param name="wholePrice"></param>
        /// <param name="saleLine"></param>
        /// <returns></returns>
        public ItemDiscountModel GetItemDiscount(long itemPkId, long? measurePkId, long retailPkId, decimal qty,
            decimal salePrice, decimal wholePrice, SaleLine saleLine)
        {
            using(var businessLogic = new RetailMobileBusinessLogic())
            {
                return businessLogic.GetItemDiscount(itemPkId, measurePkId, retailPkId, qty, salePrice, wholePrice, saleLine);
            }
        }

        /// <summary>
        /// Keeps one DISCOUNT display row in the payment list in step with the lines' total
        /// ItemDiscount; SingleOrDefault throws if two such rows exist.
        /// </summary>
        private void RefreshDiscount(List<SaleLine> saleLines)
        {
            //нийт дүнг гаргаад төлбөрт шивнэнэ
            var discount = saleLines.Sum(x => x.ItemDiscount);

            // хөнгөлөлтний мөр
            var discountLine = listSalePaymentLine.SingleOrDefault(x => x.PaymentType == "DISCOUNT");

            // With no row yet, one is added even for a zero discount; an existing row is updated
            // for a positive total and removed otherwise, so two calls with a zero total first add
            // a "0" row and then remove it.
            if(discountLine == null)
            {
                listSalePaymentLine.Add(new SalePaymentLine()
                {
                    PaymentType = "DISCOUNT",
                    Name = "Хөнгөлөлт",
                    Value = Tools.AmountToText(discount),
                    IsPayment = EntityValue.NO
                });
            }
            else
            {
                //төлөгдөх дүнгээс хөнгөлөлттэй бол тооцоолж хасна
                if(discount > 0)
                {
                    //хөнгөлөлтний мөрийг дахин тооцоолно
                    discountLine.Value = Tools.AmountToText(discount);
                }
                else
                {
                    listSalePaymentLine.Remove(discountLine);
                }
            }
        }


        /// <summary>
        /// Шинээр бараа нэмэх
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddNewItem_Click(object sender, EventArgs e)
        {
            // Registers SetSelectedItem as the static callback before opening the item list, so a
            // chosen item lands in this screen's lines.
            try
            {
                ItemListActivity.SetSelectedObjectAction = SetSelectedItem;
                ActivityUtils.StartActivity(typeof(ItemListActivity),this);
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Хадгалах
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Errors that escape Save are shown in an error dialog here.
            try
            {
                this.Save();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Барааны мөрийн товч дарсан үед
        /// </summary>
        /// <param name="e"></param>
        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            // Dispatches row button events from the item adapter by event type; rows that are not
            // sale lines and unknown event types are ignored.
            SaleLine model = e.SelectedObject as SaleLine;

            if(model == null)
            {
                return;
            }

            switch(e.EventType)
            {
                case "QtyPlus":
                    {
                        this.ChangeQty(model, 1);
                        break;
                    }
                case "QtyMinus":
                    {
                        this.ChangeQty(model, -1);
                        break;
                    }
                case "TextChanged":
                    {
                        // Quantity typing goes through a dialog editing the line directly; its
                        // Closed handler then refreshes discount, totals and payments.
                        SaleItemQtyDialog qtyDialog = new SaleItemQtyDialog(this);
                        qtyDialog.CurrentItem = model;
                        qtyDialog.Closed += SaleItemQtyDialog_Closed;
                        qtyDialog.Show();
                        break;
                    }
                case "Discount":
                    {
                        this.ItemDiscount(model);
                        break;
                    }
                case "Delete":
                    {
                        this.DeleteItem(model);
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies the same four refreshes as the other line edits after the quantity dialog has
        /// changed a line.
        /// </summary>
        private void SaleItemQtyDialog_Closed(object sender, EventArgs e)
        {
            try
            {
                this.RefreshDiscount(listSaleLine);
                RefreshData();
                this.RefreshPaymentData();
                this.RefreshPayAmount();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the cash dialog prefilled with the amount still owed, or with the existing cash
        /// amount when a positive cash line exists, and records the result as the single CASH line.
        /// </summary>
        private void LinearLayoutCash_Click(object sender, EventArgs e)
        {
            SalePaymentLine cashLine;

            try
            {
                var saleLines = Models["SaleLine"] as List<SaleLine>;

                if(saleLines == null || saleLines.Count == 0)
                {
                    return;
                }

                //авсан төлбөр
                decimal cashAmount = Math.Round(saleLines.Sum(x => x.PayAmount) - listSalePaymentLine.Sum(x => x.Amount), 0);

                cashLine = listSalePaymentLine.SingleOrDefault(x => x.PaymentType == "CASH");

                if(cashLine != null && cashLine.Amount > 0)
                {
                    cashAmount = cashLine.Amount;
                }

                paymentCashDialog = null;
                paymentCashDialog = new PaymentCashDialog(this, cashAmount);
                paymentCashDialog.Show();

                paymentCashDialog.Closed += (s, args) =>
                {
                    decimal cashAmt = paymentCashDialog.CashAmount;

                    // The result is dropped only when the dialog was not confirmed and the amount
                    // is zero or less; a positive amount from an unconfirmed close is still
                    // applied.
                    if(paymentCashDialog.isConfirmed == false && cashAmt <= 0)
                    {
                        return;
                    }
                    // Change is measured against txtTotalAmount, the rounded BaseAmount total:
                    // 5000 cash against 3500 gives 1500, and a shortfall gives 0.
                    decimal changeAmount = cashAmt - decimal.Parse(txtTotalAmount.Text + string.Empty);

                    if(changeAmount < 0)
                    {
                        changeAmount = 0;
                    }

                    // The first cash payment creates a new line with its own PkId; later ones
                    // overwrite the same line, so a bill never holds two CASH lines from this
                    // dialog.
                    if(cashLine == null)
                    {
                        cashLine = new SalePaymentLine
                        {
                            PkId = EntityUtils.CreateNewPkId(),
                            DocumentPkId = PkId,
                            PaymentType = "CASH",
                            Amount = paymentCashDialog.CashAmount,
                            PayAmount = paymentCashDialog.CashAmount,
                            ChangeAmount = changeAmount,
                            Status = EntityStatus.ADDED
                        };
                        listSalePaymentLine.Add(cashLine);
                    }
                    else
                    {
                        cashLine.Amount = paymentCashDialog.CashAmount;
                        cashLine.PayAmount = paymentCashDialog.CashAmount;
                        cashLine.ChangeAmount = changeAmount;
                    }

                    cashLine.Name = "Бэлэн";
                    cashLine.Value = Tools.AmountToText(paymentCashDialog.CashAmount);
                    cashLine.IsPayment = EntityValue.YES;

                    //төлбөрийн мэдээлсл дахин тооцоолно
                    RefreshPaymentData();
                    RefreshPayAmount();
                };
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the loan dialog prefilled with the amount still owed, or the current loan amount,
        /// and the current customer; the result replaces the LOAN line and its LOANCUSTOMER display
        /// row.
        /// </summary>
        private void LinearLayoutLoan_Click(object sender, EventArgs e)
        {
            SalePaymentLine loanLine;

            try
            {
                var saleLines = Models["SaleLine"] as List<SaleLine>;

                if(saleLines == null || saleLines.Count == 0)
                {
                    return;
                }

                //авсан төлбөр
                decimal loanAmount = Math.Round(saleLines.Sum(x => x.PayAmount) - listSalePaymentLine.Sum(x => x.Amount), 0);

                loanLine = listSalePaymentLine.SingleOrDefault(x => x.PaymentType == "LOAN");

                long? customerPkId = 0;

                if(loanLine != null)
                {
                    loanAmount = loanLine.Amount;
                }

                customerPkId = LoanCustomerPkId;


                paymentLoanDialog = null;
                paymentLoanDialog = new PaymentLoanDialog(this, loanAmount, customerPkId);
                paymentLoanDialog.Show();
                paymentLoanDialog.Closed += (s, args) =>
                {
                    // The LOANCUSTOMER row is removed on every close, including a cancelled one,
                    // before the result is looked at.
                    var loanCusotmerLine = listSalePaymentLine.SingleOrDefault(x => x.PaymentType == "LOANCUSTOMER");
                    
                    listSalePaymentLine.Remove(loanCusotmerLine);

                    decimal loanAmt = paymentLoanDialog.LoanAmount;

                    if(paymentLoanDialog.isConfirmed == false)
                    {
                        return;
                    }

                    // A confirmed amount of zero or less removes the LOAN line altogether.
                    if(loanAmt <= 0)
                    {
                        var removeLoanLine = listSalePaymentLine.SingleOrDefault(x => x.PaymentType == "LOAN");

                        listSalePaymentLine.Remove(removeLoanLine);
                    }
                    else
                    {

                        if(loanLine == null)
                        {
                            loanLine = new SalePaymentLine
                            {
                                PkId = EntityUtils.CreateNewPkId(),
                                DocumentPkId = PkId,
                                PaymentType = "LOAN",
                                Amount = paymentLoanDialog.LoanAmount,
                                PayAmount = paymentLoanDialog.LoanAmount,
                                CustomerPkId = paymentLoanDialog.LoanCustomerPkId,
                                ChangeAmount = 0,
                                Name = "Зээл",
                                Value = Tools.AmountToText(paymentLoanDialog.LoanAmount),
                                IsPayment = EntityValue.YES,
                                Status = EntityStatus.ADDED
                            };
                            listSalePaymentLine.Add(loanLine);
                        }
                        else
                        {
                            loanLine.Amount = paymentLoanDialog.LoanAmount;
                            loanLine.PayAmount = paymentLoanDialog.LoanAmount;
                            loanLine.CustomerPkId = paymentLoanDialog.LoanCustomerPkId;
                            loanLine.ChangeAmount = 0;
                            loanLine.Name = "Зээл";
                            loanLine.Value = Tools.AmountToText(paymentLoanDialog.LoanAmount);
                            loanLine.IsPayment = EntityValue.YES;
                        }
                        // The loan customer becomes the sale customer too: the fields that
                        // FillModel writes into the header are set and the customer code edit is
                        // refilled with the same id.
                        LoanCustomerPkId = paymentLoanDialog.LoanCustomerPkId;
                        LoanCustomerName = paymentLoanDialog.LoanCustomerName;

                        cdeSaleCustomer.FillByPkId(LoanCustomerPkId.GetValueOrDefault());

                        //Зээл төлбөрт авсан үед харилцагчийн мэдээлэл заавал байх ёстой
                        listSalePaymentLine.Add(new SalePaymentLine
                        {
                            PaymentType = "LOANCUSTOMER",
                            Name = "Харилцагч",
                            Value = paymentLoanDialog.LoanCustomerName,
                            IsPayment = EntityValue.NO
                        });
                    }

                    //төлбөрийн мэдээлсл дахин тооцоолно
                    RefreshPaymentData();
                    RefreshPayAmount();
                };
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Loads the active bank list, then opens the bank dialog with the current payments, the
        /// banks and the amount still owed.
        /// </summary>
        private async void LinearLayoutBank_Click(object sender, EventArgs e)
        {
            try
            {
                var saleLines = Models["SaleLine"] as List<SaleLine>;

                if(saleLines == null || saleLines.Count == 0)
                {
                    return;
                }

                //авсан төлбөр
                decimal totalAmount = Math.Round(saleLines.Sum(x => x.PayAmount) - listSalePaymentLine.Sum(x => x.Amount),
                    0);
                using(var businessLogic = new RetailMobileBusinessLogic())
                {
                    this.bankPaymentList = await businessLogic.GetActiveBankPaymentList();
                }

                paymentBankDialog = null;
                paymentBankDialog = new PaymentBankDialog(this, listSalePaymentLine, bankPaymentList, totalAmount);
                paymentBankDialog.Show();

                paymentBankDialog.Closed += (s, args) =>
                {
                    if(paymentBankDialog.isConfirmed == false)
                    {
                        return;
                    }

                    // A confirmed dialog replaces all BANK lines: the old ones are removed and one
                    // new line with a new PkId is added for each bank entry with a positive
                    // amount.
                    var paymentLines = paymentBankDialog.bankPaymentLines;
                    var currentLines = listSalePaymentLine.Where(x => x.PaymentType == "BANK").ToList();

                    //Банкны төлбөрийн мэдэээллүүдыг цэвэрлэнэ
                    foreach(var line in currentLines)
                    {
                        listSalePaymentLine.Remove(line);
                    }

                    var paymentLinesList = paymentLines.Where(x => x.Amount > 0).ToList();

                    if(paymentLinesList != null && paymentLinesList.Count > 0)
                    {
                        paymentLinesList.ForEach(paymentLine =>
                        {
                            listSalePaymentLine.Add(new SalePaymentLine
                            {
                                PkId = EntityUtils.CreateNewPkId(),
                                DocumentPkId = PkId,
                                PaymentType = "BANK",
                                BankPkId = paymentLine.BankPkId,
                                BankName = paymentLine.BankName,
                                Amount = paymentLine.Amount,
                                PayAmount = paymentLine.Amount,
                                ChangeAmount = 0,
                                Name = $"Банк({paymentLine.BankName})",
                                Value = Tools.AmountToText(paymentLine.Amount),
                                IsPayment = EntityValue.YES,
                                Status = EntityStatus.ADDED
                            });
                        });
                    }

                    //төлбөрийн мэдээлсл дахин тооцоолно
                    RefreshPaymentData();
                    RefreshPayAmount();
                };
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the discount dialog over all sale lines and, when it closes, rebuilds the discount
        /// row, totals and payment amounts from the edited lines.
        /// </summary>
        private void LinearLayoutDiscount_Click(object sender, EventArgs e)
        {
            List<SaleLine> saleLines;

            try
            {
                saleLines = Models["SaleLine"] as List<SaleLine>;

                if(saleLines == null || saleLines.Count == 0)
                {
                    return;
                }

                itemDiscountDialog = null;
                itemDiscountDialog = new ItemDiscountDialog(this, true, saleLines);
                itemDiscountDialog.Show();

                itemDiscountDialog.Closed += (s, args) =>
                {
                    RefreshDiscount(saleLines);
                    RefreshData();
                    RefreshPaymentData();
                    RefreshPayAmount();
                };
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Clearing the customer field clears the customer id and name that FillModel writes into
        /// the header.
        /// </summary>
        private void CdeSaleCustomer_Cleared(object sender, EventArgs e)
        {
            try
            {
                LoanCustomerPkId = null;
                LoanCustomerName = null;
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Choosing a customer copies its id and name into the same fields the loan dialog sets, so
        /// the last one chosen is what FillModel saves.
        /// </summary>
        private void CdeSaleCustomer_Filled(object sender, EventArgs e)
        {
            try
            {
                LoanCustomerPkId = cdeSaleCustomer.GetPkId();
                LoanCustomerName = cdeSaleCustomer.GetName();
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
