/*
 * Wraps a remote "Document" service for loading, deleting and saving documents, each request
 * carrying M.DbConnectionInfo. A document is named by its primary key plus the short names of the
 * entity types that make it up. GetDocumentModelTypes turns a document type name into that type
 * list, and the string overload of DeleteDocument uses it. Every unsuccessful service response is
 * rethrown as a plain Exception carrying the service's message.
 */
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RestaurantPOSMobile.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using M=SolmeVik.FENVOTRO.Application.ApplicationController;


namespace SolmeVik.RestaurantPOSMobile.BusinessLogic
{
    public class DocumentBusinessLogic : GenericBusinessLogic, IDocumentBusinessLogic
    {
        /// <summary>
        /// For "Sale" this returns header, line, payment line and deleted line types in that order.
        /// Any other value, including null or a different casing, yields an empty list.
        /// </summary>
        public List<Type> GetDocumentModelTypes(string documentType)
        {
            List<Type> entityTypes = new List<Type>();

            if (documentType == "Sale")
            {
                entityTypes.Add(typeof(SaleHeader));
                entityTypes.Add(typeof(SaleLine));
                entityTypes.Add(typeof(SalePaymentLine));
                entityTypes.Add(typeof(SaleDeletedLine));
            }

            return entityTypes;
        }

        public async Task<GenericObjectSet> GetDocument(long pkId, List<Type> entityTypes)
        {
            // Only each type's short Name is sent, in the list's order. An empty list sends an
            // empty name array.
            var postData = JsonConvert.SerializeObject(new
            {
                connInfo = M.DbConnectionInfo,
                pkId,
                entityTypeNames = entityTypes.Select(a => a.Name)
            });

            var serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Document", "GetDocument", postData);
            // On failure nothing is deserialized, and the caller gets the service message as the
            // exception text.
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            GenericObjectSet genericObjectSet = JsonConvert.DeserializeObject<GenericObjectSet>(response.Content);

            return await Task.Run(() =>
            {
                return genericObjectSet;
            });
        }

        public async Task DeleteDocument(long pkId, string documentType)
        {
            // An unrecognised documentType yields an empty type list, and the delete request is
            // still sent with no type names.
            await DeleteDocument(pkId, GetDocumentModelTypes(documentType));
        }

        public async Task DeleteDocument(long pkId, List<Type> entityTypes)
        {
            var postData = JsonConvert.SerializeObject(new
            {
                connInfo = M.DbConnectionInfo,
                pkId,
                entityTypeNames = entityTypes.Select(a => a.Name)
            });

            var serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Document", "DeleteDocument", postData);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }

        /// <summary>
        /// The whole set is serialized into the payload beside the connection info. No type list is
        /// sent here, unlike GetDocument and DeleteDocument.
        /// </summary>
        public async Task SaveDocument(GenericObjectSet genericObjectSet)
        {
            var postData = JsonConvert.SerializeObject(new
            {
                connInfo = M.DbConnectionInfo,
                genericObjectSet,
            });

            var serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Document", "SaveDocument", postData);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
    }
}
