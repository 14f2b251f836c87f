/*
 * Tag row with its count, a total count and a selection flag. Nothing here checks TagCount against
 * TotalCount.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class TagModel
    {
        public string TagId { get; set; }
        public string TagName { get; set; }
        public int TagCount { get; set; }
        public int TotalCount { get; set; }
        public bool IsSelected { get; set; }
    }
}
