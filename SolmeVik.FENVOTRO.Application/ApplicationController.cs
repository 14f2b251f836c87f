/*
 * Holds process-wide application state in static properties and starts the application up. The
 * static constructor creates the cache and fragment id list, then starts a loop that repeats every
 * ten minutes. Once a database connection and a user are set, each pass posts the connection info
 * to a server service and stores the returned date in ServerDate. Both start methods seed the date
 * fields from the local clock, copy names into CommonConfiguration and, if the type map has a
 * "MainViewModel" entry, create that type with the main application object and the map.
 */
namespace SolmeVik.FENVOTRO.Application
{
    using DbConnections;
    using SolmeVik.FENVOTRO.Common;
    using SolmeVik.FENVOTRO.Entity;
    using SolmeVik.FENVOTRO.Entity.Business;
    using SolmeVik.FENVOTRO.Utils;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using System.Threading.Tasks;

    public class ApplicationController
    {
        /// <summary>
        /// Runs once, before the first use of any member, so the refresh loop begins as soon as the
        /// class is touched, even before either start method runs.
        /// </summary>
        static ApplicationController()
        {
            ApplicationController.ApplicationCache = new Dictionary<string, object>();
            ApplicationController.FragmentMenuIds = new List<string>();
            ApplicationController.StartServerDateRefresh();
        }

        public static string SystemRootDirectory { get; set; }

        public static string MobileVersion { get; set; }

        public static string AppVersion { get; set; }

        public static string NotificationToken { get; set; }

        public static bool HasValueActive { get; set; }

        public static bool IsDeveloper { get; set; }

        public static ApplicationConfig CurrentApplicationConfig { get; set; }

        public static ConnectionInfo CurrentConnectionInfo { get; set; }

        public static DbConnectionInfo DbConnectionInfo { get; set; }

        public static ConnectionInfo ConnectionInfo { get; set; }

        public static User CurrentUser { get; set; }

        public static List<Menu> Menus { get; set; }

        public static List<MenuPermission> Permissions { get; set; }

        public static List<CodeEditConfig> CodeEditConfig { get; set; }

        public static List<CodeEditProperty> CodeEditProperties { get; set; }

        public static string Token { get; set; }

        public static object AdditionalModel { get; set; }

        public static List<Constant> Constants { get; set; }

        public static List<Configuration> Configurations { get; set; }

        public static Dictionary<string, object> ApplicationCache { get; set; }

        public static DateTime? InternetDate { get; set; }

        public static DateTime SystemDate { get; set; }

        public static DateTime ServerDate { get; set; }

        public static DateTime LastLoginDate { get; set; }

        public static DateTime FiscalBeginDate { get; set; }

        public static DateTime FiscalEndDate { get; set; }

        public static Dictionary<string, System.Type> Types { get; set; }

        public static List<GreetingModel> Greetings { get; set; }

        public static bool HasAdminRole { get; set; }

        public static List<string> FragmentMenuIds { get; set; }

        public static string ProductName { get; set; }

        /// <summary>
        /// Starts the application asynchronous.
        /// </summary>
        /// <param name="applicationConfig">The application configuration.</param>
        /// <param name="mainApplication">The main application.</param>
        /// <param name="types">The types.</param>
        /// <returns></returns>
        public async static Task StartApplicationAsync(ApplicationConfig applicationConfig, Dictionary<string, Type> types, object mainApplication = null)
        {
            ApplicationController.HasValueActive = true;
            ApplicationController.CurrentApplicationConfig = applicationConfig;
            // All four dates start equal to the local clock, so the fiscal range is a single
            // instant until something else sets it.
            ApplicationController.SystemDate = DateTime.Now;
            ApplicationController.InternetDate = ApplicationController.SystemDate;
            ApplicationController.FiscalBeginDate = ApplicationController.SystemDate;
            ApplicationController.FiscalEndDate = ApplicationController.SystemDate;

            CommonConfiguration.ApplicationName = applicationConfig.ApplicationName;
            CommonConfiguration.ProductName = applicationConfig.ProductName;

            // Types is assigned only after this load completes, so it keeps its earlier value
            // while the load runs.
            await ApplicationUtils.LoadLocalConfig();

            ApplicationController.Types = types;

            // A null map or a missing key skips creation. Activator picks the constructor that
            // matches the two arguments. The new instance is not stored by this method.
            if (ApplicationController.Types != null && ApplicationController.Types.ContainsKey("MainViewModel"))
                Activator.CreateInstance(ApplicationController.Types["MainViewModel"], mainApplication, types);
        }

        /// <summary>
        /// Synchronous variant: it does not load the local config, and it sets Types before it
        /// touches CommonConfiguration.
        /// </summary>
        public static void StartApplication(ApplicationConfig applicationConfig, Dictionary<string, Type> types, object mainApplication = null)
        {
            ApplicationController.HasValueActive = true;
            ApplicationController.CurrentApplicationConfig = applicationConfig;
            ApplicationController.SystemDate = DateTime.Now;
            ApplicationController.InternetDate = ApplicationController.SystemDate;
            ApplicationController.FiscalBeginDate = ApplicationController.SystemDate;
            ApplicationController.FiscalEndDate = ApplicationController.SystemDate;
            ApplicationController.Types = types;

            CommonConfiguration.ApplicationName = applicationConfig.ApplicationName;
            CommonConfiguration.ProductName = applicationConfig.ProductName;

            if (ApplicationController.Types != null && ApplicationController.Types.ContainsKey("MainViewModel"))
                Activator.CreateInstance(ApplicationController.Types["MainViewModel"], mainApplication, types);
        }

        private static void StartServerDateRefresh()
        {
            // The delegate wraps an async void method, so the loop runs detached and nothing
            // awaits it or sees its result.
            AsyncUtils.RunAsync(new Utils.Delegates.VoidDelegate(ApplicationController.GetInternetDateMilSegAsync));
        }

        /// <summary>
        /// The loop never exits. Every exception inside it is caught, so none escapes this async
        /// void method.
        /// </summary>
        private async static void GetInternetDateMilSegAsync()
        {
            while (true)
            {
                try
                {
                    // If either value is still null, the pass does nothing but sleep. The first
                    // fetch after login can therefore wait up to ten minutes.
                    if (ApplicationController.DbConnectionInfo != null && ApplicationController.CurrentUser != null)
                    {
                        var connectionInfo = new ConnectionInfoWrapper<DbConnectionInfo>(ApplicationController.DbConnectionInfo);

                        // The request body is the JSON form of the wrapped connection info.
                        string body = Newtonsoft.Json.JsonConvert.SerializeObject(connectionInfo);
                        var serviceProxy = new ServiceProxy();
                        var result = await serviceProxy.PostAsync("SistemaWeb/Sistema/", "FechaServidor", body);

                        // A failed call leaves ServerDate unchanged. If the content does not parse
                        // as a date, DateTime.Parse throws, the catch logs it, and ServerDate
                        // again keeps its old value.
                        if (result.Success)
                            ApplicationController.ServerDate = DateTime.Parse(result.Content);
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("Error: " + ex.Message);
                }
                finally
                {
                    // 600000 ms is ten minutes. The sleep sits in finally, so every pass waits,
                    // including skipped and failed ones. Thread.Sleep blocks the thread running
                    // the loop rather than yielding it.
                    Thread.Sleep(600000);
                }
            }
        }
    }
}
