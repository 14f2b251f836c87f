/*
 * Runs a portrait screen for building a restaurant sale: the user picks a menu category, then a
 * pick group, then an item, and each tapped item becomes a SaleLine in the grid's BindingList,
 * after which BillUtils recomputes the totals. The shared Models dictionary holds four entries:
 * header, lines, payment lines and deleted lines. PrepareDataSource creates them, SetModel fills
 * them from JSON, and GetDocument fills them by converting a stored order into a sale. Before
 * SaveOrder sends Models to the business logic, FillModel and FillHeader stamp the header. When a
 * row on an existing order has printed quantity, lowering or deleting it goes through a reason
 * list and adds a SaleDeletedLine. Static callbacks on QtyActivity, CommentActivity and
 * BaseInfoListActivity lead back into this instance.
 */
namespace SolmeVik.RestaurantPOSMobile.View
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Android.App;
    using Android.Content.PM;
    using Android.Views;
    using Android.Widget;

    using Newtonsoft.Json;

    using SolmeVik.Droid.Core;
    using SolmeVik.Droid.UI;
    using SolmeVik.Droid.Controls;
    using SolmeVik.Droid.Controls.Inherited;
    using SolmeVik.FENVOTRO.Application;
    using SolmeVik.FENVOTRO.Common;
    using SolmeVik.FENVOTRO.Common.Interfaces;
    using SolmeVik.FENVOTRO.POS;
    using SolmeVik.FENVOTRO.Utils;
    using SolmeVik.RestaurantPOSMobile.Adapters;
    using SolmeVik.RestaurantPOSMobile.BusinessLogic;
    using SolmeVik.RestaurantPOSMobile.Entity;
    using SolmeVik.RestaurantPOSMobile.Entity.BusinessModel;

    using Syncfusion.SfDataGrid;
    using Resource = SolmeVik.RestaurantPOSMobile.Resource;

    /// <summary>
    /// Listing these configuration changes keeps Android from recreating the activity on rotation
    /// or keyboard changes, so the in-memory Models and grid rows stay in place; orientation is
    /// also locked to portrait.
    /// </summary>
    [Activity(Label = "Захиалга", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, Theme = "@style/Theme.AppCompat.Light.NoActionBar")]
    public class SaleActivity : DocumentActivity
    {
        /// <summary>
        /// Whole-number money format with group separators; for example 12345.6 is shown as 12,346
        /// in the invariant culture.
        /// </summary>
        private const string CONST_MONEY_FORMAT = "{0:##,##0}";

        /// <summary>
        /// Item tiles of the currently selected pick group; tapping one calls AddSaleItem.
        /// </summary>
        private GridView gridViewItem;

        /// <summary>
        /// Pick-group tiles of the selected menu category; tapping one redraws gridViewItem.
        /// </summary>
        private GridView gridViewMenu;

        /// <summary>
        /// Menu-category tiles, ordered by ViewOrder; tapping one redraws gridViewMenu and then
        /// gridViewItem.
        /// </summary>
        private GridView gridViewMenuCategory;

        /// <summary>
        /// Sale-line grid; its ItemsSource is the BindingList&lt;SaleLine&gt; that AddSaleItem,
        /// ChangeQty and the delete methods read and change.
        /// </summary>
        private GridControl gridControl;

        private SmartTextView txtDocumentDate, txtDocumentNumber;

        /// <summary>
        /// Holder of the pick-group strip; DrawMenu hides it when a category has at most one pick
        /// group.
        /// </summary>
        private LinearLayout llMenuView;

        private SmartTextView txtHall, txtTable;

        private SmartTextView txtTime;

        private SmartTextView txtCashier;

        private SmartTextView txtTotalAmount, txtDiscountAmount, txtVatAmount, txtCityTaxAmount, txtTotalPayAmount;

        private ImageButton btnComment, btnNumbering, btnAddRow, btnMinusRow, btnDeleteRow, btnDiscount;

        /// <summary>
        /// Set by CopyToSaleDeletedLine just before the reason list opens, then read in
        /// SetSelectedObjectAction to choose between taking off one unit and deleting the whole
        /// row.
        /// </summary>
        private bool IsMinusItem { get; set; }

        /// <summary>
        /// The ids set here identify the activity, its layout and its document type; FillHeader
        /// later copies DocumentType into the header.
        /// </summary>
        public SaleActivity()
        {
            this.ActivityId = "Sale";
            this.LayoutName = "sale";
            DocumentType = "Sale";
        }

        /// <summary>
        /// The date lives only in txtDocumentDate. The setter keeps just the yyyy/MM/dd part, so
        /// any time of day is dropped. When the text can't be parsed, TryParse writes
        /// DateTime.MinValue into result, and that value is returned.
        /// </summary>
        public override DateTime DocumentDate
        {
            get
            {
                DateTime result = DateTime.Now;
                DateTime.TryParse(this.txtDocumentDate.Text, out result);
                return result;
            }
            set
            {
                this.txtDocumentDate.Text = string.Format("{0:yyyy/MM/dd}", value);
            }
        }

        /// <summary>
        /// Incremented each time FillControls loads a header. The current value is stamped on new
        /// lines in AddSaleItem and on changed lines in ChangeQty.
        /// </summary>
        public int TicketId { get; set; }

        /// <summary>
        /// Key of the row that GetMainItemQty looks up; nothing in this class assigns it.
        /// </summary>
        public long CurrentSaleLinePkId { get; set; }

        /// <summary>
        /// Taken from the loaded order in GetDocument. Zero means there is no existing order:
        /// SaveOrder then requires at least one line, and CopyToSaleDeletedLine deletes rows
        /// without asking for a reason.
        /// </summary>
        public long OrderDocumentPkId { get; set; }

        /// <summary>
        /// Passed to GeneralConfiguration.IsCityTaxPayer when AddSaleItem decides whether a new
        /// line carries city tax.
        /// </summary>
        public bool IsDirectSale { get; set; }

        public override string DocumentNumber
        {
            get
            {
                return this.txtDocumentNumber.Text;
            }
            set
            {
                this.txtDocumentNumber.Text = value;
            }
        }

        /// <summary>
        /// When true, FillHeader keeps the header's own date and waiter, and the delete and minus
        /// paths require a permission before they touch printed quantity.
        /// </summary>
        public bool IsOrder { get; set; }

        // Захиалгын баганууд.
        public int GuestQty { get; set; }

        public int GuestForeingQty { get; set; }

        public int GuestAdultQty { get; set; }

        public int GuestChildQty { get; set; }

        public int GuestAdultWomenQty { get; set; }

        public int GuestShowQty { get; set; }

        /// <summary>
        /// Zero when the source order or header has no table, because the nullable id is collapsed
        /// with ?? 0.
        /// </summary>
        public long TablePkId { get; set; }

        public long HallPkId { get; set; }

        public string TableName { get; set; }

        public string HallName { get; set; }

        public long GuestKeyPkId { get; set; }

        public string GuestKeyId { get; set; }

        public string GuestKeyName { get; set; }

        public string OrderType { get; set; }

        /// <summary>
        /// Hands the sale-line grid to the base class, which GetSelectedRow and DeleteRow work
        /// against.
        /// </summary>
        protected override GridControl GetGridView()
        {
            return this.gridControl;
        }

        /// <summary>
        /// Works out the header totals again from the current line and payment lists through
        /// BillUtils.FillHeader, then writes the five amounts to their labels. Rows added through
        /// the grid count here only because the grid's BindingList wraps the same SaleLine list
        /// rather than a copy of it.
        /// </summary>
        public override void RefreshTotal()
        {
            base.RefreshTotal();
            var saleHeader = this.Models["SaleHeader"] as SaleHeader;
            var saleLines = this.Models["SaleLine"] as List<SaleLine>;
            var salePaymentLines = this.Models["SalePaymentLine"] as List<SalePaymentLine>;

            BillUtils.FillHeader(saleHeader, saleLines, salePaymentLines);
            this.txtTotalAmount.Text = string.Format(CONST_MONEY_FORMAT, saleHeader.TotalAmount);
            this.txtDiscountAmount.Text = string.Format(CONST_MONEY_FORMAT, saleHeader.TotalDiscountAmount);
            this.txtVatAmount.Text = string.Format(CONST_MONEY_FORMAT, saleHeader.VatAmount);
            this.txtCityTaxAmount.Text = string.Format(CONST_MONEY_FORMAT, saleHeader.CityTaxAmount);
            this.txtTotalPayAmount.Text = string.Format(CONST_MONEY_FORMAT, saleHeader.TotalPayAmount);
            // View is null until the grid has bound data. Once it has, the grid scrolls to the end
            // so the newest line stays visible.
            if (this.gridControl.View != null)
            {
                this.gridControl.ScrollToRowIndex(this.gridControl.View.Records.Count, ScrollToPosition.End);
            }
        }

        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            // BindingList<T> wraps the list it is given, so rows added or removed in the grid
            // change the "SaleLine" list itself. The cast throws if that entry is missing or is
            // not a List<SaleLine>.
            this.gridControl.ItemsSource = new BindingList<SaleLine>((List<SaleLine>)dataSources["SaleLine"]);
        }

        /// <summary>
        /// When the intent carries an OrderHeader, its hall, table, order type and guest counts are
        /// copied into the properties and labels, so FillHeader later writes them into a new sale.
        /// A null table id becomes 0.
        /// </summary>
        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            var order = this.Intent.GetObject<SolmeVik.RestaurantPOS.OrderHeader>("OrderHeader");
            if (order != null)
            {
                this.txtHall.Text = order.HallName;
                this.txtTable.Text = order.TableName;
                this.HallPkId = order.HallPkId;
                this.HallName = order.HallName;
                this.TablePkId = order.TablePkId ?? 0;
                this.TableName = order.TableName;

                this.OrderType = order.OrderType;
                this.GuestQty = order.GuestQty;
                this.GuestAdultQty = order.GuestAdultQty;
                this.GuestAdultWomenQty = order.GuestAdultWomenQty;
                this.GuestChildQty = order.GuestChildQty;
                this.GuestForeingQty = order.GuestForeingQty;
                this.GuestShowQty = order.GuestShowQty;
            }
        }

        /// <summary>
        /// Uses the configured cashier date, not the device clock. This date is shown at start-up
        /// and is written into every header that is not an order.
        /// </summary>
        protected override DateTime GetDocumentDate()
        {
            return GeneralConfiguration.ConfigModel.CashierDocumentDate;
        }

        /// <summary>
        /// The steps must run in this order: find the views, wire the buttons, set the date, build
        /// the menu cascade, define the grid columns, await the next document number, then start
        /// the clock loop. The code after the await runs only once the number arrives. Because the
        /// method is async void, the caller cannot observe any exception thrown after that point.
        /// </summary>
        public async override void InitControls()
        {
            base.InitControls();

            this.gridControl = FindViewById<GridControl>(Resource.Id.grid);

            this.gridViewItem = FindViewById<GridView>(Resource.Id.gridViewItem);
            this.gridViewMenu = FindViewById<GridView>(Resource.Id.gridViewMenu);
            this.gridViewMenuCategory = FindViewById<GridView>(Resource.Id.gridViewMenuCategory);

            this.llMenuView = FindViewById<LinearLayout>(Resource.Id.llMenuView);

            this.txtHall = FindViewById<SmartTextView>(Resource.Id.txtHall);
            this.txtTable = FindViewById<SmartTextView>(Resource.Id.txtTable);
            this.txtDocumentDate = FindViewById<SmartTextView>(Resource.Id.txtDocumentDate);
            this.txtDocumentNumber = FindViewById<SmartTextView>(Resource.Id.txtDocumentNumber);
            this.txtTime = FindViewById<SmartTextView>(Resource.Id.txtTime);
            this.txtCashier = FindViewById<SmartTextView>(Resource.Id.txtCashier);

            this.btnComment = FindViewById<ImageButton>(Resource.Id.btnComment);
            this.btnNumbering = FindViewById<ImageButton>(Resource.Id.btnNumbering);
            this.btnAddRow = FindViewById<ImageButton>(Resource.Id.btnAddRow);
            this.btnMinusRow = FindViewById<ImageButton>(Resource.Id.btnMinusRow);
            this.btnDeleteRow = FindViewById<ImageButton>(Resource.Id.btnDeleteRow);
            this.btnDiscount = FindViewById<ImageButton>(Resource.Id.btnDiscount);

            this.btnComment.Click += BtnComment_Click;
            this.btnNumbering.Click += BtnNumbering_Click;
            this.btnAddRow.Click += BtnAddRow_Click;
            this.btnMinusRow.Click += BtnMinusRow_Click;
            this.btnDeleteRow.Click += BtnDeleteRow_Click;
            this.btnDiscount.Click += BtnDiscount_Click;

            this.txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
            this.txtDiscountAmount = FindViewById<SmartTextView>(Resource.Id.txtDiscountAmount);
            this.txtVatAmount = FindViewById<SmartTextView>(Resource.Id.txtVatAmount);
            this.txtCityTaxAmount = FindViewById<SmartTextView>(Resource.Id.txtCityTaxAmount);
            this.txtTotalPayAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalPayAmount);

            // This must follow the FindViewById of txtDocumentDate, because the DocumentDate
            // setter writes to that view.
            this.DocumentDate = GetDocumentDate();

            var btnCancelDoc = FindViewById<SmartButton>(Resource.Id.btnCancelDoc);
            var btnSaveDoc = FindViewById<SmartButton>(Resource.Id.btnSaveDoc);

            // Cancel just finishes the activity; nothing in Models is sent anywhere.
            btnCancelDoc.Click += (sender, e) => { this.Finish(); };
            btnSaveDoc.Click += (sender, e) => { SaveOrder(); };

            btnCancelDoc.SetBackgroundTint("colorCancelTile");
            btnSaveDoc.SetBackgroundTint("colorGreenTile");

            // RefreshView, an empty method, is passed as the adapter callback, so a selection
            // causes no extra redraw beyond what the ItemClick handlers do.
            this.gridViewMenuCategory.Adapter = new TableChooseListAdapter<MenuCategory>(this, GeneralConfiguration.ConfigModel.MenuCategories.OrderBy(a => a.ViewOrder).ToList(), RefreshView);
            this.gridViewMenuCategory.ItemClick += (sender, e) =>
            {
                // Each ItemClick handler reads the tapped row's PkId from its adapter and passes
                // it down the cascade: category to DrawMenu, group to DrawItem, item to
                // AddSaleItem.
                DrawMenu(((BaseEntity)(this.gridViewMenuCategory.Adapter as TableChooseListAdapter<MenuCategory>).GetRow(e.Position)).PkId);
            };

            this.gridViewMenu.ItemClick += (sender, e) =>
            {
                DrawItem(((BaseEntity)(this.gridViewMenu.Adapter as TableChooseListAdapter<ItemPickGroup>).GetRow(e.Position)).PkId);
            };

            this.gridViewItem.ItemClick += (sender, e) =>
            {
                AddSaleItem((this.gridViewItem.Adapter as TableFoodListAdapter<ItemView>).GetRow(e.Position));
            };

            // Opens on the first category by default. This assumes at least one menu category is
            // configured, since GetRow(0) is read without a check.
            DrawMenu(((BaseEntity)(this.gridViewMenuCategory.Adapter as TableChooseListAdapter<MenuCategory>).GetRow(0)).PkId);
            this.gridViewMenuCategory.SetItemChecked(0, true);
            this.gridViewMenuCategory.SetSelection(0);

            // The three numeric columns show up to two decimals, for example 1234.5 as 1,234.5,
            // while the totals labels use the whole-number CONST_MONEY_FORMAT.
            this.gridControl.RowHeight = 40;
            this.gridControl.AddColumn("ItemId", "Код", true, ColumnSizer.Star, GridFieldType.Text);
            this.gridControl.AddColumn("ItemName", "Нэр", true, ColumnSizer.Star, GridFieldType.Text);
            this.gridControl.AddColumn("Price", "Үнэ", true, ColumnSizer.Star, GridFieldType.Number).Format = "##,##0.##";
            this.gridControl.AddColumn("Qty", "Тоо", true, ColumnSizer.Star, GridFieldType.Number).Format = "##,##0.##";
            this.gridControl.AddColumn("PayAmount", "Дүн", true, ColumnSizer.Star, GridFieldType.Number).Format = "##,##0.##";

            this.txtCashier.Text = ApplicationController.CurrentUser.Name;

            using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
            {
                // The number is fetched once, when the screen opens. FillControls overwrites it
                // when an existing document is loaded.
                this.txtDocumentNumber.Text = await businessLogic.GetNextDocumentNumber();
            }

            // Background loop that, every 10 seconds until the activity is destroyed, posts an
            // update of the date label (from the cashier date) and the clock label to the UI
            // thread. Exceptions are swallowed, so one failed tick does not end the loop. The
            // sleep sits in finally, so even a failed tick waits before the next try.
            AsyncUtils.RunAsync(() =>
            {
                try
                {
                    while (!this.IsDestroyed)
                    {
                        try
                        {
                            this.RunOnUiThread(() =>
                            {
                                this.txtDocumentDate.Text = GeneralConfiguration.ConfigModel.CashierDocumentDate.Date.ToString("yyyy/MM/dd");
                                this.txtTime.Text = string.Format(" {0:HH:mm}", DateTime.Now);
                            });
                        }
                        catch
                        {
                        }
                        finally
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                        }
                    }
                }
                catch
                {
                }
            });
        }

        /// <summary>
        /// Save sequence: validate, fill the header, run the date-close check, require lines for a
        /// new sale, ask the server whether the order can still be saved, then save, refresh the
        /// main list and close. Any exception, including one from AllowSaveBill, ends in the catch,
        /// which closes the loading dialog and shows the error.
        /// </summary>
        private async void SaveOrder()
        {
            try
            {
                if (!this.ValidateControls())
                {
                    return;
                }

                this.FillModel();

                var saleHeader = this.Models["SaleHeader"] as SaleHeader;
                await RestaurantPOSUtils.AllowSaveBill(this.DocumentDate, saleHeader.Status, "Өмнөх өдрийн хаалт хийгдээгүй байна.");

                // A new sale (OrderDocumentPkId 0) with no lines is refused with a notice. An
                // existing order may be saved with an empty line list, for example after all its
                // rows were deleted.
                if (this.OrderDocumentPkId == 0 && !(this.Models["SaleLine"] as List<SaleLine>).Any())
                {
                    UserInterfaceUtils.ShowNotificationInfo(this, "Өгөгдөлөө бүрэн оруулна уу.", "Анхааруулга.");
                    return;
                }

                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                {
                    // A non-empty message from CheckOrder means the order must not be saved. The
                    // user sees it as a warning and the screen closes without saving.
                    var checkOrderMessage = await businessLogic.CheckOrder(this.OrderDocumentPkId);
                    if (!string.IsNullOrEmpty(checkOrderMessage))
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, checkOrderMessage, "Анхааруулга");
                        this.Finish();
                        return;
                    }

                    await businessLogic.SaveOrder(this.Models);

                    // Static hook to the main screen's reload; it is null-checked because no main
                    // screen may have set it.
                    if (MainFragment.MainLoadData != null)
                    {
                        MainFragment.MainLoadData();
                    }

                    UserInterfaceUtils.CloseLoading();
                    this.Finish();
                }
            }
            catch (Exception error)
            {
                // CloseLoading also runs when the failure happened before ShowLoading, for example
                // in FillHeader.
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowError(this, error, "Алдаа");
            }
        }

        public override void ClearControls()
        {
            base.ClearControls();
        }

        /// <summary>
        /// Beyond the base checks, a configured restaurant and POS are required, because FillHeader
        /// and SetSelectedObjectAction read their Name and PkId directly. Only the first missing
        /// one is reported.
        /// </summary>
        public override bool ValidateControls()
        {
            var isValid = base.ValidateControls();

            if (isValid)
            {
                if (GeneralConfiguration.ConfigModel.Restaurant == null)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Ресторан тохируулаагүй байна.", "Анхааруулга.");
                    isValid = false;
                }
                else if (GeneralConfiguration.ConfigModel.POS == null)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "ПОС тохируулаагүй байна.", "Анхааруулга.");
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Copies the loaded header into the screen and the backing properties, so that FillHeader
        /// writes the same table, hall, order type and guest values back on save.
        /// </summary>
        protected override void FillControls()
        {
            base.FillControls();

            var saleHeader = (SaleHeader)this.Models["SaleHeader"];

            this.DocumentNumber = saleHeader.DocumentNumber;
            this.DocumentDate = saleHeader.DocumentDate;
            this.TablePkId = saleHeader.TablePkId ?? 0;
            this.TableName = saleHeader.TableName;
            this.txtTable.Text = saleHeader.TableName;

            this.HallPkId = saleHeader.HallPkId;
            this.HallName = saleHeader.HallName;
            this.txtHall.Text = saleHeader.HallName;

            this.OrderType = saleHeader.OrderType;
            this.GuestQty = saleHeader.GuestQty;
            this.GuestAdultQty = saleHeader.GuestAdultQty;
            this.GuestAdultWomenQty = saleHeader.GuestAdultWomenQty;
            this.GuestChildQty = saleHeader.GuestChildQty;
            this.GuestForeingQty = saleHeader.GuestForeingQty;
            this.GuestShowQty = saleHeader.GuestShowQty;

            // Moves on to a new ticket, so lines added or changed after loading carry a number
            // that differs from the lines already stored.
            this.TicketId++;

            this.RefreshTotal();
        }

        /// <summary>
        /// Every model key the other methods index is created here, empty, so RefreshTotal and
        /// FillHeader work on a brand-new sale before anything is loaded.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            this.Models.Add("SaleHeader", new SaleHeader());
            this.Models.Add("SaleLine", new List<SaleLine>());
            this.Models.Add("SalePaymentLine", new List<SalePaymentLine>());
            this.Models.Add("SaleDeletedLine", new List<SaleDeletedLine>());
        }

        /// <summary>
        /// Models from the server arrive as List&lt;object&gt; whose elements' ToString gives JSON,
        /// and each element is deserialized into its entity. The header uses only the first
        /// element, so an empty list throws. The Select-to-object followed by Cast produces a typed
        /// List&lt;T&gt;, which is the type the other methods cast Models entries back to.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            switch (modelName)
            {
                case "SaleHeader":
                    this.Models[modelName] = JsonConvert.DeserializeObject<SaleHeader>((model as List<object>)[0].ToString());
                    break;

                case "SaleLine":
                    var saleLines = (model as List<object>);
                    this.Models[modelName] = saleLines.Select(a => (object)JsonConvert.DeserializeObject<SaleLine>(a.ToString())).Cast<SaleLine>().ToList();
                    break;

                case "SalePaymentLine":
                    var salePaymentLines = (model as List<object>);
                    this.Models[modelName] = salePaymentLines.Select(a => (object)JsonConvert.DeserializeObject<SalePaymentLine>(a.ToString())).Cast<SalePaymentLine>().ToList();
                    break;

                case "SaleDeletedLine":
                    var deleteLines = (model as List<object>);
                    this.Models[modelName] = deleteLines.Select(a => (object)JsonConvert.DeserializeObject<SaleDeletedLine>(a.ToString())).Cast<SaleDeletedLine>().ToList();
                    break;

                default:
                    base.SetModel(modelName, model);
                    break;
            }
        }

        /// <summary>
        /// Баримт хадгалахад хэрэгтэй model object -оо заавал дамжуулдаг. 
        /// </summary>
        public override void FillModel()
        {
            base.FillModel();
            // The totals, ids, waiter, table and configuration values are put into the header
            // here, right before SaveOrder sends Models.
            this.FillHeader();
        }

        /// <summary>
        /// Өгөгдлийг сервераас авна.
        /// </summary>
        protected override async System.Threading.Tasks.Task GetDocument()
        {
            // Turns a stored order into a sale: the header and line properties are copied by
            // reflection onto new SaleHeader and SaleLine objects that belong to this document's
            // PkId. The header and lines in Models are replaced, but SalePaymentLine keeps
            // whatever it already held.
            using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
            {
                var orderModel = await businessLogic.GetOrderDocument(this.PkId);

                var saleHeader = new SaleHeader();
                var saleLine = new List<SaleLine>();
                var salePaymentLines = new List<SalePaymentLine>();

                var order = orderModel.OrderHeader;
                var orderLines = orderModel.OrderLines;

                // A non-zero value here switches deletions of printed rows over to the reason flow
                // and lets SaveOrder accept an empty line list.
                this.OrderDocumentPkId = orderModel.OrderHeader.DocumentPkId;

                ReflectionUtils.CopyPropertyValues(order, saleHeader);
                saleHeader.DocumentPkId = this.PkId;

                // These status changes are made to the order object after its values were copied,
                // so they do not reach saleHeader.
                order.OrderStatus = "D";
                order.KitchenStatus = EntityValue.YES;
                order.Status = EntityStatus.MODIFIED;

                orderLines.ForEach(a =>
                {
                    var newLine = new SaleLine();
                    ReflectionUtils.CopyPropertyValues(a, newLine);
                    
                    newLine.DocumentPkId = this.PkId;
                    // Copied lines are marked UNCHANGED, unlike rows from AddSaleItem, which are
                    // marked ADDED.
                    newLine.Status = EntityStatus.UNCHANGED;
                    saleLine.Add(newLine);
                });

                this.Models["SaleHeader"] = saleHeader;
                this.Models["SaleLine"] = saleLine;
            }
        }

        #region Utility Methods
        /// <summary>
        /// Борлуулалт буюу захиалгын толгойн утгыг оноож өгнө.
        /// </summary>
        private void FillHeader()
        {
            this.DocumentDesc = "ПОС-ын борлуулалт";

            var saleHeader = (SaleHeader)this.Models["SaleHeader"];
            var saleLines = this.Models["SaleLine"] as List<SaleLine>;
            var salePaymentLines = this.Models["SalePaymentLine"] as List<SalePaymentLine>;

            // A header id is created only for a new document that has none yet, so repeated saves
            // of the same new sale keep one PkId.
            if (this.EntryMode == EntryMode.New && saleHeader.PkId == 0)
            {
                saleHeader.PkId = EntityUtils.CreateNewPkId();
            }

            saleHeader.DocumentPkId = this.PkId;
            saleHeader.DocumentType = this.DocumentType;
            // For an order the header keeps the date it was loaded with; any other sale is dated
            // with the cashier date at save time.
            if (!IsOrder)
            {
                saleHeader.DocumentDate = GetDocumentDate();
            }

            saleHeader.DocumentNumber = this.DocumentNumber;
            saleHeader.KitchenStatus = null;
            // The kitchen status becomes "N" only when kitchen use is on and at least one line has
            // a KitchenPkId above 0 and ItemTypes "Kitchen"; otherwise it stays null.
            if (GeneralConfiguration.UseKitchen)
            {
                if (saleLines.Count(a => a.KitchenPkId.GetValueOrDefault() > 0 && a.ItemTypes == "Kitchen") > 0)
                {
                    saleHeader.KitchenStatus = "N";
                }
            }

            if (!string.IsNullOrEmpty(this.DocumentNumber))
            {
                // BillNumber is the document number parsed as a whole number; Convert.ToInt64
                // throws a FormatException on non-numeric text such as "A-12".
                saleHeader.BillNumber = Convert.ToInt64(this.DocumentNumber);
            }

            // The current user becomes the waiter for a new non-order sale, or whenever no waiter
            // is set. An order that already has waiter 17 keeps 17.
            if ((!IsOrder && this.EntryMode == EntryMode.New) || saleHeader.WaiterPkId.GetValueOrDefault() == 0)
            {
                saleHeader.WaiterPkId = ApplicationController.CurrentUser.PkId;
                saleHeader.WaiterId = ApplicationController.CurrentUser.Id;
                saleHeader.WaiterName = ApplicationController.CurrentUser.Name;
            }

            BillUtils.FillHeader(saleHeader, saleLines, salePaymentLines);
            saleHeader.TableName = TableName;
            saleHeader.TablePkId = this.TablePkId;
            saleHeader.HallPkId = this.HallPkId;
            saleHeader.HallName = this.HallName;
            saleHeader.GuestKeyPkId = this.GuestKeyPkId;
            saleHeader.GuestKeyId = this.GuestKeyId;
            saleHeader.GuestKeyName = this.GuestKeyName;

            // Захиалгат бөгөөс хадгаламжлаад ирдэг тоонууд.
            saleHeader.GuestQty = GuestQty;
            saleHeader.GuestForeingQty = GuestForeingQty;
            saleHeader.GuestAdultQty = GuestAdultQty;
            saleHeader.GuestChildQty = GuestChildQty;
            saleHeader.GuestAdultWomenQty = GuestAdultWomenQty;
            saleHeader.GuestShowQty = GuestShowQty;
            saleHeader.OrderType = OrderType;

            // Reads the configured restaurant and POS without null checks; ValidateControls is
            // what guarantees both are set.
            saleHeader.StoreName = GeneralConfiguration.ConfigModel.Restaurant.Name;
            saleHeader.POSPkId = GeneralConfiguration.ConfigModel.POS.PkId;
            saleHeader.RestaurantPkId = GeneralConfiguration.ConfigModel.Restaurant.PkId;
            saleHeader.Status = this.EntryMode == EntryMode.New ? EntityStatus.ADDED : EntityStatus.MODIFIED;
        }

        /// <summary>
        /// Борлуулалт дээр бараа нэмэхэд ажилладаг метод.
        /// </summary>
        private void AddSaleItem(ItemView item, decimal qty = 1)
        {
            if (item == null)
            {
                return;
            }

            // City tax comes from the configuration first. When it is YES and tax is set per item,
            // the item's own flag replaces it, so an item can turn city tax off but never on.
            var hasCityTax = GeneralConfiguration.IsCityTaxPayer(this.IsDirectSale);
            if (hasCityTax == EntityValue.YES &&  GeneralConfiguration.CityTaxByItem)
            {
                hasCityTax = item.HasCityTax;
            }

            // Every line added here is marked as carrying VAT. The price without VAT is derived
            // from the sale price and both tax flags.
            var hasVat = EntityValue.YES;
            var basePrice = item.SalePrice;
            var basePriceNonVat = BillUtils.GetSalePriceNonVat(basePrice, hasVat, hasCityTax);
            var price = BillUtils.GetSalePrice(basePrice);

            // Time-billed items start at quantity 0, so their amount starts at 0.
            if (item.IsTime == EntityValue.YES)
            {
                qty = 0;
            }

            // For example, a price of 5,000 at quantity 1 gives an amount of 5,000. BaseAmount
            // below uses the item's raw SalePrice rather than the value from GetSalePrice.
            decimal amount = price * qty;
            var discountFactor = 0;
            // With discountFactor fixed at 0, itemDiscount is always 0.
            decimal itemDiscount = ApplicationUtils.Round((basePrice * discountFactor) / 100);
            var itemPrintName = string.IsNullOrEmpty(item.PrintName) ? item.Name : item.PrintName;
            // Appending string.Empty turns a null name into "" before Length is read. A
            // 35-character name is cut to its first 30 characters.
            if ((itemPrintName + string.Empty).Length > 30)
            {
                itemPrintName = itemPrintName.Substring(0, 30);
            }

            var saleLine = new SaleLine
            {
                PkId = EntityUtils.CreateNewPkId(),
                ItemPkId = item.PkId,
                ItemName = item.Name,
                ItemPrintName = itemPrintName,
                IsUseDiscount = item.IsUseDiscount,
                IsPrintToKitchen = item.IsPrintToKitchen,
                ItemId = item.Id,
                BasePrice = basePrice,
                BasePriceNonVat = basePriceNonVat,
                Price = price,
                Qty = qty,
                DocumentPkId = this.PkId,
                PrinterPkId = item.PrinterPkId,
                FreeQty = EntityValue.ZERO,
                Measure = item.Measure,
                Barcode = item.Barcode,
                VatpsCategoryId = item.VatpsCategoryId,
                Amount = amount,
                BaseAmount = item.SalePrice * qty,
                HasCityTax = hasCityTax,
                HasVat = hasVat,
                ItemDiscount = itemDiscount,
                TicketId = this.TicketId,
                CreatedDate = DateTime.Now,
                ModifiedDate = DateTime.Now,
                DocumentDate = this.DocumentDate,
                IsTime = item.IsTime,
                IsTimeEnd = EntityValue.NO,
                HasBonus = item.HasBonus,
                UseBonus = item.UseBonus,
                ItemTypes = item.ItemType,
                POSPkId = GeneralConfiguration.POS == null ? (long?)null : GeneralConfiguration.POS.PkId,
                FeeItemPercent = item.FeeItemPercent,
                CookerItemStatus = string.IsNullOrEmpty(item.ItemType) ? "" : SolmeVik.RestaurantPOS.ItemStatus.NotBegin,
                Status = EntityStatus.ADDED
            };

            // The finished row goes through BillUtils.SaleRowChanged before it is added, so the
            // grid and RefreshTotal see its derived values.
            BillUtils.SaleRowChanged(saleLine);

            (this.gridControl.ItemsSource as BindingList<SaleLine>).Add(saleLine);
            this.RefreshTotal();
        }

        /// <summary>
        /// Разделийг зурдаг метод.
        /// </summary>
        private void DrawMenu(long menuPkId)
        {
            // Pick groups are filtered to the chosen category and sorted by ViewOrder. When the
            // category has none, the menu and item grids keep showing whatever was there before.
            var menuNodes = GeneralConfiguration.ConfigModel.ItemPickGroups.Where(a => a.MenuCategoryPkId == menuPkId).OrderBy(a => a.ViewOrder).ToList();
            if (menuNodes != null && menuNodes.Count > 0)
            {
                this.gridViewMenu.Adapter = new TableChooseListAdapter<ItemPickGroup>(this, menuNodes, RefreshView);
                // The first pick group is drawn and checked at once, so the item grid always
                // belongs to a visible selection.
                this.DrawItem(((BaseEntity)(this.gridViewMenu.Adapter as TableChooseListAdapter<ItemPickGroup>).GetRow(0)).PkId);

                this.gridViewMenu.SetItemChecked(0, true);
                this.gridViewMenu.SetSelection(0);

                // With one pick group or fewer the strip is hidden, and the user goes straight to
                // the items.
                if (menuNodes.Count <= 1)
                {
                    this.llMenuView.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.llMenuView.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Бараануудыг зурдаг метод.
        /// </summary>
        private void DrawItem(long menuPkId)
        {
            // Items are filtered to the pick group and sorted by ViewOrder. An empty group leaves
            // the previous items on screen.
            var items = GeneralConfiguration.ConfigModel.Items.Where(a => a.ItemPickGroupPkId == menuPkId).OrderBy(a => a.ViewOrder).ToList();
            if (items != null && items.Count > 0)
            {
                this.gridViewItem.Adapter = new TableFoodListAdapter<ItemView>(this, items, RefreshView);
            }
        }

        public void RefreshView()
        {
        }

        /// <summary>
        /// Called back from the reason list with the chosen Reason, or null. The selected row is
        /// either reduced by one unit or deleted, and the change is recorded as a SaleDeletedLine
        /// in Models.
        /// </summary>
        public void SetSelectedObjectAction(object selectedObject)
        {
            var saleLine = this.GetSelectedRow<SaleLine>();
            var saleHeader = (SaleHeader)this.Models["SaleHeader"];
            var reason = selectedObject as Reason;

            // Without the delete-time permission, and with a positive limit, rows older than the
            // limit can't be touched. For example, with a limit of 15 a row created 20 minutes ago
            // throws a warning. The check reads CreatedDate.Value, which throws when CreatedDate
            // is null.
            if (!ApplicationUtils.HasPermission("DelPOSOrderDeleteTime", "DelPOSOrderDeleteTime") && GeneralConfiguration.POSOrderDeleteTime > 0)
            {
                if ((DateTime.Now - saleLine.CreatedDate.Value).TotalMinutes > GeneralConfiguration.POSOrderDeleteTime)
                {
                    throw ExceptionUtils.GetWarningException("Устгах хугацаа хэтэрсэн тул устгах боломжгүй байна.");
                }
            }

            var deleteLine = new SaleDeletedLine();
            ReflectionUtils.CopyPropertyValues(saleLine, deleteLine);
            deleteLine.Status = EntityStatus.ADDED;
            deleteLine.WaiterPkId = ApplicationController.CurrentUser.PkId;
            deleteLine.RestaurantPkId = GeneralConfiguration.ConfigModel.Restaurant.PkId;

            deleteLine.PkId = EntityUtils.CreateNewPkId();
            deleteLine.DocumentNumber = this.DocumentNumber;
            deleteLine.TableName = TableName;
            deleteLine.TablePkId = TablePkId;
            // A null selection stores a fixed fallback reason name and a null reason id.
            deleteLine.ReasonName = selectedObject == null ? "тодорхойгүй" : reason.Name;
            deleteLine.ReasonPkId = selectedObject == null ? (long?)null : reason.PkId;
            deleteLine.SaleLineCreatedBy = saleLine.CreatedBy;
            deleteLine.SaleLineCreatedDate = saleLine.CreatedDate;
            deleteLine.DocumentCreatedBy = saleHeader.CreatedBy;
            deleteLine.DocumentCreatedDate = saleHeader.CreatedDate;

            // In the minus case the record is for exactly one unit at the row price, and the row
            // itself drops by one through ChangeQty. In the delete case the record keeps the row's
            // full copied quantity.
            if (this.IsMinusItem)
            {
                deleteLine.Qty = EntityValue.ONE;
                deleteLine.Amount = deleteLine.Price;

                this.ChangeQty(saleLine, saleLine.Qty - 1, saleLine.Qty);

                BillUtils.SaleRowChanged(saleLine);
                EntityStatus.ChangeStatus(saleLine);
            }
            else
            {
                this.DeleteLineRow();
            }

            (this.Models["SaleDeletedLine"] as List<SaleDeletedLine>).Add(deleteLine);
        }

        /// <summary>
        /// Asks for a reason only when it matters. With no selection, no existing order, or nothing
        /// printed on the row, it deletes at once; an unprinted row on a new sale, for example,
        /// just disappears. Otherwise it stores the minus flag, registers the static callback and
        /// opens the reason list.
        /// </summary>
        private void CopyToSaleDeletedLine(bool isMinusItem = false)
        {
            var selectedRow = this.GetSelectedRow<SaleLine>();
            if (selectedRow == null || this.OrderDocumentPkId == 0 || selectedRow.PrintedQty == decimal.Zero)
            {
                DeleteLineRow();
                return;
            }

            this.IsMinusItem = isMinusItem;
            BaseInfoListActivity.SetSelectedObjectAction = SetSelectedObjectAction;

            ActivityUtils.StartActivity(typeof(ReasonListActivity), this, null);
        }

        /// <summary>
        /// Entry point for the delete button. For printed rows on an order it requires
        /// DeleteSaleItem or the admin role, then passes the row on to CopyToSaleDeletedLine as a
        /// whole-row delete.
        /// </summary>
        private void DeleteLine()
        {
            try
            {
                var selectedRow = this.GetSelectedRow<SaleLine>();
                if (selectedRow == null)
                {
                    return;
                }

                if (IsOrder && selectedRow.PrintedQty > 0 && !this.HasPermission("DeleteSaleItem") && !ApplicationController.HasAdminRole)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Анхааруулга.", "Захиалга устгах эрх олгогдоогүй байна.");
                    return;
                }

                var childItems = (this.gridControl.ItemsSource as BindingList<SaleLine>).Where(a => a.ParentPkId == selectedRow.PkId).ToList();
                this.CopyToSaleDeletedLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the selected row and every row whose ParentPkId points to it. The children are
        /// collected before DeleteRow runs, while the parent is still the selection. The permission
        /// check is repeated because CopyToSaleDeletedLine and SetSelectedObjectAction reach this
        /// method directly.
        /// </summary>
        private void DeleteLineRow()
        {
            try
            {
                var selectedRow = this.GetSelectedRow<SaleLine>();
                if (selectedRow == null)
                {
                    return;
                }

                if (IsOrder && selectedRow.PrintedQty > 0 && !this.HasPermission("DeleteSaleItem") && !ApplicationController.HasAdminRole)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Анхааруулга.", "Захиалга устгах эрх олгогдоогүй байна.");
                    return;
                }

                var childItems = (this.gridControl.ItemsSource as BindingList<SaleLine>).Where(a => a.ParentPkId == selectedRow.PkId).ToList();
                this.DeleteRow<SaleLine>();
                childItems.ForEach(a => (this.gridControl.ItemsSource as BindingList<SaleLine>).Remove(a));
                this.RefreshTotal();

                selectedRow = this.GetSelectedRow<SaleLine>();
                gridControl.Refresh();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Steps the selected row by qty (plus or minus 1 from the buttons) and decides the path.
        /// Reaching zero deletes the row. Dropping below the printed quantity goes through the
        /// reason flow. Any other change is applied at once.
        /// </summary>
        private void AddItemQty(decimal qty)
        {
            var line = this.GetSelectedRow<SaleLine>();
            if (line == null)
                return;

            line.ClearTaxCleared();
            // On an order, a decrease that would leave less than the printed quantity needs
            // DeleteSaleItem or the admin role.
            if (IsOrder && qty < 0 && line.PrintedQty > (line.Qty + qty) && !this.HasPermission("DeleteSaleItem") && !ApplicationController.HasAdminRole)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Анхааруулга.", "Захиалга устгах эрх олгогдоогүй байна.");
                return;
            }

            // A non-admin user who holds the NotAddItem permission can't change quantities through
            // these buttons in either direction.
            if (this.HasPermission("NotAddItem") && !ApplicationController.HasAdminRole)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Анхааруулга.", "Бараа нэмж бичих боломжгүй байна.");
                return;
            }

            try
            {
                bool changeQty = false;
                if (line == null)
                    return;

                // A decrease larger than the quantity is clamped; for example Qty 2 with a step of
                // -5 becomes -2.
                if (qty < 0 && (qty * -1) > line.Qty)
                {
                    qty = line.Qty * -1;
                }

                // With Qty 1 the step ends at 0 and the row is deleted. With Qty 3 and PrintedQty
                // 3, going to 2 is under the printed count, so the reason flow runs. With Qty 3
                // and PrintedQty 1, going to 2 is applied directly.
                if (qty < 0)
                {
                    if (line.Qty + qty == 0)
                    {
                        this.DeleteLine();
                    }
                    else if (line.Qty + qty < line.PrintedQty)
                    {
                        this.CopyToSaleDeletedLine(true);
                    }
                    else
                    {
                        changeQty = true;
                    }
                }
                else
                {
                    changeQty = true;
                }

                if (changeQty)
                {
                    this.ChangeQty(line, line.Qty + qty, line.Qty);
                    BillUtils.SaleRowChanged(line);
                    EntityStatus.ChangeStatus(line);
                }

                this.RefreshTotal();
            }
            catch (Exception error)
            {
                // Warnings thrown during the change, such as the one from CheckDocument, are shown
                // here rather than passed to the click handler.
                UserInterfaceUtils.ShowError(this, error, "Алдаа");
            }
        }
        
        /// <summary>
        /// Бараа эсвэл үйлчилгээний тоо өөрчлөгдөхөд ажиллана.
        /// </summary>
        private bool CheckAllowChangeQty(SaleLine line)
        {
            int displayMinutes = 0;
            if (displayMinutes != 0)
            {
                int accumulatedMinutes = 0;
                if (accumulatedMinutes > displayMinutes * accumulatedMinutes)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Анхааруулга.", "Тоо хэмжээ өөрчлөх боломжгүй байна.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null until BindDataSources has set the grid's ItemsSource.
        /// </summary>
        private BindingList<SaleLine> GetSaleLines()
        {
            var saleLines = this.gridControl.ItemsSource as BindingList<SaleLine>;
            return saleLines;
        }

        private bool AllowAddItem(SaleLine line)
        {
            int displayMinutes = 0;
            if (displayMinutes != 0)
            {
                int accumulatedMinutes = 0;
                displayMinutes = displayMinutes * accumulatedMinutes;
                int displayPrice = 0;
                int accumulatedPrice = 0;
                int maxCount = 0;
                int displayCount = 0;

                if (maxCount != 0 && displayCount >= maxCount ||
                    displayPrice != 0 &&
                    accumulatedPrice != 0 &&
                    line.Qty >= accumulatedPrice)
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Тоо хэмжээ өөрчлөгдөхөд ажиллах метод.
        /// </summary>
        private SaleLine ChangeQty(SaleLine line, decimal qty, decimal oldQty)
        {
            int calculateIntervalMinutes = 0;
            if (qty != oldQty)
            {
                this.CheckDocument(line);
            }

            // The row's own discount percent is used when it is non-zero; otherwise 0 is passed.
            if (line.IsUseDiscount == EntityValue.YES)
            {
                BillUtils.FillSaleLineDiscount(line.DiscountPercent != 0 ? line.DiscountPercent : calculateIntervalMinutes, 0, line);
            }

            if (!this.CheckAllowChangeQty(line))
            {
                return line;
            }

            int autoAmount = 0;
            
            int freeQty = 0;
            var lines = this.GetSaleLines();
            
            if (autoAmount != 0)
            {
                decimal mainItemQty = this.GetMainItemQty();

                if (!this.AllowAddItem(line) && qty > oldQty)
                {
                    return line;
                }

                line.Qty = ApplicationUtils.Round(qty, 4);
                decimal currentQty = lines.Where(a => a.ModifierPkId == line.ModifierPkId && a.ParentPkId == line.ParentPkId).Sum(a => a.Qty);
                decimal currentFreeQty = lines.Where(a => a.ModifierPkId == line.ModifierPkId && a.ParentPkId == line.ParentPkId && a.ItemPkId != line.ItemPkId).Sum(a => a.FreeQty);
                if (freeQty == 0)
                {
                    autoAmount = 0;
                }

                line.FreeQty = ApplicationUtils.Round(autoAmount * mainItemQty - currentFreeQty, 4);
                if (line.FreeQty > line.Qty)
                {
                    line.FreeQty = line.Qty;
                }

                if (line.Qty < line.FreeQty && qty > oldQty)
                {
                    qty = line.Qty = line.FreeQty;
                }

                if (line.FreeQty < 0)
                {
                    line.FreeQty = 0;
                }
            }
            else
            {
                line.Qty = qty;
                // Child rows scale in proportion: with the parent going from 2 to 3, a child Qty
                // of 2 becomes 3 and a FreeQty of 1 becomes 1.5, rounded to 4 places. When oldQty
                // is 0 and a child exists, the decimal division throws DivideByZeroException.
                lines.Where(a => a.ParentPkId == line.PkId).ToList().ForEach(a =>
                {
                    a.FreeQty = ApplicationUtils.Round((a.FreeQty / oldQty) * qty, 4);
                    a.Qty = ApplicationUtils.Round((a.Qty / oldQty) * qty, 4);
                    BillUtils.SaleRowChanged(a);
                });
            }
            
            this.FillSaleLinePrice(line, true, true);

            line.TicketId = this.TicketId;

            this.gridControl.UpdateDataRow(this.gridControl.SelectedIndex);
            gridControl.Refresh();
            gridControl.RefreshDrawableState();
            return line;
        }

        /// <summary>
        /// Returns the quantity of the row keyed by CurrentSaleLinePkId, or 0 when there is none.
        /// SingleOrDefault throws if two rows share that key.
        /// </summary>
        public decimal GetMainItemQty()
        {
            decimal mainItemQty = 0;
            var mainItem = (this.Models["SaleLine"] as List<SaleLine>).Where(a => a.PkId == this.CurrentSaleLinePkId).SingleOrDefault();
            if (mainItem != null)
            {
                mainItemQty = mainItem.Qty;
            }
            return mainItemQty;
        }
        
        /// <summary>
        /// Үнэ тооцоолох.
        /// </summary>
        private void FillSaleLinePrice(SaleLine saleLine, bool allowRefreshTotal = false, bool allItemWithWholePrice = false)
        {
            if (saleLine == null)
            {
                return;
            }

            decimal baseAmount = saleLine.BasePrice;
            BillUtils.SaleRowChanged(saleLine);
            if (allowRefreshTotal)
            {
                this.RefreshTotal();
            }
        }

        /// <summary>
        /// Throws a warning whenever any row for the same item has FeeItemPercent above 0. Since
        /// the row itself counts, the quantity of a percentage-fee item can't be changed once it is
        /// on the list.
        /// </summary>
        public void CheckDocument(SaleLine saleLine)
        {
            var saleLines = this.Models["SaleLine"] as List<SaleLine>;
            if (saleLines.Count(a => a.ItemPkId == saleLine.ItemPkId && a.FeeItemPercent > 0) > 0)
            {
                throw ExceptionUtils.GetWarningException("Хувь тооцох барааг олноор оруулах боломжгүй.");
            }
        }

        /// <summary>
        /// Callback set on CommentActivity; writes the returned note onto the row selected at that
        /// moment, or does nothing when no row is selected.
        /// </summary>
        public void FillComment(string comment)
        {
            var saleLine = this.GetSelectedRow<SaleLine>();
            if (saleLine == null)
            {
                return;
            }

            saleLine.ItemNote = comment;
        }

        /// <summary>
        /// Callback set on QtyActivity. It sets an absolute quantity on the selected row by going
        /// straight to ChangeQty, so the permission and delete routing of AddItemQty do not apply.
        /// </summary>
        public void ChangeQty(decimal qty)
        {
            var saleLine = this.GetSelectedRow<SaleLine>();
            if (saleLine == null)
            {
                return;
            }

            this.ChangeQty(saleLine, qty, saleLine.Qty);
        }


        /// <summary>
        /// Хөнгөлөлт өгөх.
        /// </summary>
        private void BtnDiscount_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Устгах.
        /// </summary>
        private void BtnDeleteRow_Click(object sender, EventArgs e)
        {
            // Goes through DeleteLine so that the permission check and the reason flow apply.
            DeleteLine();
        }

        /// <summary>
        /// 1 хорогдуулах.
        /// </summary>
        private void BtnMinusRow_Click(object sender, EventArgs e)
        {
            // Same routing as the keypad path only in part: the zero, printed and permission cases
            // of AddItemQty all apply here.
            this.AddItemQty(-1);
        }

        /// <summary>
        /// 1 нэмэх.
        /// </summary>
        private void BtnAddRow_Click(object sender, EventArgs e)
        {
            this.AddItemQty(1);
        }

        /// <summary>
        /// Тоог тодорхойлоно.
        /// </summary>
        private void BtnNumbering_Click(object sender, EventArgs e)
        {
            try
            {
                var saleLine = this.GetSelectedRow<SaleLine>();
                if (saleLine == null)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Хоол сонгоогүй байна", "Анхааруулга");
                    return;
                }

                // The static delegate is set before the activity starts, so QtyActivity can call
                // back into this instance. The current quantity is passed both as a number and as
                // text.
                QtyActivity.ChangeQty = ChangeQty;
                ActivityUtils.StartActivity(typeof(QtyActivity), (SaleActivity)this, new Dictionary<string, object>() { { "Qty", saleLine.Qty }, { "QtyStr", saleLine.Qty.ToString() }, { "Qty1", "aaaa" } });
            }
            catch (Exception error)
            {
                UserInterfaceUtils.ShowError(this, error, "Алдаа");
            }
        }

        /// <summary>
        /// Нэмэлт тэмдэглэл.
        /// </summary>
        private void BtnComment_Click(object sender, EventArgs e)
        {
            try
            {
                var saleLine = this.GetSelectedRow<SaleLine>();
                if (saleLine == null)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Хоол сонгоогүй байна", "Анхааруулга");
                    return;
                }

                // Adding string.Empty passes an empty note instead of null to CommentActivity,
                // whose result comes back through FillComment.
                CommentActivity.FillComment = FillComment;
                ActivityUtils.StartActivity(typeof(CommentActivity), (SaleActivity)this, new Dictionary<string, object>() { { "ItemNote", saleLine.ItemNote + string.Empty } });
            }
            catch (Exception error)
            {
                UserInterfaceUtils.ShowError(this, error, "Алдаа");
            }
        }

        #endregion Utility Methods
    }
}
