/*
 * Maps a document type name to the entity types that make it up, then gets, deletes and saves
 * documents through the remote "Document" service. Each request is a JSON body carrying the
 * current connection info. Get and delete also send the record key and the entity type names. A
 * failed response is rethrown as an Exception with the service's message. The string-based delete
 * overload resolves its types through GetDocumentModelTypes first, so the same mapping decides
 * what is fetched and what is removed.
 */
using Newtonsoft.Json;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolmeVik.HotelMobile.BusinessLogic
{
    public class DocumentBusinessLogic : GenericBusinessLogic, IDocumentBusinessLogic
    {
        /// <summary>
        /// The name must match exactly, case included. An unknown or null name passes every branch
        /// and returns an empty list rather than throwing.
        /// </summary>
        public List<Type> GetDocumentModelTypes(string documentType)
        {
            var list = new List<Type>();

            if (documentType == "MinibarDocument")
            {
                list.Add(typeof(ServiceDocument));
                list.Add(typeof(MinibarLine));
                list.Add(typeof(InventoryHeader));
                list.Add(typeof(InventoryLine));
            }
            else if (documentType == "LaundryDocument")
            {
                list.Add(typeof(ServiceDocument));
                list.Add(typeof(LaundryLine));
            }
            else if (documentType == "RoomServiceDocument")
            {
                list.Add(typeof(ServiceDocument));
                list.Add(typeof(RoomServiceLine));
            }
            else if (documentType == "CheckInDocument")
            {
                list.Add(typeof(CheckInHeader));
                list.Add(typeof(CheckInGuestLine));
                list.Add(typeof(MinibarLine));
                list.Add(typeof(RoomServiceLine));
                list.Add(typeof(SaleVoucherLine));
                list.Add(typeof(PaymentHeader));
            }

            return list;
        }

        public async Task<GenericObjectSet> GetDocument(long pkId, List<Type> entityTypes)
        {
            // Only each type's short Name is sent, not its namespace, so two entity classes with
            // the same name would look alike to the service.
            var requestContent = JsonConvert.SerializeObject(new { SolmeVik.FENVOTRO.Application.ApplicationController.DbConnectionInfo, pkId, EntityTypes = entityTypes.Select(a => a.Name) });

            var response = await new ServiceProxy().PostAsync("Document", "GetDocument", requestContent);

            // A failed call throws instead of returning an empty or partial set.
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            var list = JsonConvert.DeserializeObject<GenericObjectSet>(response.Content);

            return await Task.Run(() => list);
        }

        public async Task DeleteDocument(long pkId, string documentType)
        {
            // For example, "LaundryDocument" sends the names ServiceDocument and LaundryLine.
            await DeleteDocument(pkId, GetDocumentModelTypes(documentType));
        }

        public async Task DeleteDocument(long pkId, List<Type> entityTypes)
        {
            var requestContent = JsonConvert.SerializeObject(new { SolmeVik.FENVOTRO.Application.ApplicationController.DbConnectionInfo, pkId, EntityTypes = entityTypes.Select(a => a.Name) });

            var response = await new ServiceProxy().PostAsync("Document", "DeleteDocument", requestContent);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }

        public async Task SaveDocument(GenericObjectSet genericObjectSet)
        {
            // Unlike get and delete, no key or type list is sent here; only the set itself goes
            // with the connection info.
            var requestContent = JsonConvert.SerializeObject(new { SolmeVik.FENVOTRO.Application.ApplicationController.DbConnectionInfo, genericObjectSet });

            var response = await new ServiceProxy().PostAsync("Document", "SaveDocument", requestContent);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
    }
}
