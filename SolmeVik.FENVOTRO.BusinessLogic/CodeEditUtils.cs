/*
 * Looks up per-code-edit property values in the application-wide CodeEditProperties collection,
 * matching on both code edit id and property id. The pager flag and the GetCodeEditProperty
 * wrapper both go through GetCodeEditPropertyValue.
 */
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using StringResolution;
using System.Linq;

namespace SolmeVik.FENVOTRO.BusinessLogic
{
    public class CodeEditUtils
    {
        public static bool UseMobilePager(string codeEditId)
        {
            // True only when the stored value equals EntityValue.YES, so a missing property gives
            // an empty string and therefore false.
            return GetCodeEditPropertyValue(codeEditId, StringResolver.kowV6s0wM(2366)) == EntityValue.YES;
        }

        public static string GetCodeEditProperty(string codeEditId, string property)
        {
            string propertyValue = GetCodeEditPropertyValue(codeEditId, property);
            return propertyValue;
        }
        public static string GetCodeEditPropertyValue(string codeEditId, string property)
        {
            if (ApplicationController.CodeEditProperties != null)
            {
                var filteredProperties = ApplicationController.CodeEditProperties.Where(e => e.CodeEditId == codeEditId && e.PropertyId == property).ToList();

                // If several entries match, the first in collection order wins; no match or a null
                // collection gives string.Empty.
                return filteredProperties.Count > 0 ? filteredProperties[0].PropertyValue : string.Empty;
            }
            return string.Empty;
        }
    }
}
