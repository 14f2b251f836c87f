/*
 * Bundles extra context: a company, a department list and the current employee's view record.
 */
using SolmeVik.HREmployeeMobile.Entity.Business;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Entity.BusinessModel
{
    public class AdditionalModel
    {
        public Company Company { get; set; }
        public List<Department> DirectorDepartments { get; set; }
        public EmployeeView CurrentEmployee { get; set; }
    }
}
