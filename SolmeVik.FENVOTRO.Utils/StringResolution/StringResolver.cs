using System.Collections.Generic;

namespace StringResolution
{
    /// <summary>
    /// The strings of the obfuscated business logic, by their ids.
    /// </summary>
    public class StringResolver
    {
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { 2366, "UseMobilePager" },
            { 3198, "TaxPayer" },
            { 4324, "GetTaxPayerName" },
        };

        public static string kowV6s0wM(int id)
        {
            // An unknown id throws KeyNotFoundException; there is no fallback string.
            return strings[id];
        }
    }
}
