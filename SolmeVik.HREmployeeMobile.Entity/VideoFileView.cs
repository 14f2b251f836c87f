/*
 * Video entry with an optional organization and department, a required video type and a URL
 * string. It also holds the names of the organization, department and video type.
 */
using System;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class VideoFileView : BaseInfoEntity
    {
        public Int64? OrganizationPkId { set; get; }
        public Int64? DepartmentPkId { set; get; }
        public Int64 VideoTypePkId { set; get; }
        public string VideoUrl { set; get; } 
        public string OrganizationName { set; get; }
        public string DepartmentName { set; get; }
        public string VideoTypeName { set; get; }
    }
}
