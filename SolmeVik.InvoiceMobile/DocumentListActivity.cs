/*
 * Screen for document lists: a date-range filter inside an expandable panel, a list view, and a
 * handler for the action buttons on each row. Rows are loaded through the inherited LoadData: once
 * when the activity loads, again whenever the filter button is pressed, and after each action that
 * succeeds. OnButtonClickListener maps the row's event name to one of five virtual actions. Send,
 * paid and cancel call InvoiceMobileBusinessLogic behind a loading indicator; edit opens the
 * screen named by EntryActivityType, which this class never assigns; delete asks for confirmation
 * before calling DocumentBusinessLogic.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Entity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Controls;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.InvoiceMobile.BusinessLogic;

namespace SolmeVik.InvoiceMobile
{
    public class DocumentListActivity : BaseAppCompatActivity, IAdapterActionButtonListener
    {
        public SmartDateFilter dteFilterDate;
        public SmartListView lvDocument;
        public SmartButton btnAddDocument;
        
        /// <summary>
        /// Activity type that EditDocument opens with the row's PkId.
        /// </summary>
        public Type EntryActivityType;

        public DocumentListActivity()
        {
            LayoutName = "document_list";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                var pnlFilterControls = FindViewById<LinearLayout>(Resource.Id.pnlFilterControls);
                var llFilter = FindViewById<LinearLayout>(Resource.Id.llFilter);
                var expFilter = FindViewById<ExpandableControl>(Resource.Id.exp_Filter);

                dteFilterDate = FindViewById<SmartDateFilter>(Resource.Id.dte_filterDate);
                lvDocument = FindViewById<SmartListView>(Resource.Id.lv_document);

                var btnFilter = FindViewById<SmartButton>(Resource.Id.btn_filter);

                // The filter layout is detached from its original parent before it is handed to
                // the expandable control. An Android view can have only one parent, and adding it
                // elsewhere while it is still attached throws.
                pnlFilterControls.RemoveView(llFilter);
                llFilter.Visibility = Android.Views.ViewStates.Visible;

                expFilter.SetContentLayout(llFilter);

                // The filter starts as a single-day range for today, with both ends set to the
                // current local date and time.
                dteFilterDate.BeginDate = DateTime.Now;
                dteFilterDate.EndDate = DateTime.Now;

                btnFilter.Click += (a, e) =>
                {
                    // Reloads using whatever range the date filter holds at that moment.
                    LoadData();
                };
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            // First load of the list, after InitControls has bound the filter and list controls.
            LoadData();
        }

        public virtual void OnButtonClickListener(ItemClickEventArgs itemClickEventArgs)
        {
            try
            {
                if (itemClickEventArgs == null)
                    return;

                // The row is cast with as, so a row that is not an IDocumentListModel arrives as
                // null, and every action then returns at its own null check. Unknown event names
                // fall through the switch and do nothing.
                var selectedObject = itemClickEventArgs.SelectedObject as IDocumentListModel;

                switch (itemClickEventArgs.EventType)
                {
                    // The async actions are started without awaiting. Each one catches and shows
                    // its own errors and closes the loading indicator in finally, because this try
                    // only sees exceptions thrown before an action's first await.
                    case "SendInvoice":
                        SendInvoice(selectedObject);
                        break;
                    case "Paid":
                        PaidDocument(selectedObject);
                        break;
                    case "Cancel":
                        CancelDocument(selectedObject);
                        break;
                    case "Edit":
                        EditDocument(selectedObject);
                        break;
                    case "Delete":
                        DeleteDocument(selectedObject);
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        protected virtual async Task SendInvoice(IDocumentListModel selectRow)
        {
            try
            {
                // Rows without a key (PkId 0) are ignored, here and in every other action.
                if (selectRow == null || selectRow.DocumentPkId == 0)
                    return;

                // A direct cast: a row of another IDocumentListModel type throws here, and the
                // catch below shows the error.
                InvoiceDocumentListModel invoice = (InvoiceDocumentListModel)selectRow;

                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new InvoiceMobileBusinessLogic())
                {
                    var model = await businessLogic.SendInvoice(selectRow.DocumentPkId, selectRow.DocumentType);

                    // The PDF viewer opens only when SendInvoice returned a model carrying a File;
                    // otherwise the method ends quietly once the indicator closes.
                    if (model != null && model.File != null)
                    {
                        var parameters = new Dictionary<string, object>();
                        parameters.Add("DocumentModel",model);

                        // The whole returned model is passed to the viewer under the key
                        // DocumentModel.
                        ActivityUtils.StartActivity(typeof(PDFViewerActivity),this,parameters);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        
        protected virtual async Task PaidDocument(IDocumentListModel selectRow)
        {
            try
            {
                if (selectRow == null || selectRow.DocumentPkId == 0)
                    return;

                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // The success message and the reload run only after the status change
                    // completes, so the row shows its new status. A failure skips both.
                    await businessLogic.ChangePaymentStatusToPaid(selectRow.DocumentPkId);

                    UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай төлөгдлөө.", "Амжилттай.");

                    this.LoadData();
                }
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected virtual async Task CancelDocument(IDocumentListModel selectRow)
        {
            try
            {
                if (selectRow == null || selectRow.DocumentPkId == 0)
                    return;

                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // Same sequence as PaidDocument, but with the cancel status call.
                    await businessLogic.ChangePaymentStatusToCancel(selectRow.DocumentPkId);

                    UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай татгалзлаа.", "Амжилттай.");

                    this.LoadData();
                }
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
                
        protected virtual void EditDocument(IDocumentListModel selectRow)
        {
            try
            {
                if (selectRow == null || selectRow.DocumentPkId == 0)
                    return;

                // LoadData is handed to BaseDocumentActivity through a static field before the
                // entry screen starts. Because the field is static, it holds the method of the
                // list that most recently opened an edit.
                BaseDocumentActivity.LoadDataAction = LoadData;

                var parameters = new Dictionary<string, object>();

                // The entry screen receives the document key under PkId.
                parameters.Add("PkId", selectRow.DocumentPkId);

                ActivityUtils.StartActivity(EntryActivityType, this, parameters);
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        protected virtual void DeleteDocument(IDocumentListModel selectRow)
        {
            if (selectRow == null || selectRow.DocumentPkId == 0)
                return;

            // Nothing is deleted until the user confirms, and the question names the document
            // number. The callback has its own try/finally because it runs after this method has
            // returned.
            UserInterfaceUtils.ShowQuestion(this, $"№: {selectRow.DocumentNumber} баримтыг устгахдаа итгэлтэй байна уу?", "Асуулт", async () =>
            {
                try
                {
                    UserInterfaceUtils.ShowLoading(this);

                    using (var businessLogic = new DocumentBusinessLogic())
                    {
                        // Deleting needs both the key and the DocumentType.
                        await businessLogic.DeleteDocument(selectRow.DocumentPkId, selectRow.DocumentType);

                        UserInterfaceUtils.ShowNotificationInfo(this, $"№: {selectRow.DocumentNumber} баримт амжилттай устгагдлаа.", "Амжилттай.");

                        LoadData();
                    }
                }
                catch (Exception ex)
                {
                    ex.ShowError(this);
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            });
        }

    }
}
