/*
 * Provides the screen for entering a single document. It supplies DocumentBusinessLogic to the
 * base activity. PrepareDataSource creates a "Document" slot and an empty "Deleted" list in
 * Models. SetModels and SetModel replace the "Document" slot with a Document parsed from JSON.
 * FillDocument copies the header values (id, type, date, number, description) into that Document
 * before it is saved. In create mode, ClearControls also asks the business logic for the next
 * document number for the chosen date.
 */
using System;
using System.Collections.Generic;

using Android.Widget;

using Newtonsoft.Json;

using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;

using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.InvoiceMobile.BusinessLogic;

using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.Droid.Controls;

namespace SolmeVik.InvoiceMobile
{
    public class DocumentActivity : SolmeVik.Droid.UI.BaseDocumentActivity
    {
        public DocumentActivity()
        {
            LayoutName = "document";
            // This flag is one of two switches that GetNextDocumentNumber checks.
            // GeneralConfiguration.UseDocumentNumbering must also be on before a number is
            // requested.
            UseDocumentNumbering = true;
        }

        protected override IDocumentBusinessLogic GetBusinessLogic()
        {
            // Each call returns a new instance, so GetDocumentModelTypes below works against a
            // fresh object every time.
            return new DocumentBusinessLogic();
        }

        protected override List<Type> GetDocumentModelTypes(string documentType)
        {
            return GetBusinessLogic().GetDocumentModelTypes(documentType);
        }

        #region Data

        /// <summary>
        /// Set model object types in order to deserialize
        /// </summary>
        protected override void PrepareDataSource()
        {
            // The dictionary is rebuilt on every call, so any models from an earlier load are
            // dropped. The two slots exist before PrepareModelTypes runs.
            Models = new Dictionary<string, object>();
            Models.Add("Document", new Document());
            Models.Add("Deleted", new List<object>());

            PrepareModelTypes();
        }

        /// <summary>
        /// Deserialize business object set
        /// </summary>
        /// <param name="genericObjectSet"></param>
        protected override void SetModels(GenericObjectSet genericObjectSet)
        {
            // The first element of the set is turned into text with string.Format, so a null
            // element becomes empty text rather than failing at this step. The Document slot is
            // filled before the base class handles the rest of the set.
            Models["Document"] = JsonConvert.DeserializeObject<Document>(string.Format("{0}", genericObjectSet.Get(0)) + string.Empty);
            base.SetModels(genericObjectSet);
        }

        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "Document")
            {
                // The model must be a List<object> whose first item's text is the Document JSON.
                // Any other shape makes the "as" cast yield null, and the indexer then throws.
                Models[modelName] = JsonConvert.DeserializeObject<Document>((model as List<object>)[0].ToString());
            }
            else
                base.SetModel(modelName, model);
        }

        #endregion

        #region UI Methods

        public override void ClearControls()
        {
            try
            {
                base.ClearControls();

                // Only new entries get a fresh number, so an existing document keeps the number it
                // was loaded with.
                if (this.EntryMode == EntryMode.Create)
                {
                    GetNextDocumentNumber();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }


        /// <summary>
        /// This is async void, so ClearControls does not wait for it and the number box fills in
        /// later. Exceptions are caught here because they could not reach the caller.
        /// </summary>
        public virtual async void GetNextDocumentNumber()
        {
            try
            {
                SmartDateEdit dteDocumentDate = FindViewById<SmartDateEdit>(SolmeVik.InvoiceMobile.Resource.Id.dteDocumentDate);
                SmartEditText txtDocumentNumber = FindViewById<SmartEditText>(SolmeVik.InvoiceMobile.Resource.Id.txtDocumentNumber);

                // The method returns quietly if numbering is off globally or for this activity, or
                // if the layout lacks the date or number control.
                if (!GeneralConfiguration.UseDocumentNumbering || !this.UseDocumentNumbering || dteDocumentDate == null || txtDocumentNumber == null)
                    return;

                using (DocumentBusinessLogic businessLogic = new DocumentBusinessLogic())
                {
                    // The number depends on the document type and the date currently in the date
                    // control, so a different date can yield a different number.
                    String number = await businessLogic.GetNextDocumentNumber(this.DocumentType, dteDocumentDate.DateTime);
                    txtDocumentNumber.Text = number;
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        #endregion

        #region Helper Methods

        protected override void FillDocument()
        {
            Document document = (Document)Models["Document"];
            document.PkId = this.PkId;
            document.DocumentType = this.DocumentType;
            document.DocumentDate = this.DocumentDate;
            document.DocumentNumber = this.DocumentNumber;
            document.DocumentDesc = this.DocumentDesc;
            // New entries get a batch id built from their key. For example, PkId 15 gives
            // "Mobile15". Entries in any other state keep the batch id they already had.
            document.BatchId = GetEntryStatus() == EntityStatus.ADDED ? string.Format("Mobile{0}", this.PkId) : document.BatchId;

            document.Status = GetEntryStatus();
        }
        #endregion


    }

}
