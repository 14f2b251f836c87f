/*
 * Reads, deletes, numbers and saves invoice documents by posting JSON requests to the remote
 * Document service through ServiceProxy. Each request carries
 * ApplicationController.DbConnectionInfo along with the call's own data. Any response whose
 * Success is false is raised as a plain Exception that holds the service message.
 * GetDocumentModelTypes maps a document type name to its header and line entity types. The
 * type-name overload of DeleteDocument uses that mapping and then delegates to the list overload.
 */
using Newtonsoft.Json;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public class DocumentBusinessLogic : GenericBusinessLogic, IDocumentBusinessLogic
    {


        /// <summary>
        /// Returns an empty list for any name other than the two case-sensitive matches; otherwise
        /// the header type comes first and the line type second.
        /// </summary>
        public List<Type> GetDocumentModelTypes(string documentType)
        {
            List<Type> entityTypes = new List<Type>();
            switch (documentType)
            {
                case "IssuedInvoice":
                    entityTypes.Add(typeof(IssuedInvoiceHeader));
                    entityTypes.Add(typeof(IssuedInvoiceLine));
                    break;
                case "ReceivedInvoice":
                    entityTypes.Add(typeof(ReceivedInvoiceHeader));
                    entityTypes.Add(typeof(ReceivedInvoiceLine));
                    break;
            }
            return entityTypes;
        }

        public async Task<GenericObjectSet> GetDocument(long pkId, List<Type> entityTypes)
        {
            // Only the short Type.Name of each entity type goes into the request, not the full
            // type name.
            var jsonRequest = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PkId = pkId,
                EntityTypes = entityTypes.Select(a => a.Name)
            });
            var response = await new ServiceProxy().PostAsync("Document", "GetDocument", jsonRequest);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
            // Success is checked before this, so a failure message is never parsed as a
            // GenericObjectSet.
            GenericObjectSet genericObjectSet = JsonConvert.DeserializeObject<GenericObjectSet>(response.Content);
            return await Task.Run(() => { return genericObjectSet; });
        }
        public async Task DeleteDocument(long pkId, string documentType)
        {
            // An unknown documentType yields an empty type list, and that empty list is still sent
            // to the service.
            await DeleteDocument(pkId, GetDocumentModelTypes(documentType));
        }
        public async Task DeleteDocument(long pkId, List<Type> entityTypes)
        {
            string jsonRequest = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PkId = pkId,
                EntityTypes = entityTypes.Select(a => a.Name)
            });
            var response = await new ServiceProxy().PostAsync("Document", "DeleteDocument", jsonRequest);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
        public async Task<string> GetNextDocumentNumber(string documentType, DateTime documentDate)
        {
            // The request carries both the document type and the document date.
            string param = JsonConvert.SerializeObject(new { DbConnectionInfo= ApplicationController.DbConnectionInfo ,
                DocumentType = documentType,
                DocumentDate = documentDate});

            var response = await new ServiceProxy().PostAsync("Document", "GetNextDocumentNumber", param);
            if (response.Success)
            {
                // The raw response content is returned as the number, with no JSON decoding.
                return await Task.Run(() => { return response.Content; });
            }
            else
            {
                throw new Exception(response.Message);
            }
        }
        public async Task SaveDocument(GenericObjectSet genericObjectSet)
        {
            // The whole object set, headers and lines together, goes to the service in a single
            // request.
            string param = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, GenericObjectSet = genericObjectSet });
            var response = await new ServiceProxy().PostAsync("Document", "SaveDocument", param);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
    }
}
