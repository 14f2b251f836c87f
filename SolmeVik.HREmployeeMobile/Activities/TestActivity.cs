/*
 * Diagnostic screen that reads the current Wi-Fi connection from WifiManager when a button is
 * pressed and writes its BSSID and network id into three text views.
 */
using System;
using System.Net.Sockets;

using Android.Net.Wifi;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.App;

using SolmeVik.Droid.UI;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Миний тест", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TestActivity : BaseAppCompatActivity
    {
        public TestActivity()
        {
            LayoutName = "ui_test";
        }

        SmartButton btnGet;
        SmartTextView txtWifiId, txtWifiMac, txtConvertedId;

        public override void InitControls()
        {
            base.InitControls();
            txtWifiId = FindViewById<SmartTextView>("txtWifiId");
            txtWifiMac = FindViewById<SmartTextView>("txtWifiMac");
            txtConvertedId = FindViewById<SmartTextView>("txtConvertedId");
            btnGet = FindViewById<SmartButton>("btnGet");

            btnGet.Click += BtnGet_Click;
        }

        private void BtnGet_Click(object sender, EventArgs e)
        {
            // ConnectionInfo is read again on each press, so the values reflect the network
            // connected at that moment.
            WifiManager wifiManager = (WifiManager)GetSystemService(Context.WifiService);
            var wifiInfo = wifiManager.ConnectionInfo;
            // The BSSID goes to txtWifiId, and the NetworkId number is written to both other
            // views.
            txtWifiId.Text = wifiInfo.BSSID;
            txtWifiMac.Text = wifiInfo.NetworkId.ToString();
            txtConvertedId.Text = wifiInfo.NetworkId.ToString();
        }
    }
}
