/*
 * Extended personal record for an employee: identity numbers, birth and home place keys, housing,
 * hiring, retirement, social insurance periods, military service and links to other employees.
 * Yes-or-no facts are stored as strings, most of them paired with a nullable date. Status and one
 * computed string stay out of the mapping.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeDetail : BaseAuditableEntity,  IStatusable {
        public DateTime? BirthDate { get; set; }
        public String Gender { get; set; }
        public String NDDNumber { get; set; }
        public String EMDNumber { get; set; }
        public String ForeignPassportNumber { get; set; }
        public String DriverLicenseNumber { get; set; }
        public String BloodType { get; set; }
        /// <summary>
        /// Flags like this one are strings rather than booleans, so comparisons must use the same
        /// stored codes as the rest of the program.
        /// </summary>
        public String IsImpairment { get; set; }
        public String RelationshipType { get; set; }
        /// <summary>
        /// Birth and domicile places are nullable keys at several levels, with text fields stored
        /// beside them.
        /// </summary>
        public Int64? BirthCountryPkId { get; set; }
        public Int64? BirthAimagPkId { get; set; }
        public Int64? BirthSoumPkId { get; set; }
        public String BirthPlace { get; set; }
        public Int64? FamilyNamePkId { get; set; }
        public Int64? NationalityPkId { get; set; }
        public Int64? SocialOriginPkId { get; set; }
        public Int64? DomicileAimagPkId { get; set; }
        public Int64? DomicileSoumPkId { get; set; }
        public Int64? DomicileHorooPkId { get; set; }
        public String DomicileHoroolol { get; set; }
        public String DomicileStreet { get; set; }
        public String DomicileNumber { get; set; }
        public String Domicile { get; set; }
        public String ApartmentType { get; set; }
        public String ApartmentModel { get; set; }
        public DateTime? HireDate { get; set; }
        public String IsReclusion { get; set; }
        public DateTime? ReclusionDate { get; set; }
        public String IsDisabilityPensioner { get; set; }
        public DateTime? DisabilityPensionedDate { get; set; }
        public String IsPensioner { get; set; }
        public DateTime? PensionedDate { get; set; }
        /// <summary>
        /// Paid and unpaid periods are split into nullable year and month parts, so a null stays
        /// distinct from zero.
        /// </summary>
        public Int16? NDSHPaidYear { get; set; }
        public Int16? NDSHPaidMonth { get; set; }
        public Int16? NDSHUnPaidYear { get; set; }
        public Int16? NDSHUnPaidMonth { get; set; }
        public String IsMilitaryService { get; set; }
        public String MilitaryServiceNumber { get; set; }
        public String MilitaryRank { get; set; }
        public DateTime? MilitaryServiceBeginDate { get; set; }
        public DateTime? MilitaryServiceEndDate { get; set; }
        public string MilitaryServiceProfession { get; set; }
        public string OtherTalent { get; set; }
        public Int64? AnketEmployeePkId { get; set; }
        public Int64? DirectorEmployeePkId { get; set; }

        [NotMapped]
        public String Status { get; set; }
        /// <summary>
        /// Nullable ToString gives an empty string when no key is set and the digits otherwise; for
        /// example, 42 gives "42".
        /// </summary>
        [NotMapped]
        public String SocialOriginString { get { return SocialOriginPkId.ToString() ?? string.Empty; } }
    }
}
