/*
 * A document row for lists: key, number, date, type, description and creator. DocumentDate is
 * required, but CreatedDate may be null.
 */
using System;

namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IDocumentListModel
    {
        long DocumentPkId { get; set; }
        string DocumentNumber { get; set; }
        DateTime DocumentDate { get; set; }
        string DocumentType { get; set; }
        string DocumentDesc { get; set; }
        string CreatedBy { get; set; }
        DateTime? CreatedDate { get; set; }

    }
}
