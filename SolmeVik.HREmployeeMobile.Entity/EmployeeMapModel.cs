/*
 * Holds small lookup and tree classes for the mobile app: menu counts, asset pictures, country,
 * decision type, department and department-chart rows. Tree nodes carry ParentPkId and
 * SortedOrder. Unmapped flags such as IsClicked and Status exist only in memory.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    /// <summary>
    /// Pairs a name with a count, as a simple value holder.
    /// </summary>
    public class ApproveLeaveVacationCount
    {
        public string Name { get; set; }
        public int MenuCount { get; set; }
    }

    /// <summary>
    /// Keeps the picture as raw bytes. ImageUrl is unmapped and stays null unless code sets it.
    /// </summary>
    public class AssetPictures
    {
        public Int64 AssetPkId { get; set; }
        public string AssetTypeName { get; set; }
        public byte[] AssetPicture { get; set; }

        [NotMapped]
        public string ImageUrl { get; set; }
    }


    /// <summary>
    /// A country node that can nest under a parent through the nullable ParentPkId.
    /// </summary>
    public class Country : BaseInfoEntity, IStatusable, IListViewInfo
    {
        public Int64? ParentPkId { get; set; }
        public string SortedOrder { get; set; }

        [NotMapped]
        public string Status { get; set; }

        [NotMapped]
        public bool IsClicked { get; set; }
    }
    public class DecisionType
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Can nest under a parent department through the nullable ParentPkId.
    /// </summary>
    public class Department : BaseInfoEntity, IGroupTreeEntity, IStatusable
    {
        public Int64? ParentPkId { get; set; }
        public string SortedOrder { get; set; }
        public Int64? DepartmentTypePkId { get; set; }

        [NotMapped]
        public string Status { get; set; }
    }

    public class DepartmentTagModel : BaseInfoEntity
    {
        public int DepartmentCount { get; set; }
        public bool IsSelected { get; set; }
    }

    public class DepartmentLine : BaseAuditableEntity
    {
        public Int64 DepartmentPkId { get; set; }
        public string RequestType { get; set; }
        public Int64 EmployeePkId { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeName { get; set; }
    }

    /// <summary>
    /// One node of a department chart. It holds its Level, its parent key, its optional picture
    /// bytes and a width and height stored as Int16.
    /// </summary>
    public class DepartmentModel : BaseEntity
    {
        public int Level { get; set; }
        public Int64 DepartmentPkId { get; set; }
        public Int64? DepartmentParentPkId { get; set; }
        public string SortedOrder { get; set; }
        public string DepartmentName { get; set; }
        public byte[] EmployeePicture { get; set; }
        public string SrcType { get; set; }
        public Int16 Width { get; set; }
        public Int16 Height { get; set; }

    }
}
