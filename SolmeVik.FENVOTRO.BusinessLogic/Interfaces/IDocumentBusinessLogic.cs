/*
 * Declares asynchronous operations to delete, load and save documents keyed by a long id, plus a
 * synchronous lookup of model types for a document type name.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolmeVik.FENVOTRO.BusinessLogic.Interfaces
{
    public interface IDocumentBusinessLogic
    {
        Task DeleteDocument(long pkId, List<Type> entityTypes);
        /// <summary>
        /// Overload that names the document type as a string instead of passing an explicit list of
        /// entity types.
        /// </summary>
        Task DeleteDocument(long pkId, string documentType);
        Task<GenericObjectSet> GetDocument(long pkId, List<Type> entityTypes);
        Task SaveDocument(GenericObjectSet genericObjectSet);
        List<Type> GetDocumentModelTypes(string documentType);
    }
}
