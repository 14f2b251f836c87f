using Newtonsoft.Json;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// Объектыг өөр төрөлд хөрвүүлэх (JSON-оор дамжуулан)
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Returns value unchanged when it is already a T. Otherwise it copies it through a JSON
        /// serialize and deserialize round trip.
        /// </summary>
        public static T ToDictionary<T>(object value)
        {
            if (value is T result)
                return result;

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }
    }
}
