/*
 * The main screen of the HR employee app, built on the shared BaseMainActivity. The back button
 * must be pressed twice within 2.5 seconds to exit, and exiting clears the session data held in
 * ApplicationController before closing every activity in the task. On resume the header image
 * shows the current user's picture. Before the base controls are built, InitControls sends the
 * user to a request screen chosen by the intent action, or to the activity named in a pending
 * notification link.
 */
using Android.Content;

namespace SolmeVik.HREmployeeMobile
{
    using System;
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using Newtonsoft.Json;
    using SolmeVik.FENVOTRO.Application;
    using SolmeVik.FENVOTRO.Entity;
    using SolmeVik.FENVOTRO.Utils;
    using SolmeVik.Droid.UI;
    using SolmeVik.Droid.Core;
    using SolmeVik.Droid.Controls;

    [Activity(Name = "mn.solmevik.hrmobile.MainActivity",
          Label = "@string/app_name",
          Theme = "@style/AppTheme.NoActionBar",
          ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class MainActivity : BaseMainActivity
    {
        private long lastPress;
        /// <summary>
        /// Static, so a pending action outlives this activity instance and is still there when
        /// MainActivity is created again.
        /// </summary>
        private static string ActionName;

        public override void OnBackPressed()
        {
            // Current time in milliseconds, used only for the difference with lastPress.
            long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            // lastPress starts at 0, so the first press always shows the toast. A second press
            // 1000 ms later exits. A second press 3000 ms later shows the toast again and restarts
            // the window.
            if (now - this.lastPress > 2500)
            {
                Toast.MakeText(this, "Буцах товчлуурыг дахин дарж гарна уу", ToastLength.Short).Show();
                this.lastPress = now;
            }
            else
            {
                base.OnBackPressed();
                // Clearing the static session fields means nothing from this user stays in
                // ApplicationController after exit.
                ApplicationController.CurrentUser = null;
                ApplicationController.Menus = null;
                ApplicationController.Permissions = null;
                ApplicationController.CodeEditConfig = null;
                // FinishAffinity closes this activity and every activity below it in the task, not
                // just this screen.
                this.FinishAffinity();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (imgLogo != null)
            {
                if (ApplicationController.CurrentUser.Picture != null)
                {
                    // The stored picture is a Base64 string that is decoded to a bitmap here.
                    imgLogo.SetImageBitmap(ResourcesUtils.Base64ToBitmap(ApplicationController.CurrentUser.Picture));
                }
                else
                {
                    imgLogo.SetImageResource(Resource.Drawable.ic_avatar);
                }
            }
        }

        public override void InitControls()
        {
            // Only a non-empty action overwrites the stored one, so an intent without an action
            // leaves a pending action in place.
            if(!string.IsNullOrEmpty(Intent.Action)) {
                ActionName = Intent.Action;
            }

            if (!string.IsNullOrEmpty(ActionName) || !string.IsNullOrEmpty(SplashActivity.NotificationLinkSource))
            {
                if (!string.IsNullOrEmpty(ActionName))
                {
                    // With no logged-in user, the app returns to the splash screen. ActionName is
                    // not cleared here, so a later InitControls can still act on it.
                    if (ApplicationController.CurrentUser == null)
                    {
                        var splashIntent = new Intent(this, typeof(SplashActivity));
                        Finish();
                        StartActivity(splashIntent);
                    }
                    else if (ActionName == "EmployeeLeave")
                    {
                        var intent = new Intent(this, typeof(HREmployeeMobile.Activities.LeaveLineActivity));
                        // Extras are sent as JSON strings, so the value is the text "true", not a
                        // boolean extra.
                        intent.PutExtra("isNewLeave", JsonConvert.SerializeObject(true));
                        intent.PutExtra("isEditable", JsonConvert.SerializeObject(true));
                        // Cleared before launching, so the action runs only once. An action that
                        // matches none of these branches stays stored and opens nothing.
                        ActionName = string.Empty;
                        StartActivity(intent);
                    }
                    else if(ActionName == "EmployeeVacation") {
                        Intent intent = new Intent(this, typeof(HREmployeeMobile.Activities.VacationLineActivity));
                        intent.PutExtra("isEditable", JsonConvert.SerializeObject(true));
                        ActionName = string.Empty;
                        StartActivity(intent);
                    }
                    else if (ActionName == "EmployeeOtherLeave")
                    {
                        var intent = new Intent(this, typeof(HREmployeeMobile.Activities.OtherLeaveLineActivity));
                        intent.PutExtra("isNewLeave", JsonConvert.SerializeObject(true));
                        intent.PutExtra("isEditable", JsonConvert.SerializeObject(true));
                        ActionName = string.Empty;
                        StartActivity(intent);
                    }
                    else if(ActionName == "EmployeeOtherRequest") {
                        var intent = new Intent(this, typeof(HREmployeeMobile.Activities.OtherRequestLineActivity));
                        intent.PutExtra("isNewRequest", JsonConvert.SerializeObject(true));
                        intent.PutExtra("isEditable", JsonConvert.SerializeObject(true));
                        ActionName = string.Empty;
                        StartActivity(intent);
                    }
                    else if (ActionName == "FoodOrder")
                    {
                        var intent = new Intent(this, typeof(HREmployeeMobile.Activities.FoodOrderActivity));
                        ActionName = string.Empty;
                        StartActivity(intent);
                    }
                }
                else
                {
                    // The link holds ";"-separated parts, and only the first two are passed to
                    // ReflectionUtils.GetType. It is cleared first, so the link is used once.
                    string[] linkParams = SplashActivity.NotificationLinkSource.Split(';');
                    SplashActivity.NotificationLinkSource = string.Empty;

                    var type = ReflectionUtils.GetType(linkParams[0], linkParams[1]);
                    StartActivity(new Intent(this, type));
                }
            }
            // Runs after routing in every case, including after Finish in the splash branch.
            base.InitControls();
        }

        public override void ShowUserProfile()
        {
            try
            {
                 // Opened with no extras. Any exception is passed to UserInterfaceUtils.ShowError
                 // with a title string instead of crashing the activity.
                 ActivityUtils.StartActivity<Activities.EmployeeProfileActivity>(this, null);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
