/*
 * Holds the extra login data that the application controller received as JSON, which Init parses
 * into an AdditionalModel. The Company, DirectorDepartments and CurrentEmployee getters never
 * return null. When the model or the member is missing, each call returns a new empty object, so
 * changes made to that fallback are not kept.
 */
using Newtonsoft.Json;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Application;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile
{
    public class HREmployeeMobileApplicationController
    {
        public static void Init()
        {
            // Appending an empty string turns a null source into text before it is parsed.
            AdditionalModel = JsonConvert.DeserializeObject<AdditionalModel>(ApplicationController.AdditionalModel + string.Empty);
        }

        public static AdditionalModel AdditionalModel { get; set; }

        public static Company Company 
        {
            get 
            {
                if (AdditionalModel == null || AdditionalModel.Company == null)
                {
                    return new Company();
                }
                return AdditionalModel.Company;
            }
        }

        public static List<Department> DirectorDepartments
        {
            get
            {
                if (AdditionalModel == null || AdditionalModel.DirectorDepartments == null)
                {
                    return new List<Department>();
                }
                return AdditionalModel.DirectorDepartments;
            }
        }

        public static EmployeeView CurrentEmployee
        {
            get
            {
                if (AdditionalModel == null || AdditionalModel.CurrentEmployee == null)
                {
                    return new EmployeeView();
                }
                return AdditionalModel.CurrentEmployee;
            }
        }

    }
}
