/*
 * Describes what a document screen exposes. It covers its entry mode, keys, type, number, date and
 * description, and flags for waiting, saving, copying, loading and journal refresh. It also
 * carries named model objects with their types and operations to clear, fill and bind it.
 */
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using System;
using System.Collections.Generic;

namespace SolmeVik.Droid.UI.Interfaces
{
    public interface IBaseDocumentView
    {
        EntryMode EntryMode { get; set; }

        long PkId { get; set; }

        long CopyPkId { get; set; }

        string DocumentType { get; set; }

        string DocumentNumber { get; set; }

        DateTime DocumentDate { get; set; }

        string DocumentDesc { get; set; }

        bool IsShowWaitForm { get; set; }

        bool IsSaving { get; set; }

        bool IsTemporarySaving { get; set; }

        bool IsSaved { get; set; }

        bool IsCopy { get; set; }

        bool IsLoading { get; set; }

        bool AllowCopy { get; set; }

        bool HasJournal { get; set; }

        bool IsRefreshJournal { get; set; }

        bool UseDocumentNumbering { get; set; }

        /// <summary>
        /// Models stores objects under string keys, while ModelTypes is a separate list of types
        /// with nothing linking its entries to those keys.
        /// </summary>
        Dictionary<string, object> Models { get; set; }

        List<Type> ModelTypes { get; set; }

        void ClearControls();

        void FillModel();

        void BindDataSources(Dictionary<string, object> dataSources);

        bool HasPermission(string permission);

        long BaseReferenceDocumentPkId { get; set; }
    }
}
