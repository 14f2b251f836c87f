/*
 * A task a director assigns inside a department, with level, period, progress, rating and an
 * optional voice recording. Two read-only properties turn the stored status and level codes into
 * display labels.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class DirectorTask : BaseDocumentEntity, IStatusable {
        public Int64 OrganizationPkId { get; set; }

        public Int64 DepartmentPkId { get; set; }

        /// <summary>
        /// Both target keys are nullable, so a task may point at an employee, a team or neither;
        /// this class does not force a choice.
        /// </summary>
        public Int64? EmployeePkId { get; set; }

        public Int64? TeamPkId { get; set; }

        public string TaskDescription { get; set; }

        public Int16 TaskLevel { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime? TaskPerformanceDate { get; set; }

        public Int16 TaskPerformance { get; set; }

        public string Goal { get; set; }

        public string TaskStatus { get; set; }

        public string EmployeeDescription { get; set; }

        public Int64 DirectorEmployeePkId { get; set; }

        public Int16 DirectorRate { get; set; }

        /// <summary>
        /// These display names and the director flag are not mapped, so they stay empty unless the
        /// loading code sets them.
        /// </summary>
        [NotMapped]
        public string DirectorEmployeeName { get; set; }

        [NotMapped]
        public string TeamName { get; set; }

        [NotMapped]
        public string EmployeeName { get; set; }

        [NotMapped]
        public string IsDirector { get; set; }

        /// <summary>
        /// Matches four status codes exactly and case-sensitively; null or any other value yields
        /// an empty string. The empty setter discards assignments, so the label always follows
        /// TaskStatus.
        /// </summary>
        [NotMapped]
        public string TaskStatusName
        {
            get
            {
                if (TaskStatus == "Pending")
                    return "Хүлээгдэж байгаа";
                else if (TaskStatus == "Completed")
                    return "Хийж дууссан";
                else if (TaskStatus == "Preparing")
                    return "Хийж байгаа";
                else if (TaskStatus == "Cancelled")
                    return "Цуцлагдсан";
                else
                    return "";
            }
            set { }
        }

        /// <summary>
        /// Levels 1 to 3 map to fixed labels; 0, negative values and anything above 3 yield an
        /// empty string, and assigned values are ignored.
        /// </summary>
        [NotMapped]
        public string TaskLevelName
        {
            get
            {
                if (TaskLevel == 1)
                    return "Хэвийн";
                else if (TaskLevel == 2)
                    return "Яаралтай";
                else if (TaskLevel == 3)
                    return "Маш яаралтай";
                else
                    return "";
            }
            set { }
        }

        public Byte[] TaskVoice { get; set; }

        [NotMapped]
        public string Status { get; set; }
    }
}
