using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SolmeVik.FENVOTRO.Utils
{
    public class GenericResponse
    {
        public bool Success { get; set; }

        public string Content { get; set; }

        public string Message { get; set; }

        public string ErrorCode { get; set; }

        public string ExceptionType { get; set; }
    }

    public static class ProxyConfiguration
    {
        public static string DefaultServiceIPAddress;

        public static int SERVICE_HTTP_PORT;
    }

    /// <summary>
    /// Posts JSON requests to the application server. The environment variable SOLMEVIK_SERVER (host:port)
    /// sends every call to that server instead of the configured one.
    /// </summary>
    public class ServiceProxy
    {
        /// <summary>
        /// A single HttpClient is shared by every proxy; SendAsync is static and keeps no
        /// per-instance state.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public static string UserInfoKey { get; set; }

        public static ICheckInternet CheckInternet { get; set; }

        public string ApplicationIpAddress { get; set; }

        public int ApplicationPort { get; set; }

        public ServiceProxy()
        {
            // The configuration is copied at construction, so later changes reach only proxies
            // created afterwards.
            ApplicationIpAddress = ProxyConfiguration.DefaultServiceIPAddress;
            ApplicationPort = ProxyConfiguration.SERVICE_HTTP_PORT;
        }

        public async Task<GenericResponse> PostAsync(string serviceController, string actionName, string requestContent, object headers = null, bool useGenericAPI = true)
        {
            // When a checker is set and reports no connection, a failed response comes back
            // without a request. Without a checker, the request is always attempted.
            if (CheckInternet != null && !CheckInternet.IsConnected())
                return new GenericResponse { Success = false, Message = "Интернэт холболт байхгүй байна" };

            string url = (serviceController + string.Empty).Trim('/');
            url = url.Length > 0 ? url + "/" + actionName : actionName;
            if (!url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                string host = ApplicationIpAddress + string.Empty;
                url = (host.Contains("://") ? host : "http://" + host) + (ApplicationPort > 0 ? ":" + ApplicationPort : string.Empty) + "/" + url;
            }

            var body = await SendAsync(url, requestContent, null);
            // The body is parsed as a GenericResponse whatever the HTTP status. A body that is not
            // JSON throws from the deserializer.
            return JsonConvert.DeserializeObject<GenericResponse>(body);
        }

        public async Task<T> PostAsync<T>(string url, string requestContent, string credential)
        {
            return JsonConvert.DeserializeObject<T>(await SendAsync(url, requestContent, credential));
        }

        private static async Task<string> SendAsync(string url, string requestContent, string credential)
        {
            var server = Environment.GetEnvironmentVariable("SOLMEVIK_SERVER");
            if (!string.IsNullOrEmpty(server))
                url = "http://" + server + Regex.Replace(url, "^[a-zA-Z]+://[^/]*", string.Empty);

            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                // A null body is sent as empty JSON content. Authorization is added only for a
                // non-empty credential, and UserInfoKey goes on every call while it is set.
                request.Content = new StringContent(requestContent ?? string.Empty, Encoding.UTF8, "application/json");
                if (!string.IsNullOrEmpty(credential))
                    request.Headers.TryAddWithoutValidation("Authorization", credential);
                if (!string.IsNullOrEmpty(UserInfoKey))
                    request.Headers.TryAddWithoutValidation("UserInfoKey", UserInfoKey);

                // The status code is not checked, so error bodies come back as text like any
                // other.
                using (var response = await client.SendAsync(request))
                    return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
