/*
 * Wraps the mobile client's account, notification, licensing and saved-connection operations. Most
 * methods serialize an anonymous object with Newtonsoft.Json that carries the shared
 * ApplicationController.DbConnectionInfo. They post it through a new ServiceProxy to ApiRoot and
 * throw the response message when Success is false. Login is the central step: it stamps device
 * details onto the shared connection info, stores the returned session state in
 * ApplicationController and ServiceProxy, and starts a one-time background license check that can
 * invoke MobileUtils.LogOut. License requests, connection lookup and error logging instead use a
 * cached static connection description and a fixed VPN address on port 443, while saved
 * connections live as one UTF-8 JSON blob in a local CommonData row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Data;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Entity.Model;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.FENVOTRO.BusinessLogic
{
    public class AuthenticationLogic : GenericBusinessLogic
    {
        /// <summary>
        /// CheckLicense searches the license-check response body for this substring; a match
        /// anywhere in the content triggers the logout callback.
        /// </summary>
        private const string LicenseLogOutMarker = "LogOut";

        /// <summary>
        /// Sends the logged-in user's Id, so it needs ApplicationController.CurrentUser to be set,
        /// which Login does; otherwise reading Id throws before any request is sent.
        /// </summary>
        public async Task ChangePassword(string currentPass, string newPass)
        {
            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo, ApplicationController.CurrentUser.Id, CurrentPass = currentPass, NewPass = newPass });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "User/ChangePassword", dataToSend, useGenericAPI: true);

            if (!response.Success)
                throw new Exception(response.Message);
        }

        public async Task ChangePassword(string currentPass, string newPass, string repeatPass)
        {
            // Plain string equality, so case and whitespace must match exactly; a mismatch raises
            // a warning exception and the server is never called.
            if (newPass != repeatPass)
                throw ExceptionUtils.GetWarningException("Шинэ нууц үг давтсантай таарахгүй байна.");

            await ChangePassword(currentPass, newPass);
        }

        public async Task RegisterRequest(string phoneNumber)
        {
            // Phone-based verification posts only the connection info and the number; a failed
            // response surfaces as a plain Exception carrying the server's message.
            var dataToSend = JsonConvert.SerializeObject(
                new
                {
                    ApplicationController.DbConnectionInfo,
                    PhoneNumber = phoneNumber
                });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "Verification/RegisterRequest", dataToSend, useGenericAPI: true);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }

        public async Task<string> GetCompanyRegistryNumber()
        {
            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "api/Authentication/GetCompanyRegistryNumber", dataToSend, useGenericAPI: true);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // The raw response content is returned as-is, with no JSON deserialization, unlike the
            // list and count methods below.
            return response.Content;
        }

        public async Task ValidateRequest(string phoneNumber, string password)
        {
            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo, PhoneNumber = phoneNumber, Password = password });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "Verification/ValidateRequest", dataToSend, useGenericAPI: true);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }

        public async Task<List<UserNotificationLog>> GetUserNotificationLog()
        {
            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "Menu/GetUserNotificationLog", dataToSend, useGenericAPI: true);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Deserializes the content as a JSON array; null content makes Newtonsoft return null
            // rather than an empty list.
            return JsonConvert.DeserializeObject<List<UserNotificationLog>>(response.Content);
        }

        /// <summary>
        /// Both this method and ArchiveUserNotificationStatus act on a whole batch identified by
        /// batchId rather than a single notification.
        /// </summary>
        public async Task ChangeUserNotificationStatus(string batchId)
        {
            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo, BatchId = batchId });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "Menu/ChangeUserNotificationStatus", dataToSend, useGenericAPI: true);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }

        public async Task ArchiveUserNotificationStatus(string batchId)
        {
            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo, BatchId = batchId });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "Menu/ArchiveUserNotificationStatus", dataToSend, useGenericAPI: true);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }

        public async Task SendUserNotification(string serverKey, string body, string title, string url, string viewControllerLink, string activityLink, string parameter, List<long> userPkIds, string icon = "", string iosMenuId = "", string androidMenuId = "")
        {
            // Optional icon and menu ids default to empty strings, so they are serialized as ""
            // rather than null when callers omit them.
            var dataToSend = JsonConvert.SerializeObject(new
            {
                ApplicationController.DbConnectionInfo,
                ServerKey = serverKey,
                Body = body,
                Title = title,
                Url = url,
                ViewControllerLink = viewControllerLink,
                ActivityLink = activityLink,
                Parameter = parameter,
                UserPkIds = userPkIds,
                Icon = icon,
                IosMenuId = iosMenuId,
                AndroidMenuId = androidMenuId,
            });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "Notification/SendUserNotification", dataToSend, useGenericAPI: true);

            if (!response.Success) throw new Exception(response.Message);
        }

        public async Task<int> GetUserNotificationLogCount()
        {
            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "Menu/GetNotificationsCount", dataToSend, useGenericAPI: true);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // The server answers with a model object, and only its NotificationCount is returned;
            // null content would throw a NullReferenceException here.
            return JsonConvert.DeserializeObject<UserNotificationLogModel>(response.Content).NotificationCount;
        }

        public async Task<string> Login(User user)
        {
            var warningMessage = string.Empty;

            // Login needs a connection info with a non-empty Server; without it a warning
            // exception is raised before any device data is read or sent.
            if (ApplicationController.DbConnectionInfo == null || string.IsNullOrEmpty(ApplicationController.DbConnectionInfo.Server))
            {
                throw ExceptionUtils.GetWarningException("Hesap Bilgileri Hatalı");
            }

            // Hardware id, phone number and OS name are written onto the shared connection info
            // before serialization, so they go out with this request and with every later request
            // that sends DbConnectionInfo.
            ApplicationController.DbConnectionInfo.HardwareId = MobileUtils.GetHardwareId();
            ApplicationController.DbConnectionInfo.PhoneNumber = MobileUtils.GetPhoneNumber();
            ApplicationController.DbConnectionInfo.OSName = MobileUtils.GetOSName();

            var smartDbConnectionInfo = ApplicationController.DbConnectionInfo;
            var dataToSend = JsonConvert.SerializeObject(new { DbConnectionInfo = smartDbConnectionInfo, CurrentUser = user, PName = MobileUtils.PackageName, MobileVersion = ApplicationController.MobileVersion, NotificToken = ApplicationController.NotificationToken });

            var proxy = new ServiceProxy();
            // Unlike most calls here, login goes to the non-generic API (useGenericAPI: false), as
            // does CheckLicense.
            var response = await proxy.PostAsync(ApiRoot, "api/Authentication/Login", dataToSend, useGenericAPI: false);

            if (!response.Success)
            {
                // Failures are classified for callers: four license-related ErrorCodes become a
                // LicenseException, an ExceptionType of SystemVersionMismatch becomes a
                // SystemVersionException, and anything else becomes a plain Exception.
                if (response.ErrorCode == "OldLicenseException" || response.ErrorCode == "LicenseExpiredException" || response.ErrorCode == "PermissionNullException" || response.ErrorCode == "BaseException")
                {
                    // TryParse's result is ignored; if a code has no matching LicenseExceptionType
                    // member, the type stays at the enum's default value.
                    Enum.TryParse(response.ErrorCode, out LicenseExceptionType licenseExceptionType);
                    throw new LicenseException(response.Message, licenseExceptionType);
                }
                else if (response.ExceptionType == "SystemVersionMismatch")
                {
                    throw new SystemVersionException(response.Message);
                }
                else
                    throw new Exception(response.Message);
            }

            // On success the whole session is taken from the response: the token, user, menus,
            // permissions, configurations and related settings replace the ApplicationController
            // values. UserInfoKey is also set statically on ServiceProxy for later proxies.
            var user_info = JsonConvert.DeserializeObject<UserInfoModel>(response.Content);
            ApplicationController.ServerDate = user_info.ServerDate;
            ServiceProxy.UserInfoKey = user_info.UserInfoKey;
            ApplicationController.Token = user_info.Token;
            ApplicationController.CurrentUser = user_info.User;
            ApplicationController.Menus = user_info.Menus;
            ApplicationController.Permissions = user_info.MenuPermissions;
            ApplicationController.Configurations = user_info.Configurations;
            ApplicationController.Constants = user_info.Constants;
            ApplicationController.CodeEditConfig = user_info.CodeEditConfigs;
            ApplicationController.CodeEditProperties = user_info.CodeEditProperties;
            ApplicationController.AdditionalModel = user_info.AdditionalModel;
            // Copying the user's Id and PkId into the connection info lets later requests, such as
            // SendLicenseRequest, identify the logged-in user.
            ApplicationController.DbConnectionInfo.LoggedUserId = user_info.User.Id;
            ApplicationController.DbConnectionInfo.LoggedUserPkId = user_info.User.PkId;
            ApplicationController.Greetings = user_info.Greetings;

            // Appending string.Empty turns a null warning into "", so callers get an empty string,
            // not null, when the server sends no license warning.
            warningMessage = user_info.LicenseWarning + string.Empty;

            // The static flag is only ever set to true, by CheckLicenseAndAutoExit, so repeated
            // logins in the same process start the background license check at most once.
            if (!isCheckLicenseActive)
            {
                AsyncUtils.RunAsync(this.CheckLicenseAndAutoExit);
            }

            return await Task.Run(() => warningMessage);
        }

        public async Task<MobileConnectionInfo> GetMobileConnectionInfo(string connectionName)
        {
            // Connection lookup runs before a company connection exists, so it uses the cached
            // static description instead of ApplicationController.DbConnectionInfo.
            var smartDbConnectionInfo = GetSmartDbConnectionInfo(MobileSqlite.DATABASE_NAME);
            // Trim removes surrounding whitespace from the typed connection name; a null name
            // throws here before any request.
            var dataToSend = JsonConvert.SerializeObject(new { DbConnectionInfo = smartDbConnectionInfo, ConnectionName = connectionName.Trim() });

            var proxy = new ServiceProxy();
            // The proxy is pointed at the fixed VPN address on port 443 instead of the current
            // connection's server.
            proxy.ApplicationIpAddress = LanguageUtils.AndroidVpnIp;
            proxy.ApplicationPort = 443;

            var response = await proxy.PostAsync(ApiRoot, "ServerConnectionInfo/GetMobileConnectionInfo", dataToSend);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            return JsonConvert.DeserializeObject<MobileConnectionInfo>(response.Content);
        }

        /// <summary>
        /// Static, so every AuthenticationLogic instance shares the same object once it has been
        /// built.
        /// </summary>
        private static DbConnectionInfo SmartDbConnectionInfo;

        /// <summary>
        /// Lazily builds the description once with fixed provider type, server and system name,
        /// then overwrites Database on every call, so the last caller's databaseName wins for all
        /// holders of the reference.
        /// </summary>
        private DbConnectionInfo GetSmartDbConnectionInfo(string databaseName)
        {
            if (SmartDbConnectionInfo == null)
            {
                SmartDbConnectionInfo = new DbConnectionInfo();

                SmartDbConnectionInfo.LoggedUserId = LanguageUtils.SystemUserId;

                SmartDbConnectionInfo.ProviderType = EntityProviderType.MobileGenericProvider;

                SmartDbConnectionInfo.Server = "mobiledb.example";

                SmartDbConnectionInfo.SystemName = ApplicationController.CurrentApplicationConfig.ProductName;
            }

            SmartDbConnectionInfo.Database = databaseName;

            return SmartDbConnectionInfo;
        }

        private static bool isCheckLicenseActive;

        public async Task SendLicenseRequest()
        {
            var smartDbConnectionInfo = GetSmartDbConnectionInfo(MobileSqlite.DATABASE_NAME);
            var mobileLicenseRequest = new MobileLicenseRequest();
            // The request body describes the current company connection and device, relying on
            // LoggedUserId, HardwareId and PhoneNumber that Login filled in, while routing uses
            // the cached static description.
            mobileLicenseRequest.Id = ApplicationController.DbConnectionInfo.LoggedUserId;
            mobileLicenseRequest.Name = "Kullanıcı Kayıtsız";
            mobileLicenseRequest.UserRole = ApplicationController.DbConnectionInfo.SystemName;
            mobileLicenseRequest.IMEI = ApplicationController.DbConnectionInfo.HardwareId;
            mobileLicenseRequest.ConnectionName = ApplicationController.CurrentConnectionInfo.ConnectionCompanyName;
            mobileLicenseRequest.ConnectionId = ApplicationController.CurrentConnectionInfo.ConnectionName;
            mobileLicenseRequest.DbName = ApplicationController.DbConnectionInfo.Database;
            mobileLicenseRequest.DbServer = ApplicationController.DbConnectionInfo.Server;
            // Formats as "server:port", e.g. server app.local with port 8080 gives
            // "app.local:8080".
            mobileLicenseRequest.AppServer = string.Format("{0}:{1}", ApplicationController.CurrentConnectionInfo.ApplicationServer, ApplicationController.CurrentConnectionInfo.ApplicationPort);
            mobileLicenseRequest.Phone = ApplicationController.DbConnectionInfo.PhoneNumber;
            mobileLicenseRequest.IsNewUser = "true";
            mobileLicenseRequest.Status = EntityStatus.ADDED;
            mobileLicenseRequest.IsLicensed = EntityValue.NO;
            var dataToSend = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = smartDbConnectionInfo,
                MobileLicenseRequest = mobileLicenseRequest
            });

            var proxy = new ServiceProxy();
            proxy.ApplicationIpAddress = LanguageUtils.AndroidVpnIp;
            proxy.ApplicationPort = 443;

            var response = await proxy.PostAsync(ApiRoot, "api/License/SendLicenseRequest", dataToSend);
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }

        /// <summary>
        /// Best-effort logging: every failure, including a failed response turned into an exception
        /// on the next lines, is swallowed by the empty catch, so callers never see an error from
        /// this method.
        /// </summary>
        public async Task SaveErrorLog(Type type, Exception ex)
        {
            try
            {
                var errorLog = new ErrorLogModel
                {
                    PkId = 0,
                    StackTrace = ex.StackTrace,
                    Message = ex.Message,
                    MessageFrom = type.FullName,
                    DatabaseName = ApplicationController.DbConnectionInfo.Database,
                    ServerName = ApplicationController.DbConnectionInfo.Server,
                    AppServerName = string.Format("{0}:{1}", ApplicationController.CurrentConnectionInfo.ApplicationServer, ApplicationController.CurrentConnectionInfo.ApplicationPort),
                    HardwareId = ApplicationController.DbConnectionInfo.HardwareId,
                    ModifiedDate = DateTime.Now,
                    CreatedDate = DateTime.Now,
                    SystemName = ApplicationController.CurrentApplicationConfig.ApplicationName,
                    CreatedBy = ApplicationController.CurrentUser == null ? ApplicationUtils.GetLocalConfig(ApplicationConstants.USERNAME, LanguageUtils.SystemUserId) : ApplicationController.CurrentUser.Id,
                    ModifiedBy = ApplicationController.CurrentUser == null ? ApplicationUtils.GetLocalConfig(ApplicationConstants.USERNAME, LanguageUtils.SystemUserId) : ApplicationController.CurrentUser.Id,
                    SystemVersion = ApplicationController.AppVersion + string.Empty
                };

                var dataToSend = JsonConvert.SerializeObject(errorLog);

                var proxy = new ServiceProxy();
                proxy.ApplicationIpAddress = LanguageUtils.AndroidVpnIp;
                proxy.ApplicationPort = 443;

                // Unlike the other calls here, error logs go to a fixed log service URL rather
                // than ApiRoot.
                var response = await proxy.PostAsync("https://logservice.example/api", "Log/SendMobileErrorLog", dataToSend);
                if (!response.Success)
                {
                    throw new Exception(response.Message);
                }
            }
            catch
            {
                //ignore
            }
        }

        public async Task<List<CompanyConnectionInfo>> GetLoginInfos()
        {
            var commonDataRepository = new GenericRepository<CommonData>(ApplicationUtils.CommonDbManager.Database);

            // All saved connections share one CommonData row with Id "LoginInfos"; a missing row
            // or empty JsonData yields an empty list rather than null.
            var commonData = await commonDataRepository.Where(p => p.Id == "LoginInfos");
            if (commonData == null)
            {
                commonData = new CommonData();
            }

            var loginInfos = commonData.JsonData != null ? JsonConvert.DeserializeObject<List<CompanyConnectionInfo>>(Encoding.UTF8.GetString(commonData.JsonData)) : new List<CompanyConnectionInfo>();
            return loginInfos;
        }

        /// <summary>
        /// Rewrites the whole list: the row is inserted the first time and updated afterwards, so
        /// there is never more than one LoginInfos row.
        /// </summary>
        public async Task SaveLoginInfos(List<CompanyConnectionInfo> loginInfos)
        {
            var commonDbManager = new CommonDbManager();

            var commonDataRepository = new GenericRepository<CommonData>(commonDbManager.Database);
            var commonData = await commonDataRepository.Where(p => p.Id == "LoginInfos");

            var addNewLoginInfo = false;

            if (commonData == null)
            {
                commonData = new CommonData { Id = "LoginInfos" };

                addNewLoginInfo = true;
            }

            commonData.JsonData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(loginInfos));

            if (addNewLoginInfo)
            {
                await commonDataRepository.Insert(commonData);
            }
            else
            {
                await commonDataRepository.Update(commonData);
            }

            // Reloads the application's cached login info so that it reflects what was just
            // stored.
            await ApplicationUtils.LoadLoginInfo();
        }

        public async Task SaveLoginInfo(CompanyConnectionInfo loginInfo)
        {
            var loginInfos = await GetLoginInfos();

            // Saving is an upsert keyed on Id: an entry with the same Id is passed with loginInfo
            // to ReflectionUtils.CopyPropertyValues instead of being added a second time.
            var existingLoginInfo = loginInfos.FirstOrDefault(p => p.Id == loginInfo.Id);
            if (existingLoginInfo != null)
            {
                ReflectionUtils.CopyPropertyValues(loginInfo, existingLoginInfo);
            }
            else
            {
                loginInfos.Add(loginInfo);
            }

            await SaveLoginInfos(loginInfos);
        }

        public async Task DelLoginInfo(string connectionId)
        {
            var loginInfos = await GetLoginInfos();
            var existingLoginInfo = loginInfos.FirstOrDefault(p => p.Id == connectionId);
            if (existingLoginInfo != null)
            {
                // RemoveAll drops every entry with that Id; the list is saved even when no entry
                // matched, which just rewrites it unchanged.
                loginInfos.RemoveAll(p => p.Id == connectionId);
            }

            await SaveLoginInfos(loginInfos);
        }

        public async Task CheckLicense()
        {
            // Same precondition as Login, but it throws a plain Exception here, and
            // CheckLicenseAndAutoExit catches it.
            if (ApplicationController.DbConnectionInfo == null || string.IsNullOrEmpty(ApplicationController.DbConnectionInfo.Server))
            {
                throw new Exception("Hesap Bilgileri Hatalı");
            }

            ApplicationController.DbConnectionInfo.HardwareId = MobileUtils.GetHardwareId();

            var dataToSend = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo, ApplicationController.CurrentUser, PName = MobileUtils.PackageName, ApplicationController.MobileVersion, NotificToken = ApplicationController.NotificationToken });

            var proxy = new ServiceProxy();
            var response = await proxy.PostAsync(ApiRoot, "api/LisenceControl", dataToSend, useGenericAPI: false);

            // A failed response or empty content is ignored; logout fires only when the content
            // contains LicenseLogOutMarker and a LogOut callback has been registered.
            if (response.Success && !string.IsNullOrEmpty(response.Content) && response.Content.Contains(LicenseLogOutMarker) && MobileUtils.LogOut != null)
            {
                MobileUtils.LogOut.Invoke();
            }
        }

        /// <summary>
        /// async void, so Login's fire-and-forget call cannot await it or observe errors, and any
        /// exception from CheckLicense is only written to the debug output.
        /// </summary>
        public async void CheckLicenseAndAutoExit()
        {
            isCheckLicenseActive = true;
            try
            {
                await CheckLicense();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Lisans Kontrol Hatası" + ex.Message);
            }
            finally
            {
                // After the single check the thread running the continuation is blocked for 300000
                // ms, which is five minutes; nothing here loops, so no second check follows.
                System.Threading.Thread.Sleep(300000);
            }
        }
    }
}
