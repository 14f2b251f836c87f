/*
 * Lets a user create or edit an order sheet on the phone, with header fields (customer, warehouse,
 * date, number, description) on one tab and item lines with quantities on a second tab. The Models
 * dictionary holds the header, the line list and the base document. SetModel deserializes incoming
 * JSON into these, FillControls copies the header into the controls, and FillModel and
 * FillDocument copy the controls back before saving. Items are picked by opening ItemListActivity
 * with SetSelectedItem as a static callback, and picking an item that is already on the sheet adds
 * one to its quantity. The footer shows the summed quantity and is recomputed whenever lines
 * change.
 */
using Android.App;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using System;
using Android.Views;
using System.Linq;
using System.Collections.Generic;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.Entity.Interfaces;
using Newtonsoft.Json;
using SolmeVik.Droid.Core;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Захиалгын баримт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OrderSheetDocumentMobileActivity : DocumentActivity, IRefreshButtonListener
    {
        SmartButton btnSave;
        Button btnAddNew;

        CodeEdit cdeCustomer;
        CodeEdit cdeWarehouse;

        SmartDateEdit dteDocumentDate;
        SmartEditText txtDocumentNumber;
        SmartEditText txtDocumentDesc;

        /// <summary>
        /// Only the right footer pair is used; the left pair is hidden in InitControls.
        /// </summary>
        SmartTextView txtFooterRight, txtFooterLeft, lblFooterLeft, lblFooterRight;

        Syncfusion.Android.TabView.SfTabView sfTabView;

        Droid.Controls.Inherited.SmartListView lvData;

        /// <summary>
        /// Taken from Models["BaseOrderSheetLine"] in BindDataSources. SetSelectedItem adds through
        /// this field while deletion removes through Models, so both must refer to the same list
        /// object.
        /// </summary>
        List<BaseOrderSheetLine> listOrderSheetLine;
        /// <summary>
        /// Rebuilt each time an item is picked; this activity is registered on it as the
        /// row-callback listener.
        /// </summary>
        OrderSheetLineAdapter orderSheetLineAdapter;

        public OrderSheetDocumentMobileActivity()
        {
            LayoutName = "order_sheet_document";
            ActivityId = "OrderSheetDocumentMobile";
            DocumentType = "OrderSheet";
        }

        #region Properties
        /// <summary>
        /// These properties read and write the controls directly, so they only work after
        /// InitControls has looked the controls up.
        /// </summary>
        public override DateTime DocumentDate
        {
            get { return dteDocumentDate.DateTime; }
            set { dteDocumentDate.EditValue = value; }
        }

        public override string DocumentNumber
        {
            get { return txtDocumentNumber.Text; }
            set { txtDocumentNumber.Text = value; }
        }

        public override string DocumentDesc
        {
            get { return txtDocumentDesc.Text; }
            set { txtDocumentDesc.Text = value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Resets the form for a new entry: clears both code edits, returns to the first tab and
        /// puts in a default description.
        /// </summary>
        public override void ClearControls()
        {
            base.ClearControls();
            cdeCustomer.Clear();
            cdeWarehouse.Clear();
            sfTabView.SelectedIndex = 0;
            DocumentDesc = "Гар утаснаас үүсгэсэн баримт";
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, each showing its own warning:
        /// customer, then warehouse, then at least one line. A PkId of 0 means nothing was chosen.
        /// The base validation runs only if all three pass.
        /// </summary>
        public override bool ValidateControls()
        {
            // The lines are read from Models rather than the listOrderSheetLine field; a null list
            // is treated the same as an empty one.
            var baseOrderSheetLines = Models["BaseOrderSheetLine"] as List<BaseOrderSheetLine>;
            if (cdeCustomer.PkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Хэнээс тодорхойгүй байна!", "Анхааруулга");
                return false;
            }
            else if (cdeWarehouse.PkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Байршил тодорхойгүй байна!", "Анхааруулга");
                return false;
            }
            else if (baseOrderSheetLines == null || baseOrderSheetLines.Count == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Бараа сонгоогүй байна!", "Анхааруулга");
                return false;
            }
            return base.ValidateControls();
        }

        /// <summary>
        /// Copies the deserialized header into the controls. Any exception raised while filling is
        /// shown to the user instead of propagating.
        /// </summary>
        protected override void FillControls()
        {
            try
            {
                base.FillControls();

                var bean = (BaseOrderSheetHeader)Models["BaseOrderSheetHeader"];
                DocumentNumber = bean.DocumentNumber;
                DocumentDate = bean.DocumentDate;
                DocumentDesc = bean.DocumentDesc;

                // A null customer or warehouse id is passed as 0.
                cdeCustomer.FillByPkId(bean.CustomerPkId ?? 0);
                cdeWarehouse.FillByPkId(bean.WarehousePkId ?? 0);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Registers an empty header, line list and document under the three keys that SetModel,
        /// ValidateControls, FillModel and FillDocument read.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            Models.Add("BaseOrderSheetHeader", new BaseOrderSheetHeader());
            Models.Add("BaseOrderSheetLine", new List<BaseOrderSheetLine>());
            Models.Add("BaseDocument", new BaseDocument());
        }

        /// <summary>
        /// Each incoming model arrives as a list of JSON values. The header and the document take
        /// only the first element, while the lines map every element to a BaseOrderSheetLine. Any
        /// other name falls back to the base handling.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "BaseOrderSheetHeader")
            {
                var items = model as List<object>;
                // items[0] needs at least one element; an empty list throws here.
                Models[modelName] = JsonConvert.DeserializeObject<BaseOrderSheetHeader>(items[0].ToString());
            }
            else if (modelName == "BaseOrderSheetLine")
            {
                var items = model as List<object>;
                Models[modelName] = items.Select(a => JsonConvert.DeserializeObject<BaseOrderSheetLine>(a.ToString()))
                                                               .Cast<BaseOrderSheetLine>()
                                                               .ToList();
            }
            else if (modelName == "BaseDocument")
            {
                var items = model as List<object>;
                Models[modelName] = JsonConvert.DeserializeObject<BaseDocument>(items[0].ToString());
            }
            else
            {
                base.SetModel(modelName, model);
            }
        }

        /// <summary>
        /// Fills the shared BaseDocument from the current controls before saving. DocumentStatus is
        /// always "Open" and SystemPkId is fixed at 6. The entity status is ADDED for a new entry
        /// and MODIFIED otherwise.
        /// </summary>
        protected override void FillDocument()
        {
            base.FillDocument();
            var baseDocument = Models["BaseDocument"] as BaseDocument;
            baseDocument.PkId = PkId;
            baseDocument.DocumentType = DocumentType;
            baseDocument.DocumentDate = DocumentDate;
            baseDocument.DocumentDesc = DocumentDesc;
            baseDocument.DocumentNumber = DocumentNumber;
            baseDocument.DocumentStatus = "Open";
            baseDocument.SystemPkId = 6;
            baseDocument.Status = EntryMode == EntryMode.NEW ? EntityStatus.ADDED : EntityStatus.MODIFIED;
        }

        /// <summary>
        /// Stamps every line with the activity's PkId as its document, then copies the header
        /// fields and the selected customer and warehouse from the controls into the header bean.
        /// </summary>
        public override void FillModel()
        {
            base.FillModel();

            var models = Models["BaseOrderSheetLine"] as List<BaseOrderSheetLine>;
            models.ForEach(a => { a.DocumentPkId = PkId; });

            var bean = (BaseOrderSheetHeader)Models["BaseOrderSheetHeader"];
            // The header uses the same PkId for its own key and for DocumentPkId.
            bean.PkId = PkId;
            bean.DocumentDate = DocumentDate;
            bean.DocumentPkId = PkId;
            bean.DocumentNumber = DocumentNumber;
            bean.DocumentType = DocumentType;
            bean.DocumentDesc = DocumentDesc;

            bean.CustomerPkId = cdeCustomer.PkId;
            bean.WarehousePkId = cdeWarehouse.PkId;
            bean.Status = EntryMode == EntryMode.NEW ? EntityStatus.ADDED : EntityStatus.MODIFIED;
        }
        #endregion

        #region UI Methods
        /// <summary>
        /// Looks up every view, builds the two tabs from existing layouts and wires the add and
        /// save buttons.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            if (!RetailMobileUtils.CheckConfiguration(this))
            {
                Finish();
            }

            dteDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.dteDocumentDate);
            txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
            txtDocumentDesc = FindViewById<SmartEditText>(Resource.Id.txtDocumentDesc);
            txtFooterRight = FindViewById<SmartTextView>(Resource.Id.txtFooterRight);
            txtFooterLeft = FindViewById<SmartTextView>(Resource.Id.txtFooterLeft);
            lblFooterLeft = FindViewById<SmartTextView>(Resource.Id.lblFooterLeft);
            lblFooterRight = FindViewById<SmartTextView>(Resource.Id.lblFooterRight);
            lvData = FindViewById<Droid.Controls.Inherited.SmartListView>(Resource.Id.lvData);

            btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
            cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);
            cdeWarehouse = FindViewById<CodeEdit>(Resource.Id.cdeWarehouse);
            btnAddNew = FindViewById<Button>(Resource.Id.btnAddNew);

            btnSave.SetBackgroundTint("@color/light_green");
            var layout1 = FindViewById<LinearLayout>(Resource.Id.tabLayout1);
            var layout2 = FindViewById<LinearLayout>(Resource.Id.tabLayout2);
            sfTabView = FindViewById<Syncfusion.Android.TabView.SfTabView>(Resource.Id.sfTabView);

            // Both tab layouts are made visible before they become tab content. The left footer is
            // hidden and the right one is labelled as the total quantity.
            layout1.Visibility = layout2.Visibility = ViewStates.Visible;
            txtFooterLeft.Visibility = lblFooterLeft.Visibility = ViewStates.Gone;
            lblFooterRight.Text = "Нийт тоо:";

            // Two headers: general information first and the item lines second, matching index 0
            // used by ClearControls.
            sfTabView.VisibleHeaderCount = 2;
            sfTabView.Items.Add(new Syncfusion.Android.TabView.SfTabItem() { Title = "Ерөнхий мэдээлэл", Content = layout1 });
            sfTabView.Items.Add(new Syncfusion.Android.TabView.SfTabItem() { Title = "Бараа", Content = layout2 });

            // These ids choose which lookup each code edit uses; the order sheet list screen uses
            // the same ids.
            cdeCustomer.SolmeVik.CodeEditId = "MobileCustomer";
            cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";

            btnAddNew.Click += BtnAddNew_Click;
            btnSave.Click += BtnSave_Click;
        }

        /// <summary>
        /// Ignores the passed dataSources. It binds the line list from Models to a new adapter,
        /// registers this activity for its row callbacks, and then refreshes the footer.
        /// </summary>
        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            listOrderSheetLine = Models["BaseOrderSheetLine"] as List<BaseOrderSheetLine>;

            orderSheetLineAdapter = new OrderSheetLineAdapter(this, listOrderSheetLine, null);
            lvData.Adapter = orderSheetLineAdapter;
            orderSheetLineAdapter.SetRefreshButtonListener(this);

            RefreshData();
        }

        /// <summary>
        /// After the base load, a positive GeneralConfiguration.RetailPkId is pre-filled into the
        /// warehouse field.
        /// </summary>
        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            if (GeneralConfiguration.RetailPkId > 0)
            {
                cdeWarehouse.FillByPkId(GeneralConfiguration.RetailPkId);
            }
        }

        /// <summary>
        /// Sets the footer to the sum of Qty over all lines, formatted with 2 decimals, and
        /// invalidates the adapter so the list redraws. For example, lines with Qty 1, 2.5 and 3
        /// show 6.5 formatted with 2 decimals by Conversion.ToCurrencyString.
        /// </summary>
        void RefreshData()
        {
            try
            {
                // The field is null until BindDataSources has run.
                if (listOrderSheetLine == null)
                    return;

                txtFooterRight.Text = $"{Conversion.ToCurrencyString(listOrderSheetLine.Sum(t => t.Qty), 2)}";

                orderSheetLineAdapter.NotifyDataSetInvalidated();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Removes the row only after the user confirms in a question dialog; a null row does
        /// nothing.
        /// </summary>
        void DeleteOrderSheetLine(BaseOrderSheetLine row)
        {
            if (row == null)
                return;

            UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", () =>
            {
                try
                {
                    // Lines created in this session (ADDED) are just dropped. Lines that already
                    // existed are marked DELETED and kept in Models["Deleted"].
                    if (row.Status != EntityStatus.ADDED)
                    {
                        row.Status = EntityStatus.DELETED;
                        (Models["Deleted"] as List<object>).Add(row);
                    }

                    (Models["BaseOrderSheetLine"] as List<BaseOrderSheetLine>).Remove(row);

                    // Updates the total and redraws the list after removal.
                    RefreshData();
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                }
            });
        }
        #endregion

        #region Event Methods
        /// <summary>
        /// Callback handed back by the item list; anything that is not an ItemView is ignored.
        /// </summary>
        void SetSelectedItem(object obj)
        {
            if (obj is not ItemView item)
                return;

            // Lines are keyed by ItemPkId. Picking the same item again adds 1 to Qty instead of
            // adding a line, so picking one item three times gives a single line with Qty 3.
            var line = listOrderSheetLine.FirstOrDefault(x => x.ItemPkId == item.PkId);

            if (line == null)
            {
                // A new line starts with Qty 1 in the item's own measure, a fresh PkId from
                // EntityUtils and zero package, receipt and end quantities. ItemGroupPkId.Value
                // throws if the item has no group.
                line = new BaseOrderSheetLine()
                {
                    PkId = EntityUtils.CreateNewPkId(),
                    DocumentPkId = PkId,
                    ItemPkId = item.PkId,
                    ItemId = item.Id,
                    ItemName = item.Name,
                    ItemGroupPkId = item.ItemGroupPkId.Value,
                    Qty = (decimal)EntityValue.ONE,
                    AccountPkId = item.InventoryAccountPkId,
                    BaseMeasureQty = (decimal)EntityValue.ONE,
                    BaseMeasurePkId = item.MeasurePkId,
                    MeasurePkId = item.MeasurePkId,
                    MeasureId = item.Measure,
                    PackageQty = (decimal) EntityValue.ZERO,
                    QtyInPackage = (decimal) EntityValue.ZERO,
                    ReceiptQty = (decimal) EntityValue.ZERO,
                    EndQty = (decimal) EntityValue.ZERO,
                    Status = EntityStatus.ADDED
                };
                listOrderSheetLine.Add(line);
            }
            else
            {
                line.Qty += (decimal)EntityValue.ONE;
            }

            // The adapter is rebuilt and reassigned rather than only notified, so the listener
            // must be set again on the new instance.
            orderSheetLineAdapter = new OrderSheetLineAdapter(this, listOrderSheetLine, null);
            lvData.Adapter = orderSheetLineAdapter;
            orderSheetLineAdapter.SetRefreshButtonListener(this);
            RefreshData();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Stores SetSelectedItem in the static BaseInfoListActivity.SetSelectedObjectAction before
        /// starting the item list, which lets that list pass the chosen item back.
        /// </summary>
        private void BtnAddNew_Click(object sender, EventArgs e)
        {
            BaseInfoListActivity.SetSelectedObjectAction = SetSelectedItem;
            ActivityUtils.StartActivity(typeof(ItemListActivity), this);
        }

        /// <summary>
        /// An async void handler: errors from Save are caught and shown here because no caller can
        /// observe them.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                await Save();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        #endregion

        #region Interface Implements
        /// <summary>
        /// Row callback from the adapter. With isDelete, the line at position is deleted after
        /// confirmation. Otherwise only the footer total is recomputed, and it is left unchanged
        /// when there are no lines.
        /// </summary>
        public void OnRefreshButtonClickListener(int position, bool isDelete = false)
        {
            try
            {
                if (isDelete == true)
                {
                    // position indexes Models["BaseOrderSheetLine"] directly, so it must match the
                    // adapter's row order.
                    var orderLine = (Models["BaseOrderSheetLine"] as List<BaseOrderSheetLine>)[position];
                    if (orderLine != null)
                    {
                        DeleteOrderSheetLine(orderLine);
                    }
                }
                else
                {
                    var models = Models["BaseOrderSheetLine"] as List<BaseOrderSheetLine>;
                    if (models != null && models.Count > 0)
                    {
                        txtFooterRight.Text = $"{Conversion.ToCurrencyString(models.Sum(t => t.Qty), 2)}";
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        #endregion
    }
}
