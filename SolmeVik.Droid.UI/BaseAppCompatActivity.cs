/*
 * Base activity that the other screens build on, with a fixed startup sequence and overridable
 * hooks. The constructor installs the shared static services if they are not set yet. OnCreate
 * inflates the layout named by LayoutName and records the app version. It then calls
 * OnLoadActivity, which turns on the up button, then calls InitPermissions and then InitControls.
 * OnResume checks that the application config is loaded. If it is missing or has no product name,
 * the activity warns the user, relaunches the splash activity on a cleared task and finishes
 * itself.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Core.Services;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.Droid.UI
{
    public class BaseAppCompatActivity : AppCompatActivity
	{       
        private bool _ActionInProgress;
        protected bool ActionInProgress
        {
            get { return _ActionInProgress; }
            set { _ActionInProgress = value; }
        }
        /// <summary>
        /// HasPermission searches this list. While it is null, every permission check returns
        /// false.
        /// </summary>
        protected List<MenuPermission> permissions;
        public BaseAppCompatActivity()
            : base()
        {
            // Each service is assigned only when it is null, so the first activity constructed
            // installs the shared instances and later activities reuse them.
            if (MobileUtils.ImeiService == null)
            {
                MobileUtils.ImeiService = new ImeiService();
            }
            if (MobileUtils.MobileService == null)
            {
                MobileUtils.MobileService = new MobileService();
            }
            if (ServiceProxy.CheckInternet == null)
            {
                ServiceProxy.CheckInternet = new CheckInternet();
            }
        }
        /// <summary>
        /// OnResume reads this full type name so that splash activities skip the session check.
        /// </summary>
        protected string ActivityName
        {
            get
            {
                return this.GetType().FullName;
            }
        }
        /// <summary>
        /// OnCreate resolves this as a layout resource name. When it is null or empty, no content
        /// view is set, but OnLoadActivity still runs.
        /// </summary>
        protected virtual string LayoutName
        {
            get { return _LayoutName; }
            set { _LayoutName = value; }
        }
        private string _ActivityId;
        public string ActivityId
        {
            get { return _ActivityId; }
            set { _ActivityId = value; }
        }
        private string _LayoutName;
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            bool gotoMenu = false;
            try
            {
                // Any failure to resolve or inflate the menu resource is swallowed. InitToolBar
                // still runs and the method returns true, so the menu is shown, possibly empty.
                this.MenuInflater.Inflate(ResourcesUtils.GetIdentifier(this, "ui_menu_infolist", "layout"), menu);

            }
            catch
            {

            }
            InitToolBar(menu);
            gotoMenu = true;
            return gotoMenu;
        }

        protected virtual void InitToolBar(IMenu menu)
        {

        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // Skips loading entirely if the activity was already destroyed during
                // base.OnCreate.
                if (!this.IsDestroyed)
                {
                    if (!string.IsNullOrEmpty(LayoutName))
                    {

                        try
                        {
                            // A failed lookup or inflate falls into the empty catch. That skips
                            // both SetContentView and the version recording, but OnLoadActivity
                            // below still runs.
                            int iLayout = ResourcesUtils.GetIdentifier(this, LayoutName, "layout");
                            this.SetContentView(iLayout);
                            // Appending "" turns a null VersionName into an empty string.
                            ApplicationController.AppVersion = this.ApplicationContext.PackageManager.GetPackageInfo(this.ApplicationContext.PackageName, 0).VersionName + "";
                        }
                        catch
                        {

                        }

                    }
                    this.OnLoadActivity();
                }
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// InitPermissions runs before InitControls, so control setup can already use
        /// HasPermission.
        /// </summary>
        protected virtual void OnLoadActivity()
        {

            if (this.SupportActionBar != null)
            {
                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            this.InitPermissions();

            this.InitControls();

        }
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar up/home button goes through BeforeActivityClose, which finishes the
            // activity by default. The base handler is still called either way.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.BeforeActivityClose();
            }
            return base.OnOptionsItemSelected(item);
        }
        protected virtual void BeforeActivityClose()
        {
            this.Finish();
        }

        protected override void OnResume()
        {
            string sNamespace;
            bool restartRequired;
            base.OnResume();
            // Any activity whose full type name contains "SplashActivity" is exempt, so the splash
            // screen itself never triggers a restart.
            if (ActivityName.Contains("SplashActivity"))
            {
                restartRequired = false;
            }
            else if (ApplicationController.CurrentApplicationConfig != null)
            {
                // A config that exists but has a null or empty ProductName also counts as a lost
                // session.
                restartRequired = string.IsNullOrEmpty(ApplicationController.CurrentApplicationConfig.ProductName);
            }
            else
            {
                restartRequired = true;
            }

            if (restartRequired)
            {
                // The splash namespace comes from local config, with this activity's own namespace
                // as the default. If the result is empty, no restart happens and the screen stays
                // open.
                sNamespace = ApplicationUtils.GetLocalConfig("SplashClassName", this.GetType().Namespace);
                if (!string.IsNullOrEmpty(sNamespace))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Холболт салсан байна. Дахин нэвтэрнэ үү!", "Анхааруулга");
                    // The splash activity type is resolved by name at runtime inside that
                    // namespace.
                    Type activityType = ReflectionUtils.GetType(sNamespace, "SplashActivity");
                    Intent myIntent = new Intent(this, activityType);
                    // ClearTop together with NewTask drops the existing back stack, and Finish
                    // closes this screen so the user cannot navigate back to it.
                    myIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    this.StartActivity(myIntent);
                    this.Finish();
                }
            }

        }

        protected override void OnStop()
        {

            base.OnStop();
        }
        protected override void OnDestroy()
        {
            try
            {
                base.OnDestroy();
            }
            catch
            {

            }
            finally
            {

                // Dispose runs in finally, so it happens even if base.OnDestroy throws.
                this.Dispose();
            }

        }
        public virtual bool HasPermission(string permission)
        {
            bool result = false;
            if (permissions != null)
            {
                // The match uses == on strings, so it is exact and case-sensitive: "Edit" does not
                // match "edit".
                result = permissions.Any(e => e.Permission == permission);
            }
            return result;
        }
        public T FindViewById<T>(string name) where T : View
        {
            // Looks a view up by its resource name instead of a compiled id.
            return ResourcesUtils.FindViewById<T>(this, name);
        }
        public virtual void InitControls()
        {

        }
        public virtual void InitPermissions() { }
        public virtual void CheckPermissions()
        {

        }
        public virtual bool ValidateControls()
        {
            return true;
        }
        protected virtual void StartActivityIntent(Type activityType)
        {
            // Starts the activity with a plain intent and no flags or extras. StartActivity<T>
            // routes through this method, so overriding it changes both entry points.
            Intent myIntent = new Intent(this, activityType);
            this.StartActivity(myIntent);
        }
        protected virtual void StartActivity<T>() where T : Android.App.Activity
        {
            StartActivityIntent(typeof(T));
        }
        protected virtual void LoadData()
        {

        }

        public virtual void ClearControls()
        {

        }
        protected virtual void FillControls()
        {

        }
    }
}
