/*
 * Reports whether the device currently has a network connection, for the shared ICheckInternet
 * contract. On API level 23 and above it reads the capabilities of the active network and counts a
 * cellular, Wi-Fi or Ethernet transport as connected. On older levels it uses the connected flag
 * of the active network info instead.
 */
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.Droid.Core.Services
{
    public class CheckInternet : ICheckInternet
    {
        public bool IsConnected()
        {
            bool result = false;

            var connectivityManager = (Android.Net.ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
            // ConnectivityManager.ActiveNetwork first exists at API level 23, so older devices can
            // only use the ActiveNetworkInfo path.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
            {
                var capabilities = connectivityManager?.GetNetworkCapabilities(connectivityManager?.ActiveNetwork);
                // Null capabilities, such as when no network is active, leave the result false.
                if (capabilities != null)
                {
                    if (capabilities.HasTransport(Android.Net.TransportType.Cellular))
                    {
                        result = true;
                    }
                    else if (capabilities.HasTransport(Android.Net.TransportType.Wifi))
                    {
                        result = true;
                    }
                    else
                    {
                        // Any other transport type reports false here.
                        result = capabilities.HasTransport(Android.Net.TransportType.Ethernet);
                    }
                }
            }
            else
            {
                var activeNetwork = connectivityManager.ActiveNetworkInfo;
                if (activeNetwork != null)
                {

                    result = activeNetwork.IsConnected;
                }
            }
            return result;
        }
    }
}
