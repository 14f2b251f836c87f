/*
 * Minimal pair of a document key and its description, with no further data or behaviour.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MultiRaterDocumentNameListModel
    {  
        public Int64 DocumentPkId { set; get; }
        public string DocumentDesc { set; get; } 
    }
}
