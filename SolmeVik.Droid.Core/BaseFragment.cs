using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;
using Android.Views.InputMethods;

using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Entity;

namespace SolmeVik.Droid.Core
{
    /// <summary>
    /// Base for fragments: it inflates a layout by resource name and loads permissions before
    /// controls once the activity exists.
    /// </summary>
    public class BaseFragment : Fragment
    {
        #region Fields

        protected bool ActionInProgress { get; set; }
        protected List<MenuPermission> permissions;

        #endregion

        #region Constructor

        public BaseFragment() : base() { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the fragment's full type name.
        /// </summary>
        protected string ActivityName
        {
            // GetType() never returns null, so this always gives the runtime subclass's full name.
            get
            {
                string activityName = null;

                if (GetType() != null)
                    activityName = GetType().FullName;

                return activityName;
            }
        }

        protected string LayoutName { get; set; }

        public string ActivityId { get; set; }

        #endregion

        #region Lifetime methods

        /// <summary>
        /// Called when the fragment is first created.
        /// </summary>
        /// <param name="inflater">Inflater.</param>
        /// <param name="container">Container.</param>
        /// <param name="savedInstanceState">Saved instance state.</param>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = null;
         
            try
            {
                // A null or empty LayoutName, a failed lookup or a failed inflation all fall back
                // to the base view, because any exception is swallowed.
                if (!string.IsNullOrEmpty(LayoutName))
                {
                    int layoutId = ResourcesUtils.GetIdentifier(Context, LayoutName, "layout");
                    // With a null root, the layout's root element gets no parent layout params
                    // from the container.
                    var v = inflater.Inflate(layoutId, null);
                    view = v;
                    return view;
                }
            }
            catch { }

            view = base.OnCreateView(inflater, container, savedInstanceState);

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // This runs only after the host activity is created, so subclass hooks can use it.
            OnLoadActivity();
        }

        /// <summary>
        /// Executed by Fragment's OnActivityCreated function. Do not override the OnActivityCreated method 
        /// of the Fragment. Instead, theni, you only need to override the methods supplied and leave 
        /// "lifecycle" stuff up to the SDK.
        /// </summary>
        protected virtual void OnLoadActivity()
        {
            // Permissions are loaded before controls so InitControls can call HasPermission.
            InitPermissions();
            InitControls();
        }

        public virtual bool HasPermission(string permission)
        {
            // If no list is loaded, every permission is denied; names are matched by exact,
            // case-sensitive equality.
            if (permissions == null)
                return false;

            return permissions.Any(e => e.Permission == permission);
        }

        public virtual void InitControls() { }

        public virtual void InitPermissions() { }

        public virtual void CheckPermissions() { }

        #endregion

        /// <summary>
        /// Accepts by default; subclasses add their own checks.
        /// </summary>
        public virtual bool ValidateControls() { return true; }

        /// <summary>
        /// Starts the new activity.
        /// </summary>
        /// <param name="activityType">Type.</param>
        protected virtual void StartActivityIntent(Type activityType)
        {
            // The fragment must be attached, or Context is null.
            var intent = new Intent(Context, activityType);
            StartActivity(intent);
        }

        /// <summary>
        /// Starts the new activity.
        /// </summary>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        protected virtual void StartActivity<T>() where T : Android.App.Activity
        {
            StartActivityIntent(typeof(T));
        }

        #region Interface methods

        /// <summary>
        /// Load data.
        /// </summary>
        protected virtual void LoadData() { }

        /// <summary>
        /// Clears Android UI controls.
        /// </summary>
        public virtual void ClearControls() { }

        /// <summary>
        /// Populates Android UI controls.
        /// </summary>
        protected virtual void FillControls() { }

        #endregion
    }
}
