/*
 * Edits a minibar sale document for an occupied hotel room and saves it together with the stock
 * movement it causes. Models holds a ServiceDocument, a MinibarLine list, an InventoryHeader and
 * an InventoryLine list. PrepareDataSource seeds them empty, and SetModel replaces them from JSON
 * rows. Picking a room loads its active check-in, which fixes the allowed document dates. Items
 * chosen in ItemsListActivity come back through the static SetSelectedItems delegate and become
 * lines. On save, ValidateControls, then FillModel, stamp the header values onto every line and
 * rebuild the inventory lines before one business-logic call stores everything.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.HotelMobile.Entity.Entities;
using SolmeVik.HotelMobile.Views.Adapter;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Utils.Delegates;
using Syncfusion.Android.TabView;
using Syncfusion.SfDataGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Views.View;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Минибар", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MinibarDocumentActivity : DocumentActivity, IAdapterActionButtonListener
    {
        private SmartButton              btnSave;
        private Button                   btnAddNew;
        private CodeEdit                 cdeRoom;
        private SmartTextView            txtTotalAmount;
        private TextView                 lblDocumentInfo;
        private SmartDateEdit            dteDocumentDate;
        private SmartEditText            txtDocumentNumber;
        private SfTabView                sfTabView;
        private SmartListView            lvSaleLine;
        private LinearLayout             llDocumentInfo;
        private SmartDateEdit            dteBeginDate;
        private SmartDateEdit            dteEndDate;
        /// <summary>
        /// Rebuilt each time items are added, so a reference to it is only valid until the next
        /// SetSelectedItem call.
        /// </summary>
        private MinibarServiceAdapter    adapter;
        /// <summary>
        /// After BindDataSources this is the same list object as Models["MinibarLine"], so quantity
        /// changes and deletions made here are what FillModel and Save later read.
        /// </summary>
        private List<MinibarLine>        minibarLines;
        /// <summary>
        /// Active check-in of the selected room. CdeRoom_Filled sets it, CdeRoom_Cleared nulls it,
        /// and ValidateControls refuses to save without it.
        /// </summary>
        private CheckInHeader            checkInHeader;

        /// <summary>
        /// Backed directly by the date control, so FillModel and validation use whatever date the
        /// user currently sees.
        /// </summary>
        public override DateTime DocumentDate { 
            get => dteDocumentDate.DateTime; 
            set => dteDocumentDate.EditValue = value;
        }

        public override string DocumentNumber {
            get => txtDocumentNumber.Text;
            set => txtDocumentNumber.Text = value;
        }

        /// <summary>
        /// Static hook that InitControls points at this instance's SetSelectedItem, so another
        /// activity can hand back picked items; the most recently initialised instance is the one
        /// that receives them.
        /// </summary>
        public static Action<List<Item>> SetSelectedItems;
        public MinibarDocumentActivity()
        {
            LayoutName = "roomservice_document";
            ActivityId = "MinibarDocument";
            // The activity id doubles as the document type that FillModel writes onto the service
            // document, inventory header and every line.
            DocumentType = ActivityId;
        }

        /// <summary>
        /// Wraps the loaded minibar lines in the list adapter and registers this activity for its
        /// row buttons, so OnButtonClickListener receives plus, minus and delete taps; RefreshData
        /// then shows the initial total.
        /// </summary>
        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            minibarLines = Models["MinibarLine"] as List<MinibarLine>;
            adapter = new MinibarServiceAdapter(this, minibarLines, null);
            adapter.NotifyDataSetChanged();
            adapter.SetActionButtonListener(this);
            lvSaleLine.Adapter = adapter;

            RefreshData();
        }

        public override void ClearControls()
        {
            base.ClearControls();
            cdeRoom.Clear();
            // Returns to the first tab so a cleared form opens on the general information page.
            sfTabView.SelectedIndex = 0;
        }

        /// <summary>
        /// Checks in order: a room is chosen, it has an active check-in, and the document date lies
        /// inside the stay. The first failure shows a warning and stops, and only then do the base
        /// checks run.
        /// </summary>
        public override bool ValidateControls()
        {
            if (cdeRoom.PkId == 0) {
                UserInterfaceUtils.ShowNotificationWarning(this, "Өрөө тодохойгүй байна.", "Анхааруулга");
                return false;
            }
            
            if (checkInHeader == null || checkInHeader.PkId <= 0) {
                UserInterfaceUtils.ShowNotificationWarning(this, "Сул өрөөнд үйлчилгээ оруулж болохгүй!", "Анхааруулга");
                return false;
            }
            
            // Dates are compared without time and both ends are inclusive; with check-in on the
            // 10th and check-out on the 12th, a document dated the 12th passes and one dated the
            // 13th is rejected.
            if(checkInHeader != null && (checkInHeader.CheckInDate.Date > DocumentDate.Date || checkInHeader.CheckOutDate.Date < DocumentDate.Date))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Баримтын огноо зочин орсон огноо болон гарах огнооны хооронд байх ёстой!", "Анхааруулга");
                return false;
            }

            return base.ValidateControls();
        }

        protected override void FillControls()
        {
            base.FillControls();

            // Copies the stored header back into the visible controls; the room is restored by its
            // key.
            var serviceDoc = (ServiceDocument)Models["ServiceDocument"];
            DocumentNumber = serviceDoc.DocumentNumber;
            DocumentDate = serviceDoc.DocumentDate;
            cdeRoom.FillByPkId(serviceDoc.RoomPkId);
        }

        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();

            Models.Add("ServiceDocument", new ServiceDocument());
            Models.Add("MinibarLine", new List<MinibarLine>());
            Models.Add("InventoryHeader", new InventoryHeader());
            Models.Add("InventoryLine", new List<InventoryLine>());
        }

        /// <summary>
        /// Each incoming model is a list whose elements turn into JSON through ToString.
        /// Single-record models read only the first element, list models deserialize every element,
        /// and any other name is left to the base class.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "ServiceDocument")
            {
                Models[modelName] = JsonConvert.DeserializeObject<ServiceDocument>((model as List<object>)[0].ToString());
            }
            else if (modelName == "MinibarLine")
            {
                var list = model as List<Object>;
                Models[modelName] = list.Select(a => {
                    var row = JsonConvert.DeserializeObject<MinibarLine>(a.ToString());
                    a = row;
                    return row;
                }).Cast<MinibarLine>().ToList();
            }
            else if (modelName == "InventoryLine")
            {
                var list = model as List<Object>;
                Models[modelName] = list.Select(a => {
                    var row = JsonConvert.DeserializeObject<InventoryLine>(a.ToString());
                    a = row;
                    return row;
                }).Cast<InventoryLine>().ToList();
            }
            else if (modelName == "InventoryHeader")
            {
                Models[modelName] = JsonConvert.DeserializeObject<InventoryHeader>((model as List<object>)[0].ToString());
            }
            else
                base.SetModel(modelName, model);
        }

        /// <summary>
        /// FillDocument and the base fill run first, then room-derived values are stamped
        /// everywhere. The line stamping must come before FillInventoryLine, which copies document
        /// key, date, type and warehouse from each line.
        /// </summary>
        public override void FillModel()
        {
            FillDocument();
            base.FillModel();

            var lines = Models["MinibarLine"] as List<MinibarLine>;
            var checkInHeaderPkId = (cdeRoom.GetSelectedObject() as RoomView).CheckInHeaderPkId.GetValueOrDefault();
            // The room's warehouse is both source and target warehouse on the inventory header, so
            // the movement is an issue from that room's stock.
            var warehousePkId = (cdeRoom.GetSelectedObject() as RoomView ?? new RoomView()).WarehousePkId;
            lines.ForEach(a => {
                a.CheckInHeaderPkId = checkInHeaderPkId;
                a.DocumentPkId = PkId;
                a.DocumentType = DocumentType;
                a.DocumentDate = DocumentDate;
                a.RoomPkId = cdeRoom.PkId;
                a.WarehousePkId = warehousePkId;
            });

            var model = (ServiceDocument)Models["ServiceDocument"];
            model.PkId = PkId;
            model.DocumentDate = DocumentDate;
            model.DocumentPkId = PkId;
            model.DocumentNumber = DocumentNumber;
            model.DocumentType = DocumentType;
            model.DocumentDesc = DocumentDesc;
            model.RoomId = cdeRoom.GetId();
            model.RoomPkId = cdeRoom.PkId;
            // New documents are marked ADDED and edited ones MODIFIED, depending only on the entry
            // mode.
            model.Status = EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;

            var inventoryHeader = (InventoryHeader)Models["InventoryHeader"];
            inventoryHeader.DocumentDate = DocumentDate;
            inventoryHeader.DocumentNumber = DocumentNumber;
            inventoryHeader.DocumentDesc = DocumentDesc;
            inventoryHeader.DocumentPkId = PkId;
            inventoryHeader.DocumentType = DocumentType;
            inventoryHeader.CheckInHeaderPkId = checkInHeaderPkId;
            inventoryHeader.WarehousePkId = warehousePkId;
            inventoryHeader.ToWarehousePkId = warehousePkId;
            inventoryHeader.Status = EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;
            FillInventoryLine();
        }

        /// <summary>
        /// Rebuilds the stock movement from the current minibar lines. Rows added by an earlier
        /// call are dropped, loaded rows are marked DELETED, and one ADDED row is appended per
        /// minibar line. For example, two stored rows and three lines give two DELETED plus three
        /// ADDED rows, and calling it again does not duplicate them.
        /// </summary>
        public void FillInventoryLine()
        {
            var lines = Models["MinibarLine"] as List<MinibarLine>;
            if (lines == null)
                return;

            var inventoryLines = Models["InventoryLine"] as List<InventoryLine>;
            inventoryLines.RemoveAll(a => a.Status == EntityStatus.ADDED);
            inventoryLines.ForEach(a => a.Status = EntityStatus.DELETED);
            foreach (var line in lines)
            {
                // Each row is a pure outgoing movement: inward quantity and amount are zero,
                // OutQty is the line quantity, OutAmt its foreign-currency amount, and the sale
                // price serves as unit cost.
                var il = new InventoryLine
                {
                    DocumentPkId = line.DocumentPkId,
                    DocumentDate = line.DocumentDate,
                    DocumentType = line.DocumentType,
                    ItemPkId = line.ItemPkId.Value,
                    MeasurePkId = line.MeasurePkId.Value,
                    WarehousePkId = line.WarehousePkId.Value,
                    AccountPkId = line.AccountPkId,
                    CostAccountPkId = line.CostAccountPkId,
                    OppAccountPkId = line.CostAccountPkId,
                    UnitCost = line.Price.GetValueOrDefault(),
                    IsDebit = EntityValue.NO,
                    InQty = EntityValue.ZERO,
                    OutQty = line.Qty,
                    InAmt = EntityValue.ZERO,
                    OutAmt = line.AmountFc.GetValueOrDefault(),
                    SaleAmtNonVat = EntityValue.ZERO,
                    SaleRefundAmtNonVat = EntityValue.ZERO,
                    Status = EntityStatus.ADDED
                };

                inventoryLines.Add(il);
            }
        }

        public override void InitControls()
        {
            base.InitControls();

            dteDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.txtDocumentDate);
            txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
            btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            btnAddNew = FindViewById<Button>(Resource.Id.btnAddNew);
            txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
            lvSaleLine = FindViewById<SmartListView>(Resource.Id.lvSaleLine);
            dteBeginDate = FindViewById<SmartDateEdit>(Resource.Id.txtBeginDate);
            dteEndDate = FindViewById<SmartDateEdit>(Resource.Id.txtEndDate);
            llDocumentInfo = FindViewById<LinearLayout>(Resource.Id.llDocumentInfo);
            lblDocumentInfo = FindViewById<TextView>(Resource.Id.lblDocumentInfo);
            var llGeneralInfo = FindViewById<LinearLayout>(Resource.Id.llGeneralInfo);
            var llDetailInfo = FindViewById<LinearLayout>(Resource.Id.llDetailInfo);
            sfTabView = FindViewById<SfTabView>(Resource.Id.sfTabView);

            // Both panels are forced visible because they are shown as tab content rather than
            // directly in the layout.
            llGeneralInfo.Visibility = llDetailInfo.Visibility = ViewStates.Visible;
            txtTotalAmount.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            txtTotalAmount.TextSize = 16f;

            sfTabView.VisibleHeaderCount = 2;
            sfTabView.Items.Add(new SfTabItem() { Title = "Ерөнхий мэдээлэл", Content = llGeneralInfo});
            sfTabView.Items.Add(new SfTabItem() { Title = "Бараа", Content = llDetailInfo});

            // Limits the room lookup to rooms that currently have a check-in header, and
            // CodeEditId below selects which lookup the control uses.
            cdeRoom.SolmeVik.Criteria = $"CheckInHeaderPkId IS NOT NULL";
            llDocumentInfo.Visibility = ViewStates.Gone;
            // The stay dates are display-only; CdeRoom_Filled fills them from the check-in.
            dteBeginDate.Enabled = false;
            dteEndDate.Enabled = false;
            lblDocumentInfo.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            lblDocumentInfo.TextSize = 16f;

            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
            cdeRoom.Filled += CdeRoom_Filled;
            cdeRoom.Cleared += CdeRoom_Cleared;

            btnSave.Click += BtnSave_Click;
            btnAddNew.Click += BtnAddNew_Click;
            // Registered last, once all controls exist, because SetSelectedItem reads cdeRoom and
            // lvSaleLine.
            SetSelectedItems = SetSelectedItem;
        }

        /// <summary>
        /// Starts from an empty header that the lookup result replaces; any exception is shown to
        /// the user and the current value is returned.
        /// </summary>
        public CheckInHeader GetCheckInHeader(long roomPkId)
        {
            var checkInHeader1 = new CheckInHeader();
            try
            {
                AsyncUtils.RunAsync(async () => {
                    using var businessLogic = new HotelMobileBusinessLogic();
                    checkInHeader1 = await businessLogic.GetCheckInHeaderByRoomPkId(roomPkId);
                });
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            
            return checkInHeader1;
        }

        /// <summary>
        /// Merges picked items into the lines by item key. An existing line gains one unit and its
        /// amount is recalculated, so a line at quantity 2 priced 5000 becomes 3 and 15000. A new
        /// line starts at quantity 1 with the sale price as amount, a fresh key, and the selected
        /// room's cost account and warehouse. Empty or null input changes nothing.
        /// </summary>
        public void SetSelectedItem(List<Item> items)
        {
            if (items == null || items.Count == 0)
                return;

            // Falls back to an empty room so new lines can still be built, with no cost account or
            // warehouse, when no room is selected.
            var room = cdeRoom.GetSelectedObject() as RoomView ?? new RoomView();

            items.ForEach(item =>
            {
                var minibarLine = minibarLines.FirstOrDefault(a => a.ItemPkId == item.PkId);
                if(minibarLine == null)
                {
                    var row = new MinibarLine {
                        ItemPkId = item.PkId,
                        ItemId = item.Id,
                        ItemName = item.Name,
                        MeasurePkId = item.MeasurePkId,
                        AccountPkId = item.InventoryAccountPkId,
                        CostAccountPkId = room.CostAccountPkId,
                        WarehousePkId = room.WarehousePkId,
                        Price = item.SalePrice,
                        Qty = EntityValue.ONE,
                        Amount = item.SalePrice,
                        Status = EntityStatus.ADDED,
                        PkId = EntityUtils.CreateNewPkId(),
                        DocumentPkId = PkId,
                    };
                    minibarLines.Add(row);
                }
                else
                {
                    minibarLine.Qty += EntityValue.ONE;
                    minibarLine.Amount = minibarLine.Price * minibarLine.Qty;
                }
            });

            // A new adapter is attached and re-registered for button events so the list shows the
            // merged lines.
            adapter = new MinibarServiceAdapter(this, minibarLines, null);
            lvSaleLine.Adapter = adapter;
            adapter.SetActionButtonListener(this);
            RefreshData();
        }

        /// <summary>
        /// Runs only when validation passes. FillModel builds the models before the loading
        /// indicator appears, and all five models go to the server in one call. On success the
        /// minibar list screen is told to reload through its static Load hook and this activity
        /// closes. The finally block closes the indicator on every path, including failed
        /// validation.
        /// </summary>
        private async void Save()
        {
            try
            {
                if (ValidateControls())
                {
                    FillModel();
                    UserInterfaceUtils.ShowLoading(this);
                    using var businessLogic = new HotelMobileBusinessLogic();
                    await businessLogic.SaveMinibarDocument((Document)Models["Document"],
                                                            (ServiceDocument)Models["ServiceDocument"],
                                                            (InventoryHeader)Models["InventoryHeader"],
                                                            Models["InventoryLine"] as List<InventoryLine>,
                                                            Models["MinibarLine"] as List<MinibarLine>);
                    UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа.", "Амжилттай.");
                    MinibarServiceListActivity.Load?.Invoke(null);

                    Finish();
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

        /// <summary>
        /// Maps row button events to actions; rows that are not minibar lines and unknown event
        /// types are ignored.
        /// </summary>
        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            var model = e.SelectedObject as MinibarLine;
            if (model == null)
                return;

            var type = e.EventType;
            if(type == "QtyPlus")
                ChangeQty(model, decimal.One);
            else if(type == "QtyMinus")
                ChangeQty(model, decimal.MinusOne);
            else if(type == "Delete")
                DeleteItem(model);
        }

        /// <summary>
        /// Quantity is clamped at zero instead of removing the line: at quantity 1, two minus taps
        /// give 0 and 0, and the amount follows as price times quantity.
        /// </summary>
        private void ChangeQty(MinibarLine row, decimal q)
        {
            if (row == null)
                return;

            row.Qty += q;
            if (row.Qty < decimal.Zero)
                row.Qty = decimal.Zero;
            row.Amount = row.Price * row.Qty;

            RefreshData();
        }

        /// <summary>
        /// Nothing changes until the user confirms. Lines loaded from storage are recorded in
        /// Models["Deleted"] and marked DELETED so the save can remove them, while lines added in
        /// this session are simply dropped from the list.
        /// </summary>
        private void DeleteItem(MinibarLine model)
        {
            try
            {
                if(model != null)
                {
                    UserInterfaceUtils.ShowQuestion(this, "Сонгогдсон барааг устгахдаа итгэлтэй байна уу?", "Асуулт",
                        () => {
                            if (model.Status != EntityStatus.ADDED)
                            {
                                (Models["Deleted"] as List<object>).Add(model);
                                model.Status = EntityStatus.DELETED;
                            }

                            minibarLines.Remove(model);
                            RefreshData();

                        }, null);
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Redraws the list and shows the total of all line amounts rounded to whole units, for
        /// example 12499.6 shown as 12500. Summing nullable amounts skips nulls and yields zero for
        /// an empty list, so the Value read is always present.
        /// </summary>
        private void RefreshData()
        {
            try
            {
                if(minibarLines != null)
                {
                    if (adapter != null)
                        adapter.NotifyDataSetChanged();

                    decimal totalAmt = Math.Round(minibarLines.Sum(a => a.Amount).Value, 0);
                    txtTotalAmount.Text = Tools.AmountToText(totalAmt);
                    adapter.NotifyDataSetInvalidated();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Looks up active check-ins for the chosen room and uses the first one. The info panel is
        /// shown even when none is found, but the stay dates stay unchanged in that case. Only in
        /// add mode are the document number and date taken from the check-in; edited documents keep
        /// their own.
        /// </summary>
        private async void CdeRoom_Filled(object sender, EventArgs e)
        {
            try
            {
                using var bl = new HotelMobileBusinessLogic();
                // The room key is a number inserted directly into the filter text.
                var checkInHeaders = await bl.GetAll<CheckInHeader>($"CurrentRoomPkId = {cdeRoom.PkId} AND IsActive = 'Y'");
                checkInHeader = checkInHeaders.FirstOrDefault();
                llDocumentInfo.Visibility = ViewStates.Visible;
                if (checkInHeader == null)
                    return;

                dteBeginDate.EditValue = checkInHeader.CheckInDate;
                dteEndDate.EditValue = checkInHeader.CheckOutDate;
                if (EntryMode != EntryMode.Add)
                    return;
                txtDocumentNumber.Text = checkInHeader.DocumentNumber;
                dteDocumentDate.EditValue = checkInHeader.DocumentDate;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Undoes what CdeRoom_Filled set, so validation fails until another room with a check-in
        /// is picked.
        /// </summary>
        private void CdeRoom_Cleared(object sender, EventArgs e)
        {
            llDocumentInfo.Visibility = ViewStates.Gone;
            txtDocumentNumber.Text = string.Empty;
            dteBeginDate.EditValue = DateTime.Now;
            dteEndDate.EditValue = DateTime.Now;
            checkInHeader = null;
        }

        private void BtnAddNew_Click(object sender, EventArgs e)
        {
            // The picked items come back through the SetSelectedItems delegate rather than an
            // activity result.
            ActivityUtils.StartActivity(typeof(ItemsListActivity), this);
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Save reports its own errors and manages the loading indicator.
                Save();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
