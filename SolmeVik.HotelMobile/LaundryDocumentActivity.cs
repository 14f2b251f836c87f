/*
 * Lets the user enter or edit a laundry service document for an occupied room. The base
 * DocumentActivity drives the lifecycle: PrepareDataSource seeds empty models, SetModel turns
 * loaded JSON into them, FillControls and BindDataSources push them into the views, and FillModel
 * copies the views back before saving. Picking a room looks up its active check-in, which
 * ValidateControls then needs for an occupied room and a date inside the stay. Lines are added
 * through a separate service list screen that calls SetSelectedItem back, and changed through
 * adapter buttons routed to OnButtonClickListener. Each line change ends in RefreshData, which
 * recomputes the displayed total.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.HotelMobile.Entity.Entities;
using SolmeVik.HotelMobile.Views.Adapter;
using Syncfusion.Android.TabView;
using Syncfusion.SfDataGrid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HotelMobile

{
    [Activity(Label = "Угаалгын үйлчилгээ", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LaundryDocumentActivity : DocumentActivity, IAdapterActionButtonListener
    {
        SmartButton btnSave;
        Button btnAddNew;
        CodeEdit cdeRoom;
        SmartTextView txtTotalAmount;
        TextView lblDocumentInfo;

        SmartDateEdit dteDocumentDate;

        SmartEditText txtDocumentNumber;

        SfTabView sfTabView;
        Droid.Controls.Inherited.SmartListView lvSaleLine;

        LinearLayout llDocumentInfo;
        SmartDateEdit dteBeginDate;
        SmartDateEdit dteEndDate;
        LaundryServiceAdapter adapter;
        /// <summary>
        /// After BindDataSources this is the same list object held in Models["LaundryLine"], so
        /// edits made here are what FillModel stamps and Save sends.
        /// </summary>
        List<LaundryLine> laundryLines;
        /// <summary>
        /// Active check-in for the selected room. CdeRoom_Filled sets it and CdeRoom_Cleared resets
        /// it to null. ValidateControls rejects the document while it is null or has no positive
        /// PkId.
        /// </summary>
        CheckInHeader checkInHeader;

        public LaundryDocumentActivity() : base()
        {
            // The screen shares the room service layout. ActivityId also serves as the document
            // type written onto the header and every line in FillModel.
            this.LayoutName = "roomservice_document";
            ActivityId = "LaundryDocument";
            DocumentType = ActivityId;
        }

        /// <summary>
        /// Date and number live only in the controls, so FillControls and CdeRoom_Filled set them
        /// by writing to the views.
        /// </summary>
        public override DateTime DocumentDate
        {
            get => dteDocumentDate.DateTime; set => dteDocumentDate.EditValue = value;
        }

        public override string DocumentNumber
        {
            get => txtDocumentNumber.Text; set => txtDocumentNumber.Text = value;
        }

        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            // The adapter wraps the model list itself rather than a copy. RefreshData then shows
            // the initial total.
            laundryLines = Models["LaundryLine"] as List<LaundryLine>;
            adapter = new LaundryServiceAdapter(this, laundryLines);
            adapter.NotifyDataSetChanged();
            adapter.SetActionButtonListener(this);
            lvSaleLine.Adapter = adapter;
            RefreshData();
        }

        public override void ClearControls()
        {
            base.ClearControls();
            cdeRoom.Clear();
            // Returns to the first tab, general info, so a cleared document starts there.
            sfTabView.SelectedIndex = 0;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. A room must be chosen, it must have
        /// an active check-in with a positive PkId, and the document date must fall within the
        /// check-in and check-out dates, compared by date only. For a stay from the 3rd to the 7th,
        /// a document dated the 7th passes and one dated the 8th is rejected. Only then do the base
        /// checks run.
        /// </summary>
        public override bool ValidateControls()
        {
            if (cdeRoom.PkId == 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Өрөө тодохойгүй байна.", "Анхааруулга");
                return false;
            }
            if (checkInHeader == null || checkInHeader.PkId <= 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Сул өрөөнд үйлчилгээ оруулж болохгүй!", "Анхааруулга");
                return false;
            }
            if (checkInHeader != null && checkInHeader.CheckInDate.Date > DocumentDate.Date || checkInHeader.CheckOutDate.Date < DocumentDate.Date)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Баримтын огноо зочин орсон огноо болон гарах огнооны хооронд байх ёстой!", "Анхааруулга");
                return false;
            }
            return base.ValidateControls();
        }

        protected override void FillControls()
        {
            base.FillControls();
            // The stored header supplies the number and date, which go into the controls through
            // the properties. The room is selected by its key.
            ServiceDocument minibarDocument = (ServiceDocument)Models["ServiceDocument"];

            DocumentNumber = minibarDocument.DocumentNumber;
            DocumentDate = minibarDocument.DocumentDate;

            cdeRoom.FillByPkId(minibarDocument.RoomPkId);
        }

        /// <summary>
        /// Seeds an empty header and an empty line list so a new document has models before
        /// anything loads. SetModel replaces them when an existing document is opened.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            Models.Add("ServiceDocument", new ServiceDocument());
            Models.Add("LaundryLine", new List<LaundryLine>());
        }

        protected override void SetModel(string modelName, object model)
        {
            // Loaded models arrive as lists of JSON-convertible objects. The header uses only the
            // first element, while every element of the line list becomes a LaundryLine. Other
            // model names go to the base handling.
            if (modelName == "ServiceDocument")
                Models[modelName] = Newtonsoft.Json.JsonConvert.DeserializeObject<ServiceDocument>((model as List<object>)[0].ToString());
            else if (modelName == "LaundryLine")
            {
                List<object> list = model as List<object>;
                Models[modelName] = list.Select(a =>
               {
                   LaundryLine laundryLine = Newtonsoft.Json.JsonConvert.DeserializeObject<LaundryLine>(a.ToString());
                   a = laundryLine;
                   return laundryLine;
               }).Cast<LaundryLine>().ToList();
            }

            else
                base.SetModel(modelName, model);
        }

        public override void FillModel()
        {
            // The document and base fills run first. Then the header values from the controls are
            // stamped onto every line, so each line carries the same document key, type, date,
            // number, description and room. The check-in key comes from the selected room view and
            // defaults to 0 when it has none.
            FillDocument();
            base.FillModel();
            List<LaundryLine> items = Models["LaundryLine"] as List<LaundryLine>;
            long roomPkId = (cdeRoom.GetSelectedObject() as RoomView).CheckInHeaderPkId.GetValueOrDefault();
            long? warehouse = (cdeRoom.GetSelectedObject() as RoomView ?? new RoomView()).WarehousePkId;
            items.ForEach(a =>
            {
                a.CheckInHeaderPkId = roomPkId;
                a.DocumentPkId = PkId;
                a.DocumentType = DocumentType;
                a.DocumentDate = DocumentDate;
                a.DocumentNumber = DocumentNumber;
                a.DocumentDesc = DocumentDesc;
                a.RoomPkId = cdeRoom.PkId;
            });
            ServiceDocument hotelDocument = (ServiceDocument)Models["ServiceDocument"];
            hotelDocument.PkId = PkId;
            hotelDocument.DocumentDate = DocumentDate;
            hotelDocument.DocumentPkId = PkId;
            hotelDocument.DocumentNumber = DocumentNumber;
            hotelDocument.DocumentType = DocumentType;
            hotelDocument.DocumentDesc = DocumentDesc;
            hotelDocument.RoomId = cdeRoom.GetId();
            hotelDocument.RoomPkId = cdeRoom.PkId;

            // The header status follows the entry mode: ADDED when creating and MODIFIED
            // otherwise.
            hotelDocument.Status = EntryMode == FENVOTRO.Common.EntryMode.ADD ? FENVOTRO.Common.EntityStatus.ADDED : FENVOTRO.Common.EntityStatus.MODIFIED;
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



            LinearLayout llGeneralInfo = FindViewById<LinearLayout>(Resource.Id.llGeneralInfo);
            LinearLayout llService = FindViewById<LinearLayout>(Resource.Id.llService);
            sfTabView = FindViewById<SfTabView>(Resource.Id.sfTabView);

            // Both panels are made visible and moved into two tabs, general info first and
            // services second. This is the order ClearControls relies on when it selects index 0.
            llGeneralInfo.Visibility = llService.Visibility = Android.Views.ViewStates.Visible;
            txtTotalAmount.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            txtTotalAmount.TextSize = 16f;
            sfTabView.VisibleHeaderCount = 2;
            sfTabView.Items.Add(new SfTabItem()
            {
                Title = "Ерөнхий мэдээлэл",
                Content = llGeneralInfo
            });
            sfTabView.Items.Add(new SfTabItem()
            {
                Title = "Үйлчилгээ",
                Content = llService
            });

            // The room picker only offers rooms that have a check-in. The stay dates stay
            // read-only and hidden until a room is chosen.
            cdeRoom.SolmeVik.Criteria = "CheckInHeaderPkId IS NOT NULL";

            llDocumentInfo.Visibility = Android.Views.ViewStates.Gone;
            dteBeginDate.Enabled = dteEndDate.Enabled = false;
            lblDocumentInfo.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            lblDocumentInfo.TextSize = 16f;

            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

            // Room selection and clearing drive the check-in lookup, and the buttons drive saving
            // and adding lines.
            cdeRoom.Filled += CdeRoom_Filled;
            cdeRoom.Cleared += CdeRoom_Cleared;
            btnSave.Click += BtnSave_Click;
            btnAddNew.Click += BtnAddNew_Click;
        }

        /// <summary>
        /// Runs the lookup through AsyncUtils.RunAsync and returns the model variable, which the
        /// lambda overwrites with the awaited result.
        /// </summary>
        public CheckInHeader GetCheckInHeader(long roomPkId)
        {
            CheckInHeader model = new CheckInHeader();
            FENVOTRO.Utils.AsyncUtils.RunAsync(async () =>
            {
                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    model = await businessLogic.GetCheckInHeaderByRoomPkId(roomPkId);
                }
            });
            return model;
        }

        /// <summary>
        /// Callback from the service list screen; anything that is not a HotelService is ignored. A
        /// service already on the document gets one more unit and its amount is recomputed, so
        /// price 5000 at quantity 2 becomes quantity 3 and amount 15000. A new service gets a line
        /// with quantity one, amount equal to its price, ADDED status, a fresh key and the current
        /// document key. The adapter is then rebuilt over the same list and the total refreshed.
        /// </summary>
        public void SetSelectedItem(object obj)
        {
            if (!(obj is HotelService service))
                return;
            LaundryLine mLine = laundryLines.FirstOrDefault(a => a.HotelServicePkId == service.PkId);

            if (mLine == null)
            {
                mLine = new LaundryLine
                {
                    HotelServicePkId = service.PkId,
                    HotelServiceId = service.Id,
                    HotelServiceName = service.Name,
                    Price = service.Price,
                    Qty = FENVOTRO.Common.EntityValue.ONE,
                    Amount = service.Price,
                    Status = FENVOTRO.Common.EntityStatus.ADDED,
                    PkId = FENVOTRO.Common.EntityUtils.CreateNewPkId(),
                    DocumentPkId = PkId
                };
                laundryLines.Add(mLine);
            }
            else
            {
                mLine.Qty += FENVOTRO.Common.EntityValue.ONE;
                mLine.Amount = mLine.Price * mLine.Qty;
            }
            adapter = new LaundryServiceAdapter(this, laundryLines);
            lvSaleLine.Adapter = adapter;
            adapter.SetActionButtonListener(this);
            RefreshData();
        }

        /// <summary>
        /// Validates, fills the models from the controls, then sends the document, header and lines
        /// in one call. On success it shows a notice, invokes the list screen's Load callback if
        /// one is set, and closes. Any exception is shown as an error. The finally block closes the
        /// loading indicator even when validation failed and it was never shown.
        /// </summary>
        async void Save()
        {

            try
            {
                bool isValid = ValidateControls();
                if (isValid)
                {
                    FillModel();
                    UserInterfaceUtils.ShowLoading(this);
                    using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                    {
                        await businessLogic.SaveLaundryDocument((Document)Models["Document"], (ServiceDocument)Models["ServiceDocument"],
                               Models["LaundryLine"] as List<LaundryLine>);

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа.", "Амжилттай.");
                        LaundryListActivity.Load?.Invoke(null);
                        Finish();
                    }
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
        /// Routes adapter button events by their event type string. An event whose object is not a
        /// LaundryLine, or whose type is unknown, does nothing.
        /// </summary>
        public void OnButtonClickListener(FENVOTRO.Common.ItemClickEventArgs e)
        {
            if (!(e.SelectedObject is LaundryLine model))
                return;
            switch (e.EventType)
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
            }
        }

        /// <summary>
        /// Quantity is clamped at zero, so a line at 1 pressed minus twice stays at 0 with amount
        /// 0. The line itself is removed only through DeleteItem.
        /// </summary>
        private void ChangeQty(LaundryLine row, int q)
        {
            if (row == null)
                return;
            row.Qty += q;

            if (row.Qty < default(decimal))
                row.Qty = default(decimal);
            row.Amount = row.Price * row.Qty;
            RefreshData();
        }

        /// <summary>
        /// Runs only after the user confirms the question. Lines loaded from storage (any status
        /// but ADDED) are added to Models["Deleted"] and marked DELETED. Lines added in this
        /// session are simply dropped from the list.
        /// </summary>
        void DeleteItem(LaundryLine model)
        {
            try
            {
                if (model != null)
                {
                    UserInterfaceUtils.ShowQuestion(this, "Сонгогдсон барааг устгахдаа итгэлтэй байна уу?", "Асуулт", (() =>
                    {
                        if (model.Status != FENVOTRO.Common.EntityStatus.ADDED)
                        {
                            (Models["Deleted"] as List<object>).Add(model);
                            model.Status = FENVOTRO.Common.EntityStatus.DELETED;
                        }
                        laundryLines.Remove(model);
                        RefreshData();
                    }));
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Sums the line amounts and rounds to whole units before formatting; amounts of 1250.4 and
        /// 3000.5 total 4250.9, which is shown as 4251. Errors are shown to the user rather than
        /// thrown.
        /// </summary>
        void RefreshData()
        {
            try
            {
                if (laundryLines != null)
                {
                    adapter?.NotifyDataSetChanged();
                    decimal total = Math.Round(laundryLines.Sum(a => a.Amount).Value, 0);
                    txtTotalAmount.Text = Tools.AmountToText(total);
                    adapter.NotifyDataSetInvalidated();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Loads the active check-ins whose current room is the selected one and keeps the first.
        /// The document info panel is shown even when none is found, and the stay dates are filled
        /// when a check-in exists. Only in ADD mode are the document number and date copied from
        /// the check-in, so an edited document keeps its own.
        /// </summary>
        private async void CdeRoom_Filled(object sender, EventArgs e)
        {
            try
            {
            using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
            {
                List<CheckInHeader> checkIns = await businessLogic.GetAll<CheckInHeader>($"CurrentRoomPkId = {cdeRoom.PkId} AND IsActive = 'Y'", "");
                checkInHeader = checkIns.FirstOrDefault();
                llDocumentInfo.Visibility = Android.Views.ViewStates.Visible;
                if (checkInHeader == null)
                    return;
                dteBeginDate.EditValue = checkInHeader.CheckInDate;
                dteEndDate.EditValue = checkInHeader.CheckOutDate;
                if (EntryMode != FENVOTRO.Common.EntryMode.ADD)
                    return;
                txtDocumentNumber.Text = checkInHeader.DocumentNumber;
                dteDocumentDate.EditValue = checkInHeader.DocumentDate;
            }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Hides the stay panel, clears the number, resets both stay dates to now and drops the
        /// check-in. Validation then fails until another room is chosen.
        /// </summary>
        private void CdeRoom_Cleared(object sender, EventArgs e)
        {
            llDocumentInfo.Visibility = Android.Views.ViewStates.Gone;
            txtDocumentNumber.Text = string.Empty;
            dteBeginDate.EditValue =  DateTime.Now;
            dteEndDate.EditValue = DateTime.Now;
            checkInHeader = null;
        }

        private void BtnAddNew_Click(object sender, EventArgs e)
        {
            // Registers SetSelectedItem as the shared static callback before opening the service
            // list, so a service picked there lands on this document.
            BaseInfoListActivity.SetSelectedObjectAction = SetSelectedItem;
            ActivityUtils.StartActivity(typeof(LaundryServiceListActivity), this, null);
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Errors reported by Save's own handler never reach this catch; it covers only
            // exceptions thrown while starting the call.
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
