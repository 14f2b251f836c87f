/*
 * Base splash screen that sets the brand colour, records its subclass's namespace, and can resume
 * a stored session instead of showing login. SkipLogin reads the cached user, menus, permissions,
 * configurations, constants and code-edit configs from LocalDB into ApplicationController's static
 * state, restores the service key, runs the post-login step and opens Main.
 */
namespace SolmeVik.Droid.UI
{
    using SolmeVik.Droid.Core;
    using SolmeVik.FENVOTRO.Application;
    using SolmeVik.FENVOTRO.Droid.Utils;
    using SolmeVik.FENVOTRO.Entity;
    using SolmeVik.FENVOTRO.Utils;

    public class BaseSplashActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Holds the concrete subclass's namespace, not a class name, set during InitControls.
        /// </summary>
        public static string SplashClassName = "";

        /// <summary>
        /// Subclasses override this to true to allow session resume; with false, SkipLogin returns
        /// false at once.
        /// </summary>
        protected virtual bool IsSkipLogin => false;

        public override void InitControls()
        {
            base.InitControls();
            ControlUtils.BrandColor = ResourcesUtils.GetColor(this, "brandColor");

            SplashClassName = this.GetType().Namespace;
        }

        public bool SkipLogin()
        {
            var result = false;

            try
            {
                var isLoggedOut = ApplicationUtils.GetLocalConfig("IsLoggedOut", string.Empty);
                // A stored "Y" means the user logged out explicitly, so resume is refused even
                // when enabled.
                if (!IsSkipLogin || isLoggedOut == "Y")
                {
                    return false;
                }

                var localdb = new LocalDB();
                var user = localdb.GetUser();
                var menus = localdb.GetMenus();
                var permissions = localdb.GetMenuPermissions();
                var configurations = localdb.GetConfigurations();
                var constants = localdb.GetConstants();
                var codeEditConfigs = localdb.GetCodeEditConfigs();

                // Only user, menus and permissions must be present and non-empty; the other three
                // loaded values may be null.
                if (user == null || menus == null || menus.Count < 1 || permissions == null || permissions.Count < 1)
                {
                    return false;
                }

                ApplicationController.CurrentUser = user;
                ApplicationController.Menus = menus;
                ApplicationController.Permissions = permissions;
                ApplicationController.Configurations = configurations;
                ApplicationController.Constants = constants;
                ApplicationController.CodeEditConfig = codeEditConfigs;
                ServiceProxy.UserInfoKey = ApplicationUtils.GetLocalConfig("UserInfoKey", string.Empty);

                var loginActivity = new BaseLoginActivity();
                loginActivity.OnAfterLogin(ApplicationController.AdditionalModel);

                ShowMainActivity();
                result = true;
            }
            catch
            {
                // Any exception resets the logout flag and opens Login. The earlier false returns
                // start no activity, so the caller must handle those.
                ApplicationUtils.SaveLocalConfig("IsLoggedOut", "N");

                ActivityUtils.StartActivity(ApplicationController.Types["Login"], this, null);
                result = false;
            }

            return result;
        }

        public void ShowMainActivity()
        {
            ActivityUtils.StartActivity(ApplicationController.Types["Main"], this, null);
        }
    }
}
