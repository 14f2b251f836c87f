using SolmeVik.FENVOTRO.Utils;
using System;
using System.Text;

namespace SolmeVik.Droid.Core.Services
{
    public class ImeiService : IImeiService
    {
        [Obsolete]
        public string GetImei()
        {
            string deviceId = string.Empty;
            bool isEmpty = false;
            try
            {
                // The inner try lets a telephony failure, such as a denied permission, fall
                // through to the Android ID fallback rather than to the "unknown" result.
                try
                {
                    Android.Telephony.TelephonyManager telephonyManager = (Android.Telephony.TelephonyManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.TelephonyService);
                    deviceId = telephonyManager.Imei;

                    isEmpty = String.IsNullOrEmpty(deviceId);
                    if (isEmpty)
                    {
                        deviceId = telephonyManager.DeviceId;
                    }
                }
                catch (Exception)
                {
                }

                // Checked again here because the inner catch may have left deviceId empty, or both
                // telephony values were empty.
                isEmpty = String.IsNullOrEmpty(deviceId);
                if (isEmpty)
                {
                    deviceId = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                }
            }
            catch (Exception ex)
            {
                deviceId = "unknown";
            }
            return deviceId;
        }
        public string GetOSName()
        {
            string os = string.Empty;
            try
            {
                os = string.Format("{0},Version {1},Release {2}", Android.OS.Build.Model, Android.OS.Build.VERSION.SdkInt, Android.OS.Build.VERSION.Release);
            }
            catch (Exception ex)
            {
            }
            return os;
        }
        public string GetPhoneNumber()
        {
            bool isEmpty = false;
            string phoneNumber = null;
            try
            {
                var telephonyManager = (Android.Telephony.TelephonyManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.TelephonyService);
                if (telephonyManager != null)
                {
                    phoneNumber = telephonyManager.Line1Number;
                }

                if (phoneNumber != null)
                {
                    isEmpty = phoneNumber.Length == 0;
                }
                else
                {
                    isEmpty = true;
                }

                if (isEmpty)
                {
                    // The fallback is the Android ID rather than a phone number, so callers cannot
                    // assume the result is a dialable number.
                    phoneNumber = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                }
            }
            catch (Exception ex)
            {
                // A failure here yields empty text, unlike GetImei, which yields "unknown".
                phoneNumber = string.Empty;
            }
            return phoneNumber;
        }
    }
}
