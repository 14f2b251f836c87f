/*
 * Defines the stored records and display models behind the employee mobile app's leave, request,
 * vacation, supply, timetable, work-plan and food-order screens. Plain auto-properties hold stored
 * columns. Properties marked [NotMapped] carry joined names and computed text that the data
 * mapping skips. The computed getters do two jobs: they merge a DateTime with an "HH:mm" string
 * into formatted text, and they turn status codes into fixed display labels. Each computed setter
 * ignores what is assigned, so the value is recomputed on every read.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using static System.ComponentModel.TypeConverter;

namespace SolmeVik.HREmployeeMobile.Entity
{
    /// <summary>
    /// A leave request that goes through a director decision and an HR decision. The label getters
    /// below read the raw status codes and the date and time fields, so the values shown always
    /// follow those fields.
    /// </summary>
    public class EmployeeLeave : BaseAuditableEntity, IStatusable
    {
        public Int64 EmployeePkId { get; set; }
        /// <summary>
        /// Holds the calendar day. The clock time lives separately in BeginTime and is added only
        /// by BeginDateTime.
        /// </summary>
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Must be empty or "hours:minutes" with numeric parts. Any other text makes BeginDateTime
        /// throw when read.
        /// </summary>
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// Stored as text exactly as supplied. Nothing in this class derives it from the begin and
        /// end values.
        /// </summary>
        public string TotalTime { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only the exact codes "Paid", "UnPaid" and "Overtime" get a label in
        /// LeaveSalaryStatusName. Any other value, including a different letter case, shows as an
        /// empty label.
        /// </summary>
        public string LeaveSalaryStatus { get; set; }
        public Int64? DirectorEmployeePkId { get; set; }
        /// <summary>
        /// Only the codes "Pending", "Approved" and "Cancelled" are turned into labels by
        /// DirectorEmployeeStatusName.
        /// </summary>
        public string DirectorEmployeeStatus { get; set; }
        public string HREmployeeStatus { get; set; }
        public string DirectorEmployeeComment { get; set; }
        /// <summary>
        /// A string flag, not a bool. Comparisons elsewhere must use the exact stored text.
        /// </summary>
        public string IsPosted { get; set; }

        #region Not mapped propertoes

        /// <summary>
        /// [NotMapped] keeps this column out of database mapping. It stays null unless code fills
        /// it after loading.
        /// </summary>
        [NotMapped]
        public string DirectorEmployeeName { get; set; }

        [NotMapped]
        public string EmployeeName { get; set; }

        [NotMapped]
        public string PositionName { get; set; }
        [NotMapped]
        public string Status { get; set; }

        /// <summary>
        /// Gives the full start moment as text by adding the BeginTime offset to BeginDate.
        /// </summary>
        [NotMapped]
        public string BeginDateTime
        {
            get
            {
                // Splits on ':' to get the hour and minute. A null or empty BeginTime skips
                // parsing and adds nothing.
                string[] timePart = string.IsNullOrEmpty(BeginTime) ? null : BeginTime.Split(':');
                // Only parts 0 and 1 are used, so "09:30:15" loses its seconds. A value with no
                // colon throws IndexOutOfRangeException, and non-numeric parts throw
                // FormatException. Hours of 24 or more roll into the next day: "25:00" adds one
                // day and one hour.
                TimeSpan span = timePart != null ? new TimeSpan(Convert.ToInt32(timePart[0]), Convert.ToInt32(timePart[1]), 0) : new TimeSpan();

                // Example: BeginDate at 08:00 with BeginTime "01:15" gives 09:15 on that day. In a
                // custom format, "/" and ":" are replaced by the current culture's separators, so
                // the text can show other separators.
                return (BeginDate + span).ToString("yyyy/MM/dd HH:mm");
            }
            // An empty setter, so assigning a value, for example during deserialization, has no
            // effect on the result.
            set
            {

            }
        }


        /// <summary>
        /// Works like BeginDateTime but reads EndDate and EndTime, with the same input rules and
        /// culture-dependent separators.
        /// </summary>
        [NotMapped]
        public string EndDateTime
        {
            get
            {
                string[] timePart = string.IsNullOrEmpty(EndTime) ? null : EndTime.Split(':');
                TimeSpan span = timePart != null ? new TimeSpan(Convert.ToInt32(timePart[0]), Convert.ToInt32(timePart[1]), 0) : new TimeSpan();

                return (EndDate + span).ToString("yyyy/MM/dd HH:mm");
            }
            set
            {

            }
        }

        /// <summary>
        /// Gives the display label for LeaveSalaryStatus. Assignments are ignored.
        /// </summary>
        [NotMapped]
        public string LeaveSalaryStatusName
        {
            get
            {
                // Matching is exact and case-sensitive. A null code falls through to the default
                // and returns "".
                switch (LeaveSalaryStatus)
                {
                    case "Paid":
                        return "Цалинтай";
                    case "UnPaid":
                        return "Цалингүй";
                    case "Overtime":
                        return "Илүү цагаас тооцох";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }


        /// <summary>
        /// Gives the label for the director's decision. The same three codes map to the same three
        /// labels used by the HR status getter.
        /// </summary>
        [NotMapped]
        public string DirectorEmployeeStatusName
        {
            get
            {
                switch (DirectorEmployeeStatus)
                {
                    case "Pending":
                        return "Хүлээгдэж байгаа";
                    case "Approved":
                        return "Зөвшөөрсөн";
                    case "Cancelled":
                        return "Цуцлагдсан";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        /// <summary>
        /// Uses the same code-to-label table as DirectorEmployeeStatusName, but reads
        /// HREmployeeStatus.
        /// </summary>
        [NotMapped]
        public string HREmployeeStatusName
        {
            get
            {
                switch (HREmployeeStatus)
                {
                    case "Pending":
                        return "Хүлээгдэж байгаа";
                    case "Approved":
                        return "Зөвшөөрсөн";
                    case "Cancelled":
                        return "Цуцлагдсан";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        #endregion
    }

    /// <summary>
    /// A request tied to a single Date. It has no time range and no HR status, so only the
    /// director's decision is labelled.
    /// </summary>
    public class EmployeeOtherRequest : BaseAuditableEntity, IStatusable
    {
        public Int64 EmployeePkId { get; set; }
        public DateTime Date { get; set; }
        public Int64? DirectorEmployeePkId { get; set; }
        public string DirectorEmployeeStatus { get; set; }
        public string Description { get; set; }
        public string DirectorEmployeeComment { get; set; }

        #region Not mapped propertoes

        [NotMapped]
        public string EmployeeName { get; set; }

        [NotMapped]
        public string PositionName { get; set; }

        [NotMapped]
        public string DirectorEmployeeName { get; set; }

        [NotMapped]
        public string Status { get; set; }
        /// <summary>
        /// A second unmapped status field kept next to Status. Neither one is read by any getter in
        /// this class.
        /// </summary>
        [NotMapped]
        public string EntryStatus { get; set; }

        [NotMapped]
        public string DirectorEmployeeStatusName
        {
            get
            {
                switch (DirectorEmployeeStatus)
                {
                    case "Pending":
                        return "Хүлээгдэж байгаа";
                    case "Approved":
                        return "Зөвшөөрсөн";
                    case "Cancelled":
                        return "Цуцлагдсан";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }
        #endregion
    }

    /// <summary>
    /// A general request with the same start and end handling as EmployeeLeave, plus an optional
    /// LogDate and ReasonPkId.
    /// </summary>
    public class EmployeeRequest : BaseAuditableEntity, IStatusable
    {
        public Int64 EmployeePkId { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime? LogDate { get; set; }
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        public string TotalTime { get; set; }
        public string Description { get; set; }
        public Int64? ReasonPkId { get; set; }
        public Int64? DirectorEmployeePkId { get; set; }
        public string DirectorEmployeeStatus { get; set; }
        public string HREmployeeStatus { get; set; }
        public string DirectorEmployeeComment { get; set; }
        public string IsPosted { get; set; }

        #region Not mapped propertoes

        [NotMapped]
        public string Status { get; set; }

        [NotMapped]
        public string PositionName { get; set; }

        [NotMapped]
        public string EmployeeName { get; set; }

        [NotMapped]
        public string DirectorEmployeeName { get; set; }

        [NotMapped]
        public string ReasonTypeName { get; set; }
        /// <summary>
        /// Gives ReasonPkId as text. Assignments are ignored.
        /// </summary>
        [NotMapped]
        public string ReasonTypeString
        {
            get
            {
                // For a null ReasonPkId, Nullable.ToString returns "". For example, 42 returns
                // "42".
                return ReasonPkId.ToString();
            }
            set
            {

            }
        }


        /// <summary>
        /// Uses the same date-plus-time logic as EmployeeLeave.BeginDateTime. A BeginTime without a
        /// colon or with non-numeric parts throws when read.
        /// </summary>
        [NotMapped]
        public string BeginDateTime
        {
            get
            {
                string[] timePart = string.IsNullOrEmpty(BeginTime) ? null : BeginTime.Split(':');
                TimeSpan span = timePart != null ? new TimeSpan(Convert.ToInt32(timePart[0]), Convert.ToInt32(timePart[1]), 0) : new TimeSpan();

                return (BeginDate + span).ToString("yyyy/MM/dd HH:mm");
            }
            set
            {

            }
        }


        /// <summary>
        /// Builds from EndDate and EndTime in the same way. Hours of 24 or more move the result
        /// into the next day.
        /// </summary>
        [NotMapped]
        public string EndDateTime
        {
            get
            {
                string[] timePart = string.IsNullOrEmpty(EndTime) ? null : EndTime.Split(':');
                TimeSpan span = timePart != null ? new TimeSpan(Convert.ToInt32(timePart[0]), Convert.ToInt32(timePart[1]), 0) : new TimeSpan();

                return (EndDate + span).ToString("yyyy/MM/dd HH:mm");
            }
            set
            {

            }
        }

        /// <summary>
        /// Uses the same exact, case-sensitive code mapping as the other status labels. An unknown
        /// or null code returns "".
        /// </summary>
        [NotMapped]
        public string DirectorEmployeeStatusName
        {
            get
            {
                switch (DirectorEmployeeStatus)
                {
                    case "Pending":
                        return "Хүлээгдэж байгаа";
                    case "Approved":
                        return "Зөвшөөрсөн";
                    case "Cancelled":
                        return "Цуцлагдсан";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        /// <summary>
        /// Named HRStatusName here, while EmployeeLeave and EmployeeVacation use
        /// HREmployeeStatusName. Bindings have to use the name of the class in hand.
        /// </summary>
        [NotMapped]
        public string HRStatusName
        {
            get
            {
                switch (HREmployeeStatus)
                {
                    case "Pending":
                        return "Хүлээгдэж байгаа";
                    case "Approved":
                        return "Зөвшөөрсөн";
                    case "Cancelled":
                        return "Цуцлагдсан";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        #endregion




    }

    /// <summary>
    /// A flat carrier for supply items with no base entity and no status interface. The cost and
    /// quantity figures are held as supplied, and nothing here computes them.
    /// </summary>
    public class EmployeeSupplyModel
    {
        public string SupplyItemId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string MeasureName { get; set; }
        public string WarehouseName { get; set; }
        public DateTime BeginUsedDate { get; set; }
        public int UsageNorm { get; set; }
        public decimal EndQty { get; set; }
        public decimal OriginalCost { get; set; }
        public decimal CurrentCost { get; set; }
        public decimal AccumulatedExpense { get; set; }
    }

    /// <summary>
    /// Carries one day's schedule together with the location settings for that day. The times stay
    /// as strings, and the position is given as decimal Latitude and Longtitude plus an integer
    /// LocationRadius.
    /// </summary>
    public class EmployeeTimeTableModel
    {

        public DateTime ServerDate { get; set; }
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        public string IsWorkDay { get; set; }
        public Int64 LocationPkId { get; set; }
        public string LocationName { get; set; }
        public string LastRegisterTime { get; set; }
        public string WiFiBssId { get; set; }
        public decimal Latitude { get; set; }
        /// <summary>
        /// The property name is spelled Longtitude, and any mapping or binding must match that
        /// spelling.
        /// </summary>
        public decimal Longtitude { get; set; }
        public int LocationRadius { get; set; }

        /// <summary>
        /// Unmapped, so it is never loaded or saved and must be set in code.
        /// </summary>
        [NotMapped]
        public double DiffLocation { get; set; }
    }

    /// <summary>
    /// A vacation document built on BaseDocumentEntity. Unlike the leave and request records, its
    /// DirectorEmployeePkId is not nullable.
    /// </summary>
    public class EmployeeVacation : BaseDocumentEntity, IStatusable
    {
        public Int64 EmployeePkId { get; set; }
        public Int64? OrganizationPkId { get; set; }
        public Int64? DepartmentPkId { get; set; }
        public int PossibleVacationDay { get; set; }
        public int VacationDay { get; set; }
        public int SplitVacationCount { get; set; }
        public Int64 DirectorEmployeePkId { get; set; }
        public string DirectorEmployeeStatus { get; set; }
        public string HREmployeeStatus { get; set; }
        public string DirectorEmployeeComment { get; set; }
        public string IsPosted { get; set; }


        #region Not mapped propertoes

        [NotMapped]
        public string PositionName { get; set; }

        [NotMapped]
        public string EmployeeName { get; set; }

        /// <summary>
        /// Unmapped, so if code never sets MinDate or MaxDate they stay at DateTime.MinValue.
        /// </summary>
        [NotMapped]
        public DateTime MinDate { get; set; }

        [NotMapped]
        public DateTime MaxDate { get; set; }

        [NotMapped]
        public string Status { get; set; }
        [NotMapped]
        public string EntryStatus { get; set; }

        /// <summary>
        /// Uses the same Pending, Approved and Cancelled label mapping as the other entities.
        /// Anything else returns "".
        /// </summary>
        [NotMapped]
        public string DirectorEmployeeStatusName
        {
            get
            {
                switch (DirectorEmployeeStatus)
                {
                    case "Pending":
                        return "Хүлээгдэж байгаа";
                    case "Approved":
                        return "Зөвшөөрсөн";
                    case "Cancelled":
                        return "Цуцлагдсан";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        [NotMapped]
        public string HREmployeeStatusName
        {
            get
            {
                switch (HREmployeeStatus)
                {
                    case "Pending":
                        return "Хүлээгдэж байгаа";
                    case "Approved":
                        return "Зөвшөөрсөн";
                    case "Cancelled":
                        return "Цуцлагдсан";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        #endregion
    }

    /// <summary>
    /// One date range within a vacation, linked back to it by EmployeeVacationPkId. Its VacationDay
    /// is stored as given and is not computed from BeginDate and EndDate.
    /// </summary>
    public class EmployeeVacationLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public Int64 EmployeeVacationPkId { get; set; }
        public Int64 DocumentPkId { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public int VacationDay { get; set; }


        [NotMapped]
        public string Status { get; set; }
        [NotMapped]
        public string EntryStatus { get; set; }
    }

    /// <summary>
    /// A flattened employee row. Every level of the organization, from organization down to
    /// position rank, appears both as a nullable key and as Id or Name text.
    /// </summary>
    public class EmployeeView : BaseInfoEntity
    {
        public string ParentName { get; set; }
        public string RegistryNumber { get; set; }
        public Int64? OrganizationPkId { get; set; }
        public Int64? DivisionPkId { get; set; }
        public Int64? DepartmentPkId { get; set; }
        public Int64? PositionPkId { get; set; }
        public Int64? PositionRankPkId { get; set; }
        public Int64? PositionDegreePkId { get; set; }
        public Int64? PositionLevelPkId { get; set; }
        public string EmployeeType { get; set; }
        public string EmployeeState { get; set; }
        public string EmployeeStateName { get; set; }
        public string EnrollNumber { get; set; }
        public string CheckInId { get; set; }
        public string CheckOutId { get; set; }
        public string WebPassword { get; set; }
        public string OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public string DivisionId { get; set; }
        public string DivisionName { get; set; }
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string PositionId { get; set; }
        public string PositionName { get; set; }
        public Int64? FamilyNamePkId { get; set; }
        public string FamilyName { get; set; }
        public string Gender { get; set; }
        public DateTime? BirthDate { get; set; }
        public string NDDNumber { get; set; }
        public Int64? AnketEmployeePkId { get; set; }
        public DateTime? HireDate { get; set; }
        public string IsReclusion { get; set; }
        public DateTime? ReclusionDate { get; set; }
        public string PositionRankName { get; set; }
        public string PositionRankId { get; set; }
        /// <summary>
        /// Declared as Int16, while EmployeeVacation.VacationDay is int, so copying between the two
        /// needs a conversion.
        /// </summary>
        public Int16 VacationDay { get; set; }
    }

    /// <summary>
    /// One task line of a work plan. Nearly all of its keys, dates and scores are nullable, so
    /// readers must handle missing values.
    /// </summary>
    public class EmployeeWorkPlanLine : BaseAuditableEntity, IStatusable
    {

        public Int64? EmployeeWorkPlanPkId { get; set; }
        public Int64? CompletionEmployeePkId { get; set; }
        public string CompletionEmployeeId { get; set; }
        public string CompletionEmployeeName { get; set; }
        public string WorkName { get; set; }
        public Int64? WorkTypePkId { get; set; }
        public string WorkTypeId { get; set; }
        public string WorkTypeName { get; set; }
        public string WorkDesc { get; set; }
        public string PlanType { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Int64? ProjectPkId { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string Goal { get; set; }
        public int? WorkSequence { get; set; }
        public decimal? MainPoint { get; set; }
        public decimal? PersonalPercent { get; set; }
        public decimal? PersonalPoint { get; set; }
        public string PersonalDesc { get; set; }
        public decimal? CompletionEmployeePercent { get; set; }
        public decimal? CompletionPoint { get; set; }
        public string CompletionEmployeeDesc { get; set; }
        public string PlanStatus { get; set; }
        public string EmployeeWorkStatus { get; set; }

        #region NotMapped Properties

        [NotMapped]
        public string EmployeeWorkStatusStr { get; set; }
        [NotMapped]
        public string Status { get; set; }

        [NotMapped]
        public bool IsDirector { get; set; }

        /// <summary>
        /// Unmapped and non-nullable, so it reads 0 until code assigns it.
        /// </summary>
        [NotMapped]
        public decimal AverageValue { get; set; }

        #endregion
    }

    /// <summary>
    /// A summary row for one plan, holding counts, percentages and an optional picture as raw
    /// bytes. The figures are stored as given and are not derived here.
    /// </summary>
    public class EmployeeWorkPlanModel
    {
        public Int64 PkId { get; set; }
        public Int64 DepartmentPkId { get; set; }
        public string DepartmentName { get; set; }
        public string WorkPlanType { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string PlanStatus { get; set; }
        public string DirectorEmployeeName { get; set; }
        public string CompletionEmployeeName { get; set; }
        public Int64? EmployeePkId { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public Int64? TeamPkId { get; set; }
        public string TeamId { get; set; }
        public string TeamName { get; set; }
        public string PositionName { get; set; }
        public int WorkPlanAllCount { get; set; }
        public int WorkPlanCompletedCount { get; set; }
        public decimal PlanPercent { get; set; }
        public decimal PerconalPoint { get; set; }
        public int MemberCount { get; set; }
        public byte[] EmployeePicture { get; set; }
        public string ImageUrl { get; set; }
    }

    /// <summary>
    /// A food order. FoodQty records what was ordered, while DeliveryQty and the nullable
    /// DeliveryDate record delivery.
    /// </summary>
    public class FoodOrder : BaseAuditableEntity, IStatusable
    {

        public DateTime OrderDate { get; set; }

        public Int64 OrganizationPkId { get; set; }

        public Int64 DepartmentPkId { get; set; }

        public Int64 PositionPkId { get; set; }

        public Int64 EmployeePkId { get; set; }

        public Int64 FoodPkId { get; set; }

        public string FoodName { get; set; }

        public int FoodQty { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public int DeliveryQty { get; set; }


        #region NotMapped Properties

        [NotMapped]
        public string Status { get; set; }

        public string ImageUrl { get; set; }

        /// <summary>
        /// Raw image bytes, unmapped, so they are filled outside the data mapping.
        /// </summary>
        [NotMapped]
        public byte[] Picture { get; set; }
        [NotMapped]
        public string OrganizationName { get; set; }
        [NotMapped]
        public string DepartmentName { get; set; }
        [NotMapped]
        public string PositionName { get; set; }

        [NotMapped]
        public string EmployeeName { get; set; }
        #endregion
    }

    /// <summary>
    /// A light list row linking an employee to a food and a quantity.
    /// </summary>
    public class FoodOrderListModel
    {
        public Int64 EmployeePkId { get; set; }
        public string EmployeeName { get; set; }
        public Int64 FoodPkId { get; set; }
        public string FoodName { get; set; }
        public int FoodQty { get; set; }
    }
}
