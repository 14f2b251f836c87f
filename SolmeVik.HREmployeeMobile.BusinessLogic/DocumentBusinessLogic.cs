/*
 * Maps a document type name to the entity types that make it up, and sends get, delete, save and
 * next-number requests for documents to a remote "Document" service. Each request serializes the
 * connection info from ApplicationController together with its arguments into JSON and posts it
 * through a new ServiceProxy. A response whose Success is false becomes an Exception carrying the
 * response message. GetDocument and the list overload of DeleteDocument send only the names of the
 * given entity types, while the string overload of DeleteDocument builds that list itself from
 * GetDocumentModelTypes.
 */
using Newtonsoft.Json;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolmeVik.HREmployeeMobile.BusinessLogic
{
    public class DocumentBusinessLogic : GenericBusinessLogic, IDocumentBusinessLogic
    {
        /// <summary>
        /// Returns a new list on each call, so callers may change it without affecting later calls.
        /// </summary>
        public List<Type> GetDocumentModelTypes(string documentType)
        {
            List<Type> entityTypes = new List<Type>();

            // Comparisons are exact and case-sensitive; an unknown or null name matches no branch
            // and yields an empty list rather than throwing.
            if (documentType == "Vacation")
            {
                entityTypes.Add(typeof(EmployeeVacation));
                entityTypes.Add(typeof(EmployeeVacationLine));
            }
            else if (documentType == "DirectorTask")
            {
                entityTypes.Add(typeof(DirectorTask));
            }
            else if (documentType == "MultiRaterEvaluationSave")
            {
                entityTypes.Add(typeof(MultiRaterEvaluationSaveHeader));
                entityTypes.Add(typeof(MultiRaterEvaluationSaveLine));
            }
            else if (documentType == "Wishlist")
            {
                entityTypes.Add(typeof(Wishlist));
                entityTypes.Add(typeof(DocumentAttachFile));
            }
            else if (documentType == "DailyReport")
            {
                entityTypes.Add(typeof(EmployeeDailyReport));
            }
            else if (documentType == "Meeting")
            {
                entityTypes.Add(typeof(Meeting));
                entityTypes.Add(typeof(MeetingLine));
                entityTypes.Add(typeof(DocumentAttachFile));
            }

            return entityTypes;
        }


        public async Task<GenericObjectSet> GetDocument(long pkId, List<Type> entityTypes)
        {
            // Only each type's short Name is sent, for example "EmployeeVacation" rather than its
            // namespace-qualified name.
            string requestContent = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PkId = pkId,
                EntityTypes = entityTypes.Select(a => a.Name),
            });

            GenericResponse response = await new ServiceProxy().PostAsync(serviceController: "Document", actionName: "GetDocument", requestContent: requestContent);

            if (!response.Success) throw new Exception(response.Message);

            // The response content is JSON that is deserialized straight into a GenericObjectSet;
            // an empty or malformed body surfaces here as a Newtonsoft exception or a null result.
            GenericObjectSet genericObjectSet = JsonConvert.DeserializeObject<GenericObjectSet>(response.Content);

            // Task.Run only wraps the value that has already been computed, so the caller receives
            // the same object.
            return await Task.Run(() => genericObjectSet);
        }

        public async Task DeleteDocument(long pkId, string documentType)
        {
            // For an unrecognised documentType the list is empty, so the delete request is still
            // posted, just with no entity type names.
            await DeleteDocument(pkId, GetDocumentModelTypes(documentType));
        }
        public async Task DeleteDocument(long pkId, List<Type> entityTypes)
        {
            string requestContent = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PkId = pkId,
                EntityTypes = entityTypes.Select(a => a.Name),
            });

            GenericResponse response = await new ServiceProxy().PostAsync(serviceController: "Document", actionName: "DeleteDocument", requestContent: requestContent);

            if (!response.Success) throw new Exception(response.Message);
        }

        public async Task<string> GetNextDocumentNumber(string documentType, DateTime documentDate)
        {
            string requestContent = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                DocumentType = documentType,
                DocumentDate = documentDate
            });

            GenericResponse response = await new ServiceProxy().PostAsync(serviceController: "Document", actionName: "GetNextDocumentNumber", requestContent: requestContent);

            // On success the raw response content is returned unparsed as the document number.
            if (response.Success) return await Task.Run(() => response.Content);
            else throw new Exception(response.Message);
        }

        public async Task SaveDocument(GenericObjectSet genericObjectSet)
        {
            string requestContent = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                GenericObjectSet = genericObjectSet
            });

            GenericResponse response = await new ServiceProxy().PostAsync(serviceController: "Document", actionName: "SaveDocument", requestContent: requestContent);

            if (!response.Success) throw new Exception(response.Message);
        }
    }
}
