// A library of screens without an app of its own (SolmeVik.Droid.UI has no launcher): the host starts it as an app's
// splash screen would, under a product name whose menus the server keeps, with the library's login and main screens.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.StandIn;
using SolmeVik.FENVOTRO.Application;

namespace AndroidHost
{
    public sealed partial class Device
    {
        /// <summary>
        /// Starts the loaded assembly as the product's app, as a splash screen does (ApplicationController.StartApplicationAsync);
        /// its login and main screens are its activities named *LoginActivity and *MainActivity.
        /// </summary>
        public void StartProduct(string productName)
        {
            var activities = Types(App).Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            var types = new Dictionary<string, Type>();
            foreach (var role in new[] { "Login", "Main" })
            {
                var type = activities.FirstOrDefault(t => t.Name.EndsWith(role + "Activity"));
                if (type != null) types[role] = type;
            }
            var config = new ApplicationConfig { ApplicationName = productName, ProductName = productName };
            Exception error = null;
            MainThread.Post(async () =>
            {
                try { await ApplicationController.StartApplicationAsync(config, types); }
                catch (Exception e) { error = e; }
            });
            WaitIdle();
            if (error != null) throw new InvalidOperationException("product: " + error.Message, error);
            if (ActivityThread.LauncherType == null && types.TryGetValue("Login", out var login)) ActivityThread.LauncherType = login;
        }
    }
}
