/*
 * Holds two process-wide settings as static properties shared by every caller.
 */
namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public class CustomUtils
    {
        public static bool HideRegistry { get; set; }
        public static string NotificationLinkSource { get; set; }
    }
}
