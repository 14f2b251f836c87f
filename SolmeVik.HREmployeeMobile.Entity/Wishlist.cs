/*
 * Wish-list document with optional organization, department, employee and position keys, plus a
 * document status, description and type. Status and DocumentStatusStr are unmapped.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Wishlist : BaseDocumentEntity, IStatusable
    {
        public Int64? OrganizationPkId { set; get; }
        public Int64? DepartmentPkId { set; get; }
        public Int64? EmployeePkId { set; get; }
        public Int64? PositionPkId { set; get; }
        public string DocumentStatus { set; get; }
        public string Description { set; get; }
        public string WishListType { set; get; }
        [NotMapped]
        public string Status { set; get; }
        /// <summary>
        /// DocumentStatusStr is held apart from DocumentStatus, and nothing here derives one from
        /// the other.
        /// </summary>
        [NotMapped]
        public string DocumentStatusStr { set; get; }
    }
}
