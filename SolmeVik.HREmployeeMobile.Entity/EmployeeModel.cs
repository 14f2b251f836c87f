/*
 * Defines employee records for coins, communication entries, contact details, job summary and
 * picture. Each auditable record points to its employee through EmployeePkId, and the unmapped
 * Status fields stay in memory only.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeeCoin : BaseAuditableEntity
    {
        /// <summary>
        /// Links the coin amount to its employee. Amount is a decimal and no range is enforced
        /// here.
        /// </summary>
        public Int64 EmployeePkId { get; set; }

        public decimal Amount { get; set; }

        #region NotMapped Properties

        [NotMapped]
        public string Status { get; set; }

        #endregion
    }

    public class EmployeeCommunication : BaseAuditableEntity
    {
        public Int64 EmployeePkId { get; set; }
        public string CommunicationType { get; set; }
        public string CommunicationModel { get; set; }
        public string PhoneNumber { get; set; }
        public string Note { get; set; }

        #region NotMapped Properties

        [NotMapped]
        public string Status { get; set; }

        /// <summary>
        /// Unmapped, so it stays null until code fills it. It is not derived from CommunicationType
        /// within this class.
        /// </summary>
        [NotMapped]
        public string CommunicationTypeStr { get; set; }

        #endregion
    }

    public class EmployeeContactInfo : BaseEntity
    {
        public string OrganizationName { get; set; }
        public string DepartmentName { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string ParentName { get; set; }
        public string PositionName { get; set; }
        public string PrivateMobile { get; set; }
        public string WorkPhone { get; set; }
        public string PrivateEmail { get; set; }
        public string WorkEmail { get; set; }
    }

    public class EmployeeJobModel : BaseEntity
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ParentName { get; set; }
        public string RegistryNumber { get; set; }
        public string OrganizationName { get; set; }
        public string DivisionName { get; set; }
        public string DepartmentName { get; set; }
        public string PositionRankName { get; set; }
        public string PositionLevelName { get; set; }
        public string PositionName { get; set; }
        /// <summary>
        /// The three day counts are Int16 and are stored as given, not computed from one another.
        /// </summary>
        public Int16 PossibleVacationDay { get; set; }
        public Int16 DayOffVacation { get; set; }
        public Int16 LeftDays { get; set; }
        public DateTime HireDate { get; set; }
        /// <summary>
        /// This property is read-only. For an unset HireDate it gives "0001/01/01", and "/" follows
        /// the current culture's date separator.
        /// </summary>
        public string HireDateString
        {
            get
            {
                return HireDate.ToString("yyyy/MM/dd");
            }
        }
    }

    public class EmployeePicture : BaseAuditableEntity
    {
        public Int64 EmployeePkId { get; set; }
        public byte[] Picture { get; set; }

        #region NotMapped Properties

        [NotMapped]
        public string Status { get; set; }

        #endregion
    }
}
