/*
 * Supplies the HR-specific parts of a document entry screen to its base activity: which business
 * logic to use, which model types a document type has, and how the "Document" model is built,
 * loaded and filled. PrepareDataSource creates the Models dictionary that SetModels, SetModel and
 * FillDocument later read and overwrite. In add mode it also fetches the next document number into
 * the number field.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using System;
using System.Collections.Generic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.Droid.Controls;
using Java.Util;

namespace SolmeVik.HREmployeeMobile
{
    public class DocumentActivity : BaseDocumentActivity
    {
        public DocumentActivity()
        {
            LayoutName = "document";
            // This is one of two switches checked in GetNextDocumentNumber, together with the
            // general configuration flag.
            UseDocumentNumbering = true;
        }

        protected override IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        protected override List<Type> GetDocumentModelTypes(string documentType)
        {
            // A new DocumentBusinessLogic is created on each call, and it supplies the model types
            // for the given document type.
            var logic = GetBusinessLogic();
            return logic.GetDocumentModelTypes(documentType);
        }

        protected override void FillControls()
        {
            base.FillControls();
        }

        protected override void FillDocument()
        {
            var document = (Document)Models["Document"];

            document.PkId = PkId;
            document.DocumentType = DocumentType;
            document.DocumentDate = DocumentDate;
            document.DocumentNumber = DocumentNumber;
            document.DocumentDesc = DocumentDesc;
            // Only entries still being added get a new batch id built from the key, so PkId 42
            // gives "Mobile42". Existing entries keep the batch id they were loaded with.
            document.BatchId = GetEntryStatus() == EntityStatus.ADDED ? $"Mobile{PkId}" : document.BatchId;
            document.Status = GetEntryStatus();
        }


        protected override void PrepareDataSource()
        {
            // The dictionary is rebuilt on each preparation, so models from an earlier load are
            // dropped. "Document" and "Deleted" exist before PrepareModelTypes runs.
            Models = null;
            Models = new Dictionary<string, object>();

            Models.Add("Document", new Document());
            Models.Add("Deleted", new List<object>());

            PrepareModelTypes();
            if (EntryMode == EntryMode.ADD)
            {
                this.GetNextDocumentNumber();
            }
        }

        protected override void SetModels(GenericObjectSet genericObjectSet)
        {
            // Appending an empty string turns the first set element into text before it is parsed.
            // A null element becomes an empty string.
            Models["Document"] = JsonConvert.DeserializeObject<Document>(genericObjectSet.Get(0) + string.Empty);
            base.SetModels(genericObjectSet);
        }

        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "Document")
            {
                // The document model arrives as a list whose first element is its JSON. Returning
                // here keeps the base from also handling this name.
                var list = model as List<object>;
                Models[modelName] = JsonConvert.DeserializeObject<Document>(list[0].ToString());
                return;
            }
            base.SetModel(modelName, model);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. The number appears once the request
        /// finishes, and errors are caught and shown here.
        /// </summary>
        public virtual async void GetNextDocumentNumber()
        {
            try
            {
                SmartDateEdit txtDocumentDate = FindViewById<SmartDateEdit>(Resource.Id.txtDocumentDate);
                SmartEditText txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
                // Nothing is fetched when numbering is off in either place, or when the layout
                // lacks either field.
                if (!GeneralConfiguration.UseDocumentNumbering || !UseDocumentNumbering || txtDocumentDate == null || txtDocumentNumber == null)
                {
                    return;
                }
                using (var businessLogic = new DocumentBusinessLogic())
                {
                    txtDocumentNumber.Text = await businessLogic.GetNextDocumentNumber(DocumentType,
                        (txtDocumentDate as SmartDateEdit).DateTime);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

    }
}
