/*
 * Runs a room-service document screen: the user picks an occupied room, adds hotel services as
 * priced lines, adjusts their quantities and saves everything as one document. PrepareDataSource
 * registers empty models and SetModel replaces them with deserialized data. BindDataSources then
 * hands the line list to the adapter. Picking a room loads its active check-in, which
 * ValidateControls uses to check the document date. Services come back through SetSelectedItem,
 * and adapter buttons come back through OnButtonClickListener. Save runs ValidateControls, then
 * FillModel, then the business-logic save, and finally closes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.HotelMobile.Entity.Entities;
using SolmeVik.HotelMobile.Views.Adapter;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Android.TabView;
using Document = SolmeVik.HotelMobile.Entity.Document;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний үйлчилгээ", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RoomServiceDocumentActivity : DocumentActivity, IAdapterActionButtonListener
    {
        private SmartButton btnSave;
        private Button btnAddNew;
        private CodeEdit cdeRoom;
        private SmartTextView txtTotalAmount;
        private TextView lblDocumentInfo;
        private SmartDateEdit dteDocumentDate;
        private SmartEditText txtDocumentNumber;
        private SfTabView sfTabView;

        private Droid.Controls.Inherited.SmartListView lvSaleLine;
        private LinearLayout llDocumentInfo;
        private SmartDateEdit dteBeginDate;
        private SmartDateEdit dteEndDate;
        /// <summary>
        /// Rebuilt whenever a service is added, so any code holding the old instance must not be
        /// relied on after SetSelectedItem.
        /// </summary>
        private RoomServiceAdapter adapter;

        /// <summary>
        /// Same list instance as Models["RoomServiceLine"], so adds and removes made through this
        /// field are what FillModel stamps and Save sends.
        /// </summary>
        private List<RoomServiceLine> roomServiceLines;
        /// <summary>
        /// Active check-in of the selected room, set by CdeRoom_Filled and reset to null by
        /// CdeRoom_Cleared; while null, ValidateControls refuses to save.
        /// </summary>
        private CheckInHeader checkInHeader;

        public RoomServiceDocumentActivity()
        {
            LayoutName = "roomservice_document";
            ActivityId = "RoomServiceDocument";
            // DocumentType equals ActivityId, and FillModel copies this value onto every line and
            // onto the ServiceDocument.
            DocumentType = ActivityId;
        }

        /// <summary>
        /// Backed by the date control rather than a field, so FillModel and ValidateControls always
        /// see what is currently on screen.
        /// </summary>
        public override DateTime DocumentDate
        {
            get
            {
                return dteDocumentDate.DateTime;
            }
            set
            {
                dteDocumentDate.EditValue = value;
            }
        }

        public override string DocumentNumber
        {
            get
            {
                return txtDocumentNumber.Text;
            }
            set
            {
                txtDocumentNumber.Text = value;
            }
        }

        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            // Reads the list from Models rather than from dataSources, which keeps
            // roomServiceLines pointing at the model that Save later submits.
            roomServiceLines = Models["RoomServiceLine"] as List<RoomServiceLine>;

            adapter = new RoomServiceAdapter(this, roomServiceLines, null);
            adapter.NotifyDataSetChanged();
            adapter.SetActionButtonListener(this);
            lvSaleLine.Adapter = adapter;

            // Computes the initial total from any loaded lines.
            RefreshData();
        }

        public override void ClearControls()
        {
            base.ClearControls();
            cdeRoom.Clear();
            // Returns to the first tab, "general information", after a reset.
            sfTabView.SelectedIndex = 0;
        }

        public override bool ValidateControls()
        {
            if (cdeRoom.PkId == 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Өрөө тодохойгүй байна.", "Анхааруулга");

                return false;
            }

            // A PkId of zero or less is treated the same as no check-in, so a room without a guest
            // cannot receive services.
            if (checkInHeader == null || checkInHeader.PkId <= 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Зочингүй өрөөнд бүртгэх боломжгүй.", "Анхааруулга");

                return false;
            }

            // Only the date parts are compared and both bounds are inclusive: with check-in on the
            // 10th and check-out on the 12th, a document dated the 10th or the 12th passes, and
            // the 13th is rejected.
            if (checkInHeader != null && (checkInHeader.CheckInDate.Date > DocumentDate.Date || checkInHeader.CheckOutDate.Date < DocumentDate.Date))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Баримтын огноо зочин орсон огноо болон гарах огнооны хооронд байх ёстой!", "Анхааруулга");

                return false;
            }

            return base.ValidateControls();
        }

        protected override void FillControls()
        {
            base.FillControls();

            var service = (ServiceDocument)Models["ServiceDocument"];

            DocumentNumber = service.DocumentNumber;
            DocumentDate = service.DocumentDate;

            // Filling the room also raises Filled, so CdeRoom_Filled reloads the check-in; outside
            // NEW mode it leaves the number and date set here untouched.
            cdeRoom.FillByPkId(service.RoomPkId);
        }

        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();

            // Registers empty models under fixed keys so FillModel and Save find them even when
            // nothing is loaded for a new document.
            Models.Add("ServiceDocument", new ServiceDocument());
            Models.Add("RoomServiceLine", new List<RoomServiceLine>());
        }

        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "ServiceDocument")
            {
                // The payload arrives as a list; only its first element is read, as JSON text, and
                // turned into the ServiceDocument.
                Models[modelName] = JsonConvert.DeserializeObject<ServiceDocument>(((List<object>)model)[0].ToString());
            }
            else if (modelName == "RoomServiceLine")
            {
                // Each element's string form is deserialized into one RoomServiceLine, keeping the
                // payload order.
                var knames = model as List<object>;
                Models[modelName] = knames
                            .Select(a => { var v = JsonConvert.DeserializeObject<RoomServiceLine>(a.ToString()); a = v; return v; })
                            .Cast<RoomServiceLine>()
                            .ToList();
            }
            else
            {
                base.SetModel(modelName, model);
            }
        }

        public override void FillModel()
        {
            // The document header is filled before base.FillModel and before the lines are
            // stamped, so the shared values below (PkId, DocumentDesc) are already set.
            FillDocument();
            base.FillModel();

            var lines = Models["RoomServiceLine"] as List<RoomServiceLine>;
            var checkInHeaderPkId = (cdeRoom.GetSelectedObject() as RoomView).CheckInHeaderPkId.GetValueOrDefault();
            var warehousePkId = (cdeRoom.GetSelectedObject() as RoomView)?.WarehousePkId;
            // Every line gets the same check-in, document and room keys, so lines added before the
            // room was chosen still point at the current room.
            lines.ForEach(a =>
            {
                a.CheckInHeaderPkId = checkInHeaderPkId;
                a.DocumentPkId = PkId;
                a.DocumentType = DocumentType;
                a.DocumentDate = DocumentDate;
                a.DocumentNumber = DocumentNumber;
                a.DocumentDesc = DocumentDesc;
                a.RoomPkId = cdeRoom.PkId;
            });

            var entity = (ServiceDocument)Models["ServiceDocument"];
            entity.PkId = PkId;
            entity.DocumentDate = DocumentDate;
            entity.DocumentPkId = PkId;
            entity.DocumentNumber = DocumentNumber;
            entity.DocumentType = DocumentType;
            entity.DocumentDesc = DocumentDesc;
            entity.RoomId = cdeRoom.GetId();
            entity.RoomPkId = cdeRoom.PkId;
            // The status follows the entry mode only: a new screen marks the header ADDED; editing
            // an existing one marks it MODIFIED.
            entity.Status = EntryMode == EntryMode.NEW ? EntityStatus.ADDED : EntityStatus.MODIFIED;
        }

        public override void InitControls()
        {
            base.InitControls();

            dteDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.dteDocumentDate);
            txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
            btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            btnAddNew = FindViewById<Button>(Resource.Id.btnAddNew);
            txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
            lvSaleLine = FindViewById<Droid.Controls.Inherited.SmartListView>(Resource.Id.lvSaleLine);
            dteBeginDate = FindViewById<SmartDateEdit>(Resource.Id.dteBeginDate);
            dteEndDate = FindViewById<SmartDateEdit>(Resource.Id.dteEndDate);
            llDocumentInfo = FindViewById<LinearLayout>(Resource.Id.llDocumentInfo);
            lblDocumentInfo = FindViewById<TextView>(Resource.Id.lblDocumentInfo);

            var tab1 = FindViewById<LinearLayout>(Resource.Id.ll1);
            var tab2 = FindViewById<LinearLayout>(Resource.Id.ll2);
            sfTabView = FindViewById<SfTabView>(Resource.Id.sfTabView);

            // Both tab layouts are made visible here and then hosted as the contents of the two
            // SfTabView items.
            tab1.Visibility = tab2.Visibility = Android.Views.ViewStates.Visible;
            txtTotalAmount.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            txtTotalAmount.TextSize = 16;
            sfTabView.VisibleHeaderCount = 2;
            sfTabView.Items.Add(new SfTabItem() { Title = "Ерөнхий мэдээлэл", Content = tab1 });
            sfTabView.Items.Add(new SfTabItem() { Title = "Үйлчилгээ", Content = tab2 });

            // Limits the room lookup to rooms that have a check-in, matching the rule enforced in
            // ValidateControls.
            cdeRoom.SolmeVik.Criteria = "CheckInHeaderPkId IS NOT NULL";
            llDocumentInfo.Visibility = Android.Views.ViewStates.Gone;

            // The stay dates are shown for reference only; they are filled from the check-in and
            // cannot be edited.
            dteBeginDate.Enabled = dteEndDate.Enabled = false;

            lblDocumentInfo.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            lblDocumentInfo.TextSize = 16;

            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
            cdeRoom.Filled += CdeRoom_Filled;
            cdeRoom.Cleared += CdeRoom_Cleared;

            btnSave.Click += BtnSave_Click;
            btnAddNew.Click += BtnAddNew_Click;
        }
        public CheckInHeader GetCheckInHeader(long roomPkId)
        {
            var checkInHeader = new CheckInHeader();
            AsyncUtils.RunAsync(async () =>
            {
                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    checkInHeader = await businessLogic.GetCheckInHeaderByRoomPkId(roomPkId);
                }
            });

            return checkInHeader;
        }
        public void SetSelectedItem(object obj)
        {
            // Objects that are not a HotelService are ignored.
            var service = obj as HotelService;
            if (service == null)
            {
                return;
            }

            // Lines are matched by service key, so picking the same service twice merges into one
            // line: a line at Qty 2 and Price 5000 becomes Qty 3 and Amount 15000.
            var item = roomServiceLines.FirstOrDefault(a => a.HotelServicePkId == service.PkId);
            if (item == null)
            {
                var entity = new RoomServiceLine()
                {
                    HotelServicePkId = service.PkId,
                    HotelServiceId = service.Id,
                    HotelServiceName = service.Name,
                    HotelServiceTypePkId = service.HotelServiceTypePkId,
                    Price = service.Price,
                    Qty = EntityValue.ONE,
                    Amount = service.Price,
                    Status = EntityStatus.ADDED
                };

                // Gets a client-generated key so the new line can be told apart from others before
                // it is saved.
                entity.PkId = EntityUtils.CreateNewPkId();
                entity.DocumentPkId = PkId;
                roomServiceLines.Add(entity);
            }
            else
            {
                item.Qty += EntityValue.ONE;
                item.Amount = item.Price * item.Qty;
            }

            // A fresh adapter is bound on every selection, and the action-button listener is
            // attached again because the new adapter does not inherit it.
            adapter = new RoomServiceAdapter(this, roomServiceLines, null);
            lvSaleLine.Adapter = adapter;
            adapter.SetActionButtonListener(this);

            RefreshData();
        }

        private async void Save()
        {
            try
            {
                var isSuccess = ValidateControls();

                if (isSuccess)
                {
                    FillModel();

                    // The loading indicator appears only after validation passes, but the finally
                    // block closes it on every path.
                    UserInterfaceUtils.ShowLoading(this);

                    using (var businessLogic = new HotelMobileBusinessLogic())
                    {
                        await businessLogic.SaveRoomServiceDocument(Models["Document"] as Document,
                                                                        Models["ServiceDocument"] as ServiceDocument,
                                                                        Models["RoomServiceLine"] as List<RoomServiceLine>);

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа.", "Амжилттай.");

                        // RoomServiceListActivity's static Load callback is invoked only when
                        // something has set it, before this screen finishes.
                        if (RoomServiceListActivity.Load != null)
                        {
                            RoomServiceListActivity.Load(null);
                        }

                        Finish();
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure in the fill or the save lands here, and the screen stays open so the
                // user can retry.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            var model = e.SelectedObject as RoomServiceLine;

            if (model == null)
            {
                return;
            }

            var eventType = e.EventType;

            // Event names come from the adapter's buttons; unknown names are ignored.
            switch (eventType)
            {
                case "QtyPlus":
                    ChangeQty(model, 1);
                    break;
                case "QtyMinus":
                    ChangeQty(model, -1);
                    break;
                case "Delete":
                    DeleteItem(model);
                    break;
                default:
                    break;
            }
        }

        private void ChangeQty(RoomServiceLine row, decimal q)
        {
            if (row == null)
            {
                return;
            }

            // Quantity never goes below zero: a line at Qty 0 that gets "QtyMinus" becomes -1 and
            // is reset to 0. The line is kept with Amount 0 rather than removed.
            row.Qty += q;
            if (row.Qty < 0)
            {
                row.Qty = 0;
            }

            row.Amount = row.Price * row.Qty;

            RefreshData();
        }

        private void DeleteItem(RoomServiceLine model)
        {
            try
            {
                if (model != null)
                {
                    // Removal happens only inside the confirmation callback, so cancelling leaves
                    // the line and the total untouched.
                    UserInterfaceUtils.ShowQuestion(this, "Сонгогдсон барааг устгахдаа итгэлтэй байна уу?", "Асуулт", () =>
                    {
                        // Lines still marked ADDED exist only on this device and are just dropped.
                        // Other lines are kept in the shared Deleted list, marked DELETED, before
                        // they leave the visible list.
                        if (model.Status != EntityStatus.ADDED)
                        {
                            (Models["Deleted"] as List<object>).Add(model);
                            model.Status = EntityStatus.DELETED;
                        }
                        roomServiceLines.Remove(model);

                        RefreshData();
                    });
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void RefreshData()
        {
            try
            {
                if (roomServiceLines != null)
                {
                    adapter?.NotifyDataSetChanged();

                    // The total is rounded to whole units with .NET's default banker's rounding,
                    // so 1234.5 shows as 1234 and 1235.5 as 1236, and the number is then turned
                    // into text.
                    var total = Math.Round(roomServiceLines.Sum(a => a.Amount).Value, 0);
                    txtTotalAmount.Text = Tools.AmountToText(total);

                    adapter.NotifyDataSetInvalidated();
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void BtnAddNew_Click(object sender, EventArgs e)
        {
            // SetSelectedItem is stored in HotelServiceListActivity's static
            // SetSelectedObjectAction before that activity starts.
            HotelServiceListActivity.SetSelectedObjectAction = SetSelectedItem;
            ActivityUtils.StartActivity(typeof(HotelServiceListActivity), this);
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Save is async void, so this catch only sees errors thrown before its first
                // await; later errors are handled inside Save itself.
                Save();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private async void CdeRoom_Filled(object sender, EventArgs e)
        {
            try
            {
            using (var businessLogic = new HotelMobileBusinessLogic())
            {
                // Looks up the active check-in whose current room is the selected room; if several
                // match, the first returned is used.
                var checkInHeaders = await businessLogic.GetAll<CheckInHeader>($"CurrentRoomPkId = {cdeRoom.PkId} AND IsActive = 'Y'") as List<CheckInHeader>;
                checkInHeader = checkInHeaders?.FirstOrDefault();

                // The info panel is shown even when no check-in is found, but checkInHeader stays
                // null and saving is then refused.
                llDocumentInfo.Visibility = Android.Views.ViewStates.Visible;

                if (checkInHeader == null)
                {
                    return;
                }

                dteBeginDate.EditValue = checkInHeader.CheckInDate;
                dteEndDate.EditValue = checkInHeader.CheckOutDate;
                // Only a new document takes its number and date from the check-in; an existing
                // document keeps the values FillControls loaded.
                if (EntryMode != EntryMode.NEW)
                {
                    return;
                }

                txtDocumentNumber.Text = checkInHeader.DocumentNumber;
                dteDocumentDate.EditValue = checkInHeader.DocumentDate;
            }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void CdeRoom_Cleared(object sender, EventArgs e)
        {
            llDocumentInfo.Visibility = Android.Views.ViewStates.Gone;
            txtDocumentNumber.Text = string.Empty;
            dteBeginDate.EditValue = DateTime.Now;
            dteEndDate.EditValue = DateTime.Now;
            // Clearing the room also drops the check-in, so validation fails until another room is
            // chosen.
            checkInHeader = null;
        }
    }
}
