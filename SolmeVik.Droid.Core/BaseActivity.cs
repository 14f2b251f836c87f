using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Android.Content.PM;
using SolmeVik.Droid.Core.Services;

namespace SolmeVik.Droid.Core
{
    /// <summary>
    /// Base activity that picks its layout from its class name and runs permission, control and
    /// fill setup during OnCreate.
    /// </summary>
    public class BaseActivity : Activity
    {
        #region Fields

        protected bool ActionInProgress { get; set; }
        protected List<MenuPermission> permissions;

        #endregion

        #region Constructor

        public BaseActivity() : base()
        {
            
            // For example, a class named LoginActivity loads the layout "loginactivity", which
            // must exist in the resources.
            LayoutName = GetType().Name.ToLower();

            // The IMEI service is shared statically, so only the first activity constructed
            // creates it.
            if (MobileUtils.ImeiService == null)
                MobileUtils.ImeiService = new ImeiService();

            // Application.Context is used because the activity has no context of its own yet
            // inside the constructor.
            MobileUtils.PackageName = Application.Context.PackageName;
        }

        #endregion
 
        #region Properties

        protected string LayoutName { get; set; }

        /// <summary>
        /// Gets the activity's full type name.
        /// </summary>
        protected string ActivityName
        {
            get
            {
                if (GetType() != null)
                    return GetType().FullName;

                return null;
            }
        }

        public string ActivityId { get; set; }

        #endregion


        #region Lifetime methods
        /// <summary>
        /// Called when the activity is first created.
        /// </summary>
        /// <param name="bundle">Bundle.</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A missing layout resolves to id 0, and SetContentView then fails.
            SetContentView(ResourcesUtils.GetIdentifier(this, LayoutName, "layout"));

            OnLoadActivity();
        }

        /// <summary>
        /// Executed by Activity's OnCreate function. Do not override the OnCreate method of the Activity. 
        /// Instead, theni, you only need to override the methods supplied and leave "lifecycle" stuff up 
        /// to the SDK.
        /// </summary>
        protected virtual void OnLoadActivity()
        {
            // Permissions are set up first so InitControls and FillControls can already query
            // HasPermission.
            InitPermissions();
            InitControls();
            FillControls();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public virtual bool HasPermission(string permission)
        {
            // A permission list that was never loaded grants nothing.
            if (permissions == null)
                return false;

            // Permission names must match exactly, including case.
            return permissions.Any(e => e.Permission == permission);
        }

        public virtual void InitPermissions() { }

        #endregion

        /// <summary>
        /// Starts the new activity.
        /// </summary>
        /// <param name="activityType">Type.</param>
        protected virtual void StartActivityIntent(Type activityType)
        {
            var intent = new Intent(this, activityType);
            StartActivity(intent);
        }

        /// <summary>
        /// Starts the new activity.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        protected virtual void StartActivity<T>() where T : Activity
        {
            StartActivityIntent(typeof(T));
        }

        #region Interface methods

        public virtual void InitControls() { }

        /// <summary>
        /// Clears Android UI controls.
        /// </summary>
        protected virtual void ClearControls() { }

        /// <summary>
        /// Populates Android UI controls.
        /// </summary>
        protected virtual void FillControls() { }

        #endregion
    }
}
