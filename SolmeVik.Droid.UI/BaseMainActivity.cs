using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using Fragment = Android.Support.V4.App.Fragment;
using Menu = SolmeVik.FENVOTRO.Entity.Menu;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// Үндсэн цонх: навигацийн цэс, сонгосон цэсний агуулга
    /// </summary>
    public class BaseMainActivity : BaseAppCompatActivity
    {
        #region Controls

        protected View toolbar;
        protected ImageView imgLogo;
        protected TextView txtUserName;
        protected ListView lvMenu;
        protected FrameLayout flContent;

        #endregion

        protected List<Menu> NavigationMenus = new List<Menu>();

        /// <summary>
        /// Set by RequestLogOut before a main window exists. InitControls reads it once and clears
        /// it.
        /// </summary>
        private static bool logOutRequested;

        /// <summary>
        /// Гарах хүсэлт үндсэн цонх нээгдэхээс өмнө ирвэл (лицензийн шалгалт) үндсэн цонх нээгдмэгц гарна
        /// </summary>
        internal static void RequestLogOut()
        {
            logOutRequested = true;
        }

        public BaseMainActivity()
        {
            LayoutName = "ui_main";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                // These assignments make this instance the global target, so the newest main
                // window replaces any earlier one. LogOut is routed through RunOnUiThread because
                // callers may be on a background thread.
                ActivityUtils.MainActivity = this;
                ActivityUtils.ShowFragment = ShowFragment;
                MobileUtils.LogOut = () => RunOnUiThread(LogOut);

                toolbar = this.FindViewById<View>("toolbar");
                imgLogo = this.FindViewById<ImageView>("imgLogo");
                txtUserName = this.FindViewById<TextView>("txtUserName");
                lvMenu = this.FindViewById<ListView>("lvMenu");
                flContent = this.FindViewById<FrameLayout>("flContent");

                imgLogo.SetImageResource(ResourcesUtils.GetAppLogoIdentifier(this));
                imgLogo.Click += (sender, e) => ShowUserProfile();
                txtUserName.Text = ApplicationController.CurrentUser.Name;

                //Навигацид харагдах эрхтэй дээд түвшний цэс
                NavigationMenus = ApplicationController.Menus
                    .Where(a => a.ParentPkId == null && a.ShowInNavbar == "Y" && ApplicationController.Permissions.Any(p => p.MenuPkId == a.PkId))
                    .OrderBy(a => a.ViewOrder)
                    .ToList();

                // The adapter rows are built from NavigationMenus in the same order, so e.Position
                // indexes NavigationMenus directly. Rebuilding one without the other breaks that
                // mapping.
                lvMenu.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, NavigationMenus.Select(a => a.Name).ToList());
                lvMenu.ItemClick += (sender, e) => ShowMenuActivity(NavigationMenus[e.Position]);

                // On start, the first menu that can be embedded is opened. If no menu can be
                // embedded, the content area stays empty.
                Menu first = NavigationMenus.FirstOrDefault(a => GetFrameType(a) != null);
                if (first != null)
                    ShowFrameMenu(first, GetFrameType(first));

                //Үндсэн цонх нээгдэхээс өмнө ирсэн гарах хүсэлт
                if (logOutRequested)
                {
                    // The flag is cleared before LogOut so that a later main window does not log
                    // out again.
                    logOutRequested = false;
                    LogOut();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void InitToolBar(IMenu menu)
        {
            // These item ids must match the checks in OnOptionsItemSelected.
            menu.Add(0, 1001, 0, "Хэрэглэгчийн мэдээлэл");
            menu.Add(0, 1002, 0, "Гарах");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == 1001)
                ShowUserProfile();
            else if (item.ItemId == 1002)
                LogOut();

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Цэс нээх: Fragment, BaseLayout бол цонхон дотор, SubMenu бол дэд цэс, бусад нь тусдаа цонхоор
        /// </summary>
        protected virtual void ShowMenuActivity(Menu menu)
        {
            try
            {
                Type type = GetFrameType(menu);
                if (type != null)
                    ShowFrameMenu(menu, type);
                else if (menu.MenuType == "SubMenu")
                    ActivityUtils.StartActivity<SubMenuActivity>(this, new Dictionary<string, object> { { "SubMenu", menu } });
                else
                    ActivityUtils.ShowMenuActivity(this, menu);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Хэрэглэгчийн мэдээлэл: override нь өөрөө нээгээд base-ээ дуудвал дахин нээгдэхгүй (SingleTop)
        /// </summary>
        public virtual void ShowUserProfile()
        {
            StartActivity(new Intent(this, typeof(UserProfileActivity)).AddFlags(ActivityFlags.SingleTop));
        }

        /// <summary>
        /// Системээс гарч нэвтрэх цонхыг нээнэ
        /// </summary>
        public virtual void LogOut()
        {
            // Session state is cleared here, but ApplicationController.Types is not, so the Login
            // type lookup below still works.
            ApplicationUtils.SaveLocalConfig("IsLoggedOut", "Y");
            ApplicationController.CurrentUser = null;
            ApplicationController.Menus = null;
            ApplicationController.Permissions = null;

            Intent intent = new Intent(this, ApplicationController.Types["Login"]);
            // ClearTop with NewTask, followed by Finish, keeps Back from returning to this window
            // after logout.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            StartActivity(intent);
            Finish();
        }

        private void ShowFragment(string menuId)
        {
            // Menus is null after LogOut, hence the null-conditional. An unknown id or a menu that
            // cannot be embedded is silently ignored.
            Menu menu = ApplicationController.Menus?.FirstOrDefault(a => a.Id == menuId);
            Type type = menu == null ? null : GetFrameType(menu);
            if (type != null)
                RunOnUiThread(() => ShowFrameMenu(menu, type));
        }

        private Type GetFrameType(Menu menu)
        {
            // Only a LinkSource containing ';' can resolve to an embeddable type. A SubMenu is
            // never embedded.
            if (menu.MenuType == "SubMenu" || string.IsNullOrEmpty(menu.LinkSource) || !menu.LinkSource.Contains(";"))
                return null;

            Type type = ApplicationUtils.GetMenuType(menu.LinkSource);
            // Only Fragment or BaseLayout subclasses are embedded. Any other type makes
            // ShowMenuActivity open a separate window.
            return type != null && (typeof(Fragment).IsAssignableFrom(type) || typeof(BaseLayout).IsAssignableFrom(type)) ? type : null;
        }

        private void ShowFrameMenu(Menu menu, Type type)
        {
            // Every existing fragment is removed in the same transaction that adds the new one, so
            // only one menu content is shown at a time.
            var transaction = SupportFragmentManager.BeginTransaction();
            foreach (Fragment fragment in SupportFragmentManager.Fragments)
                transaction.Remove(fragment);

            // BaseLayout content is a plain view rather than a fragment, so it has to be removed
            // from the frame directly.
            flContent.RemoveAllViews();
            // A BaseLayout with a (Context, string) constructor receives the menu Id. Otherwise it
            // must have a (Context) constructor, or CreateInstance throws.
            if (typeof(BaseLayout).IsAssignableFrom(type))
                flContent.AddView((View)(type.GetConstructor(new[] { typeof(Context), typeof(string) }) != null ? Activator.CreateInstance(type, this, menu.Id) : Activator.CreateInstance(type, this)));
            else
                transaction.Add(flContent.Id, (Fragment)Activator.CreateInstance(type));

            transaction.Commit();
            Title = menu.Name;
        }
    }
}
