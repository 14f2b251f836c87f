/*
 * Client-side calls for document records. Each method that talks to the server serializes its
 * inputs, together with the application's current database connection info, into JSON and posts it
 * through a new ServiceProxy to a named controller and action. It then either returns the decoded
 * response content or throws an Exception carrying the server's message when the response reports
 * failure. GetDocumentModelTypes maps a document type name to the entity types that make up that
 * document. The string overload of DeleteDocument feeds that list into the list overload, and
 * GetDocument takes a list of the same kind. No state is kept between calls.
 */
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace SolmeVik.RetailMobile.BusinessLogic
{
    public class DocumentBusinessLogic : GenericBusinessLogic, IDocumentBusinessLogic
    {
        #region Functions

        /// <summary>
        /// Returns the entity types a document kind is made of, in a fixed order that is kept when
        /// their names are sent. Only "OrderSheet" (three types) and "Sale" (six types) are
        /// recognised, and the comparison is case-sensitive. Any other value, including null,
        /// yields an empty list.
        /// </summary>
        public List<Type> GetDocumentModelTypes(string documentType)
        {
            List<Type> returnList = new List<Type>();

            if (documentType == "OrderSheet")
            {
                returnList.Add(typeof(BaseOrderSheetLine));
                returnList.Add(typeof(BaseOrderSheetHeader));
                returnList.Add(typeof(BaseDocument));
            }
            else if (documentType == "Sale")
            {
                returnList.Add(typeof(SaleHeader));
                returnList.Add(typeof(SaleLine));
                returnList.Add(typeof(SalePaymentLine));
                returnList.Add(typeof(InventoryHeader));
                returnList.Add(typeof(InventoryLine));
                returnList.Add(typeof(SaleDeletedLine));
            }

            return returnList;
        }

        public async Task<GenericObjectSet> GetDocument(long pkId, List<Type> entityTypes)
        {
            var param = JsonConvert.SerializeObject(new
            {
                dbConnectionInfo = ApplicationController.DbConnectionInfo,
                pkId = pkId,
                entityTypes = entityTypes.Select(a => a.Name)
            });

            ServiceProxy serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Document", "GetDocument", param);
            if (!response.Success)
                throw new Exception(response.Message);

            // The loop below only touches properties whose declared type can hold a JArray, since
            // the is-check can match nothing else.
            var res = JsonConvert.DeserializeObject<GenericObjectSet>(response.Content);
            // each entity's rows come as a JSON array: the list of rows the screens read
            foreach (var slot in typeof(GenericObjectSet).GetProperties().Where(p => p.Name.StartsWith("Object") && p.GetValue(res) is Newtonsoft.Json.Linq.JArray))
                slot.SetValue(res, ((Newtonsoft.Json.Linq.JArray)slot.GetValue(res)).ToObject<List<object>>());
            return await Task.Run(() =>
            {
                return res;
            });
        }

        public async Task DeleteDocument(long pkId, string documentType)
        {
            // An unknown document type name resolves to an empty list, which is still sent to the
            // server.
            await DeleteDocument(pkId, GetDocumentModelTypes(documentType));
        }

        public async Task DeleteDocument(long pkId, List<Type> entityTypes)
        {
            var param = JsonConvert.SerializeObject(new
            {
                dbConnectionInfo = ApplicationController.DbConnectionInfo,
                pkId = pkId,
                entityTypes = entityTypes.Select(a => a.Name)
            });

            ServiceProxy serviceProxy = new ServiceProxy();
            // Success is the only outcome checked, and nothing is returned on success.
            var response = await serviceProxy.PostAsync("Document", "DeleteDocument", param);
            if (!response.Success)
                throw new Exception(response.Message);
        }

        public async Task<string> GetNextDocumentNumber(string documentType, DateTime documentDate)
        {
            var param = JsonConvert.SerializeObject(new
            {
                dbConnectionInfo = ApplicationController.DbConnectionInfo,
                documentType = documentType,
                documentDate = documentDate
            });
            ServiceProxy serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Document", "GetNextDocumentNumber", param);
            if (response.Success)
            {
                return await Task.Run(() =>
                {
                    // The response body is returned as is, as the number string, with no parsing
                    // or trimming.
                    return response.Content;
                });
            }

            throw new Exception(response.Message);
        }

        public async Task SaveDocument(GenericObjectSet genericObjectSet)
        {
            // The whole object set is embedded as a nested JSON object, so Json.NET serializes its
            // slots with whatever runtime contents they hold.
            var param = JsonConvert.SerializeObject(new
            {
                dbConnectionInfo = ApplicationController.DbConnectionInfo,
                genericObjectSet = genericObjectSet
            });
            ServiceProxy serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Document", "SaveDocument", param);
            if (!response.Success)
                throw new Exception(response.Message);
        }

        public async Task PostDocument(long pkId, string documentType)
        {
            // Posting sends only the key and the type name; what posting does is decided by the
            // server's PostDocument action.
            var param = JsonConvert.SerializeObject(new
            {
                dbConnectionInfo = ApplicationController.DbConnectionInfo,
                pkId = pkId,
                documentType = documentType
            });
            ServiceProxy serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Document", "PostDocument", param);
            if (!response.Success)
                throw new Exception(response.Message);
        }

        public async Task<DataSet> GetPrintData(long documentPkId, string documentType)
        {
            var param = JsonConvert.SerializeObject(new
            {
                dbConnectionInfo = ApplicationController.DbConnectionInfo,
                queryName = "GetPrintDataMobile",
                documentPkId = documentPkId,
                documentType = documentType,
                userPkId = ApplicationController.CurrentUser.PkId
            });
            ServiceProxy serviceProxy = new ServiceProxy();
            // Unlike the other calls, this one goes to the Inventory controller's generic
            // ExecQuery action and names the query to run, along with the current user's key.
            var response = await serviceProxy.PostAsync("Inventory", "ExecQuery", param);
            if (response.Success)
            {
                // The body is decoded as a whole DataSet, so the caller gets every table the query
                // returned.
                DataSet res = JsonConvert.DeserializeObject<DataSet>(response.Content);
                return await Task.Run(() =>
                {
                    return res;
                });
            }

            throw new Exception(response.Message);
        }


        #endregion Functions
    }
}
