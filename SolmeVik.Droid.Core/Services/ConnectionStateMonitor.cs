/*
 * Relays Android network availability callbacks to .NET events. The constructor builds a request
 * for cellular or Wi-Fi networks. Enable registers this instance with the system
 * ConnectivityManager under that request, and the system then calls OnAvailable, OnLost and
 * OnUnavailable, each of which raises its matching event. Disable unregisters the same instance. A
 * callback that arrives before any handler is attached is dropped, so handlers are attached before
 * Enable.
 */
using System;
using Android.Net;

namespace SolmeVik.Droid.Core.Services
{
    public class ConnectionStateMonitor : ConnectivityManager.NetworkCallback
    {
        /// <summary>
        /// Built once in the constructor and reused by every Enable call.
        /// </summary>
        NetworkRequest networkRequest;
        public ConnectionStateMonitor()
        {
            networkRequest = new NetworkRequest.Builder()
            .AddTransportType(Android.Net.TransportType.Cellular)
            .AddTransportType(Android.Net.TransportType.Wifi)
            .Build()
        ;
        }
        public void Enable()
        {
            var manager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
            manager.RegisterNetworkCallback(networkRequest, this);
        }
        public void Disable()
        {
            var manager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
            // Unregistering needs this same instance that Enable registered.
            manager.UnregisterNetworkCallback(this);
        }

        public override void OnAvailable(Android.Net.Network network)
        {
            base.OnAvailable(network);
            // Raising an event with no subscribers would throw, so each callback checks for null
            // first and does nothing when no handler is attached.
            if (ConnectionStatusAvailable != null)
            {
                ConnectionStatusAvailable(this, EventArgs.Empty);
            }
        }
        public override void OnLost(Android.Net.Network network)
        {
            base.OnLost(network);
            if (ConnectionStatusOnLost != null)
            {
                ConnectionStatusOnLost(this, EventArgs.Empty);
            }
        }

        public override void OnUnavailable()
        {
            base.OnUnavailable();
            if (ConnectionStatusUnAvailable != null)
            {
                ConnectionStatusUnAvailable(this, EventArgs.Empty);
            }
        }

        public event EventHandler ConnectionStatusAvailable;
        public event EventHandler ConnectionStatusOnLost;
        public event EventHandler ConnectionStatusUnAvailable;
    }
}
