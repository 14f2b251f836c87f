/*
 * Document-entry screen that builds its in-memory Models dictionary, loads it from server JSON and
 * writes form values back into a Document entity. PrepareDataSource seeds an empty Document and an
 * empty Deleted list. SetModels and SetModel turn JSON strings into typed Document,
 * InventoryHeader and InventoryLine objects, and pass any other model name to the base class.
 * FillModel runs the base fill and then the inventory and journal hooks, which subclasses can
 * override. In add mode, clearing the form also requests the next document number for the current
 * document type and date.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using System.Collections.Generic;
using Syncfusion.SfDataGrid;
using SolmeVik.Droid.Controls;
using SolmeVik.RetailMobile.Entity.Business;
using Newtonsoft.Json.Linq;
using System.Linq;
using Newtonsoft.Json;

namespace SolmeVik.RetailMobile
{
    public class DocumentActivity : BaseDocumentActivity
    {
        /// <summary>
        /// The "document" layout is used, and automatic numbering is switched on for this screen.
        /// GetNextDocumentNumber still checks the global configuration flag as well.
        /// </summary>
        public DocumentActivity() : base()
        {
            LayoutName = "document";
            UseDocumentNumbering = true;
        }

        /// <summary>
        /// Returns a new instance on each call, so GetDocumentModelTypes works on its own fresh
        /// instance.
        /// </summary>
        protected override IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        protected override List<Type> GetDocumentModelTypes(string documentType)
        {
            return GetBusinessLogic().GetDocumentModelTypes(documentType);
        }

        /// <summary>
        /// Both entries exist before PrepareModelTypes runs. FillDocument later casts
        /// Models["Document"] directly to Document, so this key must always hold one.
        /// </summary>
        protected override void PrepareDataSource()
        {
            // models
            Models = new Dictionary<string, object>();
            Models.Add("Document", new Document());
            Models.Add("Deleted", new List<object>());

            PrepareModelTypes();
        }

        protected override void SetModels(GenericObjectSet genericObjectSet)
        {
            // The first object of the set is read as the Document JSON. Appending "" turns it into
            // a string before deserializing, and then the base class handles the rest of the set.
            Models["Document"] = JsonConvert.DeserializeObject<Document>(genericObjectSet.Get(0, false) + "");
            base.SetModels(genericObjectSet);
        }

        /// <summary>
        /// The model arrives as a list whose items give JSON through ToString. Document and
        /// InventoryHeader use only the first item, while InventoryLine converts every item.
        /// </summary>
        protected override void SetModel(string modelName, Object model)
        {
            if (modelName == "Document")
            {
                Models[modelName] = JsonConvert.DeserializeObject<Document>((model as List<Object>)[0].ToString());
            }
            else if (modelName == "InventoryHeader")
            {
                Models[modelName] = JsonConvert.DeserializeObject<InventoryHeader>((model as List<Object>)[0].ToString());
            }
            else if (modelName == "InventoryLine")
            {
                List<object> lineModels = model as List<Object>;
                // Produces a List<InventoryLine>, the type that ClearInventoryLines casts
                // Models["InventoryLine"] back to.
                Models[modelName] = (from a in lineModels
                                     let line = JsonConvert.DeserializeObject<InventoryLine>(a.ToString())
                                     select line).Cast<InventoryLine>().ToList();
            }
            else
            {
                base.SetModel(modelName, model);
            }
        }

        /// <summary>
        /// A number is fetched only in ADD mode, so an edited document keeps its own number.
        /// </summary>
        public override void ClearControls()
        {
            try
            {
                base.ClearControls();

                // get next document number
                if (EntryMode == EntryMode.ADD) GetNextDocumentNumber();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Runs as async void, so the caller does not wait for it: the number box is filled when
        /// the request finishes. Exceptions raised after the await never reach ClearControls'
        /// catch, which is why this method has its own.
        /// </summary>
        public virtual async void GetNextDocumentNumber()
        {
            try
            {
                SmartDateEdit dateBox = FindViewById<SmartDateEdit>(Resource.Id.deDocumentDate);

                SmartEditText txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
                // Exits silently if either numbering flag is off or the layout has no date or
                // number control.
                if (!GeneralConfiguration.UseDocumentNumbering || !UseDocumentNumbering || dateBox == null || txtDocumentNumber == null) return;

                // get next document number.
                using (DocumentBusinessLogic businessLogic = new DocumentBusinessLogic())
                {
                    // The number depends on both DocumentType and the date currently chosen in the
                    // date box.
                    string documentNumber = await businessLogic.GetNextDocumentNumber(DocumentType, dateBox.DateTime);
                    txtDocumentNumber.Text = documentNumber;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// The base fill runs first, then the inventory and then the journal hooks, in that order.
        /// </summary>
        public override void FillModel()
        {
            base.FillModel();
            FillInventory();
            FillJournal();
        }

        protected override void FillDocument()
        {
            Document document = (Document)Models["Document"];
            document.PkId = PkId;
            document.DocumentType = DocumentType;
            document.DocumentDate = DocumentDate;
            document.DocumentNumber = DocumentNumber;
            document.DocumentDesc = DocumentDesc;
            // New entries get "Mobile" plus their key, for example PkId 42 gives "Mobile42".
            // Existing entries keep their stored BatchId.
            document.BatchId = GetEntryStatus() == EntityStatus.ADDED ? string.Format("Mobile{0}", PkId) : document.BatchId;
            document.Status = GetEntryStatus();
        }

        /// <summary>
        /// Empty hooks, so FillModel does nothing extra unless a subclass overrides them.
        /// </summary>
        protected virtual void FillInventory() { }

        protected virtual void FillJournal() { }

        /// <summary>
        /// Lines with status ADDED are removed outright. In EDIT mode, lines whose Status is still
        /// null are then flagged DELETED. For example, lines with statuses [ADDED, null] become a
        /// single line with status DELETED, and other statuses are left unchanged.
        /// </summary>
        protected virtual void ClearInventoryLines()
        {
            // clear temp line
            (Models["InventoryLine"] as List<InventoryLine>).RemoveAll(e => e.Status == EntityStatus.ADDED);

            if (EntryMode == FENVOTRO.Common.EntryMode.EDIT)
            {
                // edit not updated line
                var inventoryLines = from inventoryLine in (Models["InventoryLine"] as List<InventoryLine>)
                                     where inventoryLine.Status == null
                                     select inventoryLine;

                // The query is deferred and only runs here, after RemoveAll. Setting Status does
                // not change the list, so it can be enumerated while being updated.
                foreach (var inventoryLine in inventoryLines)
                {
                    inventoryLine.Status = EntityStatus.DELETED;
                }
            }
        }

    }
}
