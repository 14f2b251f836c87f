/*
 * Lazily parses the application's additional model JSON once and exposes its Company as a static
 * property, returning an empty Company while none can be parsed.
 */
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.RestaurantPOSMobile.Entity;
using SolmeVik.RestaurantPOSMobile.Entity.BusinessModel;

namespace SolmeVik.RestaurantPOSMobile
{
    public class RestaurantPOSMobileApplicationController
    {
        public static Company Company
        {
            get
            {
                if (company == null)
                {
                    // Appending "" passes a string to the parser even when AdditionalModel is
                    // null.
                    company = JsonConvert.DeserializeObject<AdditionalModel>(ApplicationController.AdditionalModel + "")?.Company;
                }

                // The empty fallback is not cached, so the next read tries parsing again.
                if (company == null)
                    return new Company();
                return company;
            }
        }

        private static Company company;
    }
}
