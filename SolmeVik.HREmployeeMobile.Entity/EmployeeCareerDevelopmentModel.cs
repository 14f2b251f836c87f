/*
 * One step of a career path ordered by Order, whose Id and ParentId link each step to the one
 * before it.
 */
namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeCareerDevelopmentModel {
        public string PositionName { get; set; }

        public string PositionDegreeName { get; set; }

        public string Requirements { get; set; }

        public int WorkExperience { get; set; }

        public string Salary { get; set; }

        public string Bonus { get; set; }

        public int Order { get; set; }

        public string Id { get { return Order.ToString(); } }

        /// <summary>
        /// Order 1 has no parent, Order 3 gives Id "3" and ParentId "2", and Order 0 would give
        /// "-1".
        /// </summary>
        public string ParentId { get { return Order == 1 ? string.Empty : (Order - 1).ToString(); } }

        public bool IsFilled { get; set; }

        public bool IsMain { get; set; }


    }
}
