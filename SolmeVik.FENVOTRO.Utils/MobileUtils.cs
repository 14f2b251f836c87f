/*
 * Static holder for platform services and settings. Its getters pass through to whichever
 * ImeiService is assigned and return a fixed fallback while none is set, so services must be
 * assigned before the calls return device data.
 */
namespace SolmeVik.FENVOTRO.Utils
{
    public class MobileUtils
    {
        #region Properties

        public static bool IsDebugging { get; set; }

        public static IImeiService ImeiService { get; set; }

        public static IMobileService MobileService { get; set; }

        public static string PackageName { get; set; }

        public static System.Action LogOut { get; set; }

        #endregion

        public static string GetHardwareId()
        {
            // Returned unchanged when no ImeiService is assigned.
            string result = "unknown";
            if (ImeiService != null)
            {
                result = ImeiService.GetImei();
            }
            return result;
        }

        public static string GetPhoneNumber()
        {
            string result = "unknown";
            if (ImeiService != null)
            {
                result = ImeiService.GetPhoneNumber();
            }
            return result;
        }

        public static string GetOSName()
        {
            // Falls back to an empty string, not "unknown" as the other getters do.
            string result = string.Empty;
            if (ImeiService != null)
            {
                result = ImeiService.GetOSName();
            }
            return result;
        }

        public static void UpgradeApp()
        {
            // Without an assigned MobileService the call silently does nothing.
            if (MobileService != null)
            {
                MobileService.UpgradeApp();
            }
        }
    }
}
