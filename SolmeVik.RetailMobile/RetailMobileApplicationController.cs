/*
 * Exposes a static Company accessor that falls back to an empty instance.
 */
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    public class RetailMobileApplicationController
    {
        private static Company company;
        public static Company Company
        {
            get
            {
                // While the field is null, each read returns a fresh empty Company that is not
                // stored back.
                if (company == null)
                {
                    return new Company();
                }
                return company;
            }
        }


        public static async void ConfigLoad()
        {
        }
    }
}
