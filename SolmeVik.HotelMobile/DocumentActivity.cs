/*
 * Keeps a document's data in the Models dictionary and copies the activity's header fields into
 * it. PrepareDataSource seeds an empty Document and a Deleted list, and SetModels or SetModel
 * later replace the Document entry with one read from JSON. FillDocument writes the header fields
 * into that entry. FillModel runs the base step and then two virtual hooks, in that order.
 */
using Newtonsoft.Json;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using System;
using System.Collections.Generic;
using Document = SolmeVik.HotelMobile.Entity.Document;

namespace SolmeVik.HotelMobile
{
    public class DocumentActivity : BaseDocumentActivity
    {
        public DocumentActivity()
        {
            LayoutName = "document";
            UseDocumentNumbering = true;
        }

        protected override FENVOTRO.BusinessLogic.Interfaces.IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        protected override List<Type> GetDocumentModelTypes(string documentType)
        {
            // Each call builds a new DocumentBusinessLogic through GetBusinessLogic.
            return GetBusinessLogic().GetDocumentModelTypes(documentType);
        }

        protected override void FillDocument()
        {
            // PrepareDataSource or SetModels must have stored a Document under this key; otherwise
            // the lookup or the cast throws.
            var entity = (Document)Models["Document"];
            entity.PkId = PkId;
            entity.DocumentType = DocumentType;
            entity.DocumentDate = DocumentDate;
            entity.DocumentDesc = DocumentDesc;
            entity.DocumentNumber = DocumentNumber;
            // The status is ADDED even when the entity was loaded rather than created.
            entity.Status = EntityStatus.ADDED;
        }

        protected override void PrepareDataSource()
        {
            // Replacing the dictionary drops any models loaded earlier.
            Models = new Dictionary<string, object>();
            Models.Add("Document", new Document());
            Models.Add("Deleted", new List<object>());

            PrepareModelTypes();
        }

        protected override void SetModels(GenericObjectSet genericObjectSet)
        {
            // The first object of the set is turned into a string and parsed as a Document before
            // the base class handles the set.
            Models["Document"] = JsonConvert.DeserializeObject<Document>($"{genericObjectSet.Get(0, false)}");

            base.SetModels(genericObjectSet);
        }

        public override void FillModel()
        {
            base.FillModel();

            FillInventory();
            FillJournal();
        }

        /// <summary>
        /// This hook is empty and virtual, so it does nothing unless a subclass overrides it.
        /// </summary>
        protected virtual void FillInventory()
        {

        }

        protected virtual void FillJournal()
        {

        }

        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "Document")
            {
                // The model must be a List<object> whose first element's text is Document JSON; an
                // empty list throws ArgumentOutOfRangeException.
                Models[modelName] = JsonConvert.DeserializeObject<Document>(((List<object>)model)[0].ToString());
            }
            else
            {
                base.SetModel(modelName, model);
            }
        }
    }
}
