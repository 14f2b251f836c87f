/*
 * Shows a grid of tiles for the child menus of the menu whose Id equals ActivityId, keeping only
 * children that have a permission ending in "ViewTile". Each constructor sets the layout name and
 * calls InitControls, which finds the grid and swipe-refresh views, wires their handlers and loads
 * the data. A pull-to-refresh reloads the same list, and tapping a tile opens either a sub-menu
 * screen or the menu's own activity. Errors during setup, loading or a tile click are passed to
 * ShowError instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;

using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;

using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.Droid.UI
{
    public class HomeMenuViewFragment : BaseLayout
    {
        #region Constructors
        public HomeMenuViewFragment(Context context) : base(context)
        {
            LayoutName = "ui_homemenu_fragment";
            InitControls();
        }

        public HomeMenuViewFragment(Context context, string activityId) : base(context, activityId)
        {
            // ActivityId must be set before InitControls runs, because LoadData finds the parent
            // menu by it.
            ActivityId = activityId;
            LayoutName = "ui_homemenu_fragment";
            InitControls();
        }
        #endregion

        #region Methods
        public override void InitControls()
        {
            try
            {
                // This call runs before the lookups below, which read View.
                base.InitControls();

                mGgvMenu = ResourcesUtils.FindViewById<SmartGridView>(View, "sgvMenu");
                mGgvMenu.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(sGgvMenu_ItemClick);

                mRfrRefresh = ResourcesUtils.FindViewById<SwipeRefreshLayout>(View, "swipeRefreshLayout");
                mRfrRefresh.Refresh += new EventHandler(sDfrRefresh_Refresh);

                LoadData();
            }
            catch (Exception exe)
            {
                UserInterfaceUtils.ShowError(ActivityContext, exe, "Алдаа");
            }
        }

        protected override void LoadData()
        {
            List<SolmeVik.FENVOTRO.Entity.Menu> vObjMenu = null;
            try
            {
                // If no menu matches, vObjMenu stays null and the adapter is left as it was, so a
                // refresh keeps the old tiles.
                Menu vInfMenu = ApplicationController.Menus.FirstOrDefault(a => a.Id == ActivityId);

                // The join yields one row per menu and permission pair, so a child with two
                // ViewTile permissions appears twice. Distinct then collapses it to one, and
                // OrderBy sorts the tiles by ViewOrder.
                if (vInfMenu != null)
                {
                    //Үндсэн хуудас дээр цэс хэрэглэгчдэд харагдана
                    vObjMenu = ApplicationController.Menus.Join(
                        ApplicationController.Permissions,
                        a => a.PkId,
                        permission => permission.MenuPkId,
                        (a, permission) => new { menu = a, permission }).Where(
                        a => a.permission.Permission.EndsWith("ViewTile") &&
                        a.menu.ParentPkId == vInfMenu.PkId).Select(
                        a => a.menu).Distinct().OrderBy(
                        a => a.ViewOrder).ToList();

                    // This is a hook for subclasses and is called with the final sorted list
                    // before it is bound.
                    SetMenuCount(vObjMenu);
                }

                if (vObjMenu != null)
                {
                    // Each load builds a new adapter, so the grid and mObjAdapter always point at
                    // the latest list.
                    mObjAdapter = new HomeMenuAdapter(this.ActivityContext, vObjMenu, null);
                    mGgvMenu.Adapter = mObjAdapter;
                    mObjAdapter.NotifyDataSetChanged();
                }
            }
            catch (Exception exe)
            {
                UserInterfaceUtils.ShowError(ActivityContext, exe, "Алдаа");
            }
        }

        /// <summary>
        /// Menu дотор мэдээлэл харгдах оронг тохируулна
        /// </summary>
        protected virtual void SetMenuCount(List<Menu> menus)
        {

        }
        #endregion

        #region Event Methods
        void sGgvMenu_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // e.Position indexes the same sorted list the adapter was built from.
                Menu vMenu = mObjAdapter.Datasource[e.Position];

                // The comparison is exact and case-sensitive, so any other value opens the menu's
                // own activity.
                if (vMenu.MenuType == "SubMenu")
                {
                    ActivityUtils.StartActivity<SubMenuActivity>(ActivityContext, new Dictionary<string, object> { { "SubMenu", vMenu } });
                }
                else
                {
                    ActivityUtils.ShowMenuActivity(ActivityContext, vMenu);
                }
            }
            catch (Exception exe)
            {
                UserInterfaceUtils.ShowError(ActivityContext, exe, "Алдаа");
            }
        }

        private void sDfrRefresh_Refresh(object sender, EventArgs e)
        {
            LoadData();

            // LoadData catches its own errors, so the spinner is still cleared when loading fails.
            mRfrRefresh.Refreshing = false;
        }
        #endregion

        #region UI Components
        SmartGridView mGgvMenu;
        HomeMenuAdapter mObjAdapter;
        SwipeRefreshLayout mRfrRefresh;
        #endregion
    }
}
