/*
 * Keeps application-wide static state: local key/value settings stored as a UTF-8 JSON array in a
 * CommonData row, and the active connection settings. LoadLocalConfig must run first. It reads or
 * creates the settings row, keeps that entity in _common, then calls LoadLoginInfo, which picks a
 * saved connection and pushes it into ApplicationController and ProxyConfiguration through
 * SetLoginInfo. SaveLocalConfig writes back through _common, so it needs that load to have
 * happened. The remaining helpers look up menus, permissions, constants and configuration values
 * in lists held by ApplicationController, and offer rounding and formatting.
 */
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Enums;
using SolmeVik.FENVOTRO.Data;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Entity.Model;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SolmeVik.FENVOTRO.Application
{
    public class ApplicationUtils
    {
        private static Dictionary<string, DateTime> _lastModifications;
        public static Dictionary<string, DateTime> LastModifications
        {
            get { return _lastModifications; }
            set { _lastModifications = value; }
        }

        public static CommonDbManager CommonDbManager;
        private static List<LocalConfig> _loccalConfig;
        public static List<LocalConfig> LocalConfig
        {
            get { return _loccalConfig; }
            set { _loccalConfig = value; }
        }

        private static CommonData _common;
        /// <summary>
        /// Starts with empty collections so lock(LocalConfig) and lookups work before
        /// LoadLocalConfig runs; LoadLocalConfig later swaps in a new list instance, which also
        /// changes the object being locked.
        /// </summary>
        static ApplicationUtils()
        {
            LastModifications = new Dictionary<string, DateTime>();
            CommonDbManager = new CommonDbManager();
            _loccalConfig = new List<LocalConfig>();
        }

        public async static Task LoadLocalConfig()
        {
            GenericRepository<CommonData> repo = new GenericRepository<CommonData>(CommonDbManager.Database);
            // The row id "LoccalConfig" must match the stored row exactly, including its spelling.
            CommonData common = await repo.Where(i => i.Id == "LoccalConfig");
            if (common == null)
            {
                // On first run an empty JSON array is stored and the row read back, so _common
                // holds the stored entity that SaveLocalConfig later updates.
                await repo.Insert(new CommonData() { Id = "LoccalConfig", JsonData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new List<LocalConfig>())) });
                common = await repo.Where(i => i.Id == "LoccalConfig");
            }

            _common = common;
            LocalConfig = JsonConvert.DeserializeObject<List<LocalConfig>>(Encoding.UTF8.GetString(_common.JsonData));
            // Login info is loaded after the settings because LoadLoginInfo reads the
            // "SelectedLogin" setting through GetLocalConfig.
            await LoadLoginInfo();
        }

        /// <summary>
        /// Upserts one setting by id, then serializes the whole list into _common and starts an
        /// update that is not awaited, so the method returns before the write finishes.
        /// </summary>
        public static void SaveLocalConfig(string id, string value)
        {
            lock (LocalConfig)
            {
                GenericRepository<CommonData> repo = new GenericRepository<CommonData>(
                        CommonDbManager.Database);

                LocalConfig config = LocalConfig.FirstOrDefault(a => a.Id == id);
                if (config == null)
                    LocalConfig.Add(new LocalConfig()
                    {
                        Id = id,
                        Value = value,
                    });
                else
                    config.Value = value;

                // After the upsert above the id is present, so this branch runs and the full list,
                // not just the changed entry, is written back.
                if (LocalConfig.Count(a => a.Id == id) > 0)
                {
                    _common.JsonData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(LocalConfig));
                    repo.Update(_common).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// SingleOrDefault throws if two menus share the same Id; returns null when menus are not
        /// loaded or none match.
        /// </summary>
        public static Menu GetMenu(string id)
        {
            if (ApplicationController.Menus == null)
                return null;

            return ApplicationController.Menus.SingleOrDefault(e => e.Id == id);
        }

        /// <summary>
        /// Splits the source on ';' and passes the first two parts to ReflectionUtils.GetType, so
        /// "X;Y" becomes GetType("X", "Y"); a string with no ';' throws IndexOutOfRangeException.
        /// </summary>
        public static Type GetMenuType(string source)
        {
            string[] lable = source.Split(';');
            return ReflectionUtils.GetType(lable[0],lable[1]);
        }

        /// <summary>
        /// Same parsing as GetMenuType, then returns a new instance of the resolved type.
        /// </summary>
        public static object GetView(string source)
        {
            string[] lable = source.Split(';');
            Type type = ReflectionUtils.GetType(lable[0], lable[1]);
            return ReflectionUtils.CreateInstance(type);
        }

        /// <summary>
        /// Reads under the same lock as SaveLocalConfig; returns defultValue when no entry has this
        /// id.
        /// </summary>
        public static string GetLocalConfig(string id, string defultValue = "")
        {
            lock (LocalConfig)
            {
                GenericRepository<CommonData> repo = new GenericRepository<CommonData>(
                    CommonDbManager.Database);

                LocalConfig config = LocalConfig.FirstOrDefault(a => a.Id == id);

                return config != null ? config.Value : defultValue;
            }
        }

        public static async Task LoadLoginInfo()
        {
            GenericRepository<CommonData> repo = new GenericRepository<CommonData>(CommonDbManager.Database);
            // Same create-if-missing pattern as LoadLocalConfig, for the "LoginInfos" row holding
            // a list of CompanyConnectionInfo.
            CommonData common = await repo.Where(i => i.Id == "LoginInfos");
            if (common == null)
            {
                await repo.Insert(new CommonData() { Id = "LoginInfos", JsonData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new List<CompanyConnectionInfo>())) });
                common = await repo.Where(i => i.Id == "LoginInfos");
            }

            List<CompanyConnectionInfo> list = JsonConvert.DeserializeObject<List<CompanyConnectionInfo>>(
                Encoding.UTF8.GetString(common.JsonData));

            var curr = GetLocalConfig("SelectedLogin", "");

            // Prefers the entry whose Id equals the "SelectedLogin" setting, falls back to the
            // first entry, and leaves the connection unset when the list is empty.
            CompanyConnectionInfo company = list.FirstOrDefault(a => a.Id == curr);
            if (company == null)
                company = (list.Count > 0) ? list[0] : null;

            if (company != null)
            {
                SetLoginInfo(company.CompanyName, company.Name, company.AppServer, company.AppPort, company.DbServer, company.DbName);

                ApplicationController.DbConnectionInfo.SystemName = ApplicationController.CurrentApplicationConfig.ProductName;
            }
        }

        /// <summary>
        /// Builds CurrentConnectionInfo, then parses its string port back into SERVICE_HTTP_PORT;
        /// for example, appPort 8080 is stored as "8080" and converted back to 8080. Requires
        /// CurrentApplicationConfig to be set.
        /// </summary>
        public static void SetLoginInfo(string companyName, string connectionName, string appServer, int appPort, string dbServer, string dbName)
        {
            ApplicationController.CurrentConnectionInfo = new ConnectionInfo()
            {
                ConnectionCompanyName = companyName,
                ConnectionName = connectionName,
                ApplicationServer = appServer,
                ApplicationPort = appPort + String.Empty,
                Database = dbName,
                DbServer = dbServer
            };

            ProxyConfiguration.SERVICE_HTTP_PORT = Convert.ToInt32(ApplicationController.CurrentConnectionInfo.ApplicationPort);

            // An existing DbConnectionInfo is reused and only its fields are overwritten; the
            // provider is always set to SQL Server.
            if (ApplicationController.DbConnectionInfo == null)
            {
                ApplicationController.DbConnectionInfo = new DbConnectionInfo();
            }

            ApplicationController.DbConnectionInfo.Database = dbName;
            ApplicationController.DbConnectionInfo.LoggedUserId = ApplicationUtils.GetLocalConfig("LoggedUserId", "");
            ApplicationController.DbConnectionInfo.ProviderType = DbTypeConstant.SQLSERVER;
            ApplicationController.DbConnectionInfo.Server = dbServer;
            ApplicationController.DbConnectionInfo.SystemName = ApplicationController.CurrentApplicationConfig.ProductName;

            ProxyConfiguration.DefaultServiceIPAddress = ApplicationController.CurrentConnectionInfo.ApplicationServer;

        }

        public static void SetLoginInfo(string companyName, string connectionName, string serverAddress, int serverPort, string proServerAdd)
        {
            // Development builds use serverAddress and all others use proServerAdd. The chosen
            // address serves as both application and database server, and connectionName is also
            // passed as the database name.
            var appServer = ApplicationController.CurrentApplicationConfig.DevelopmentType == DevelopmentType.Development ? serverAddress : proServerAdd;
            SetLoginInfo(companyName, connectionName, appServer, serverPort, appServer, connectionName);
        }

        /// <summary>
        /// Returns null when the code-edit configurations are not loaded; SingleOrDefault throws on
        /// duplicate ids.
        /// </summary>
        public static CodeEditConfig GetCodeEditConfig(string codeEditId)
        {
            if (ApplicationController.CodeEditConfig == null)
                return null;

            return ApplicationController.CodeEditConfig.SingleOrDefault(e => e.Id == codeEditId);
        }
        
        /// <summary>
        /// True when DateUtils.LastDayOfMonth gives the same result for the date and for today
        /// moved back one month. AddMonths(-1) clamps the day, so 31 March becomes the last day of
        /// February.
        /// </summary>
        public static bool IsPrevMonth(DateTime date)
        {
            return DateUtils.LastDayOfMonth(date.Date) == DateUtils.LastDayOfMonth(DateTime.Now.Date.AddMonths(-1));
        }

        public static bool IsCurrentMonth(DateTime date)
        {
            return DateUtils.LastDayOfMonth(date.Date) == DateUtils.LastDayOfMonth(DateTime.Now.Date);
        }

        /// <summary>
        /// Decimal Math.Round uses banker's rounding by default: 2.345 gives 2.34 and 2.355 gives
        /// 2.36.
        /// </summary>
        public static decimal Round(decimal value, int round)
        {
            return Math.Round(value, round);
        }

        public static decimal Round(decimal value)
        {
            return Round(value, 2);
        }

        /// <summary>
        /// Goes through double, so Floor maps 2.7 to 2 and -2.3 to -3, and digits beyond double
        /// precision are not kept.
        /// </summary>
        public static decimal RoundDown(decimal value)
        {
            return Convert.ToDecimal(Math.Floor(Convert.ToDouble(value)));
        }

        /// <summary>
        /// Ceiling through double: 2.1 gives 3 and -2.7 gives -2.
        /// </summary>
        public static decimal RoundUp(decimal value)
        {
            return Convert.ToDecimal(Math.Ceiling(Convert.ToDouble(value)));
        }

        /// <summary>
        /// The invariant culture uses the generic currency sign, so 1234.5 prints as ¤1,234.50 and
        /// negatives are wrapped in parentheses.
        /// </summary>
        public static string Format(decimal value)
        {
            return value.ToString("C2", System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        public static string Format(DateTime value)
        {
            // Under the invariant culture the '/' stays a literal slash, so day 5 of month 3
            // prints as 05/03 followed by the four-digit year.
            return value.ToString("dd/MM/yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Returns a new list of every constant whose Type matches, or an empty list when none
        /// match.
        /// </summary>
        public static List<Constant> GetConstant(string type)
        {
            return ApplicationController.Constants.Where(e => e.Type == type).ToList();            
        }

        /// <summary>
        /// Returns the Value of the first constant with this Id, and an empty string when constants
        /// are not loaded or none match.
        /// </summary>
        public static string GetConstantValue(string id)
        {
            if (ApplicationController.Constants == null)
                return string.Empty;

            var valores = ApplicationController.Constants.Where(e => e.Id == id).ToList();
            
            if (valores.Count > 0)
                return valores[0].Value;
            else
                return string.Empty;

            
        }

        /// <summary>
        /// Returns the first matching configuration's Value, and an empty string when
        /// configurations are not loaded or the id is unknown.
        /// </summary>
        public static string GetConfigurationValue(string id)
        {
            var value = string.Empty;

            if (ApplicationController.Configurations == null)
                return value;

            var configurations = ApplicationController.Configurations.Where(e => e.Id == id).ToList();

            if (configurations.Count > 0)
                value = configurations[0].Value;
            else
                value = string.Empty;

            return value;


        }


        /// <summary>
        /// Same lookup as GetConfigurationValue, but returns the ValueENG field.
        /// </summary>
        public static string GetConfigurationValueENG(string id)
        {
            if (ApplicationController.Configurations == null)
                return string.Empty;

            var configurations = ApplicationController.Configurations.Where(e => e.Id == id).ToList();

            if (configurations.Count > 0)
                return configurations[0].ValueENG;
            else
                return string.Empty;
        }

        /// <summary>
        /// Maps the form id to its menu, then checks for a permission row carrying that menu's PkId
        /// and the permission id; returns false when menus are not loaded or the form is unknown.
        /// </summary>
        public static bool HasPermission(string formId, string permissionId)
        {
            if (ApplicationController.Menus == null)
                return false;

            Menu menu = ApplicationController.Menus.SingleOrDefault(e => e.Id == formId);

            if (menu == null)
                return false;

            return ApplicationController.Permissions.Any(e => e.MenuPkId == menu.PkId && e.Permission == permissionId);            
        }

        /// <summary>
        /// Returns null, not an empty list, when menus are not loaded or the form is unknown.
        /// Otherwise it returns only the menu's permissions whose id appears in the given list.
        /// </summary>
        public static List<MenuPermission> GetPermissions(string formId, List<string> permissions)
        {
            if (ApplicationController.Menus == null)
                return null;

            Menu menu = ApplicationController.Menus.SingleOrDefault(e => e.Id == formId);

            if (menu == null)
                return null;

            return ApplicationController.Permissions.Where(e => e.MenuPkId == menu.PkId && permissions.Contains(e.Permission)).ToList();
        }

        /// <summary>
        /// Returns every permission row linked to the form's menu, or null under the same
        /// conditions as the filtered overload.
        /// </summary>
        public static List<MenuPermission> GetPermissions(string formId)
        {
            if (ApplicationController.Menus == null)
                return null;

            Menu menu = ApplicationController.Menus.SingleOrDefault(e => e.Id == formId);

            if (menu == null)
                return null;

            return ApplicationController.Permissions.Where(e => e.MenuPkId == menu.PkId ).ToList();
        }        
    }
}
