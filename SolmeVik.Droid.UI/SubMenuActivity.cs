/*
 * Shows the children of the Menu passed in the intent under "SubMenu" and sets the screen title to
 * that menu's name. It keeps only child menus that carry a permission ending in "View", ordered by
 * ViewOrder. If the parent menu has a "ChildTile" permission, the children appear as tiles in a
 * SmartGridView through HomeMenuAdapter. Otherwise they appear as headerless grid rows with an
 * icon, a name and an arrow, and tapping a row starts the activity named in that menu's
 * LinkSource.
 */
using System.Linq;
using Android.App;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.SfDataGrid;
using Color = Android.Graphics.Color;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Дэлгэрэнгүй")]
    public class SubMenuActivity : BaseAppCompatActivity
    {
        private GridControl gridControl;
        private SmartGridView sgvHomeMenu;
        private LinearLayout llGrid;

        public SubMenuActivity()
        {
            LayoutName = "submenu_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            var menu = IntentExtension.GetObject<Menu>(Intent, "SubMenu");

            gridControl = ResourcesUtils.FindViewById<GridControl>(this, "gridControl");
            llGrid = ResourcesUtils.FindViewById<LinearLayout>(this, "llGrid");
            sgvHomeMenu = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvMenu");

            // Without a menu the views are still looked up, but no title, data or tap handlers are
            // set.
            if (menu == null)
                return;

            base.Title = menu.Name;

            // The join yields the same Menu instance once for each matching permission row, so
            // Distinct is needed to drop repeats before sorting.
            var menus = ApplicationController
                .Menus.Join(ApplicationController.Permissions, a => a.PkId, permission => permission.MenuPkId,
                    (a, permission) => new {Menu = a, Permission = permission})
                .Where(a => a.Permission.Permission.EndsWith("View")
                            && a.Menu.ParentPkId == menu.PkId)
                .Select(a => a.Menu)
                .Distinct()
                .OrderBy(a => a.ViewOrder)
                .ToList();

            // The layout choice comes from a permission on the parent menu itself, not on its
            // children.
            var hasChild =
                ApplicationController.Permissions.Any(x => x.Permission == "ChildTile" && x.MenuPkId == menu.PkId);

            if (hasChild)
            {
                gridControl.Visibility = Android.Views.ViewStates.Gone;
                llGrid.Visibility = Android.Views.ViewStates.Visible;

                HomeMenuAdapter homeMenuAdapter = new HomeMenuAdapter(this, menus, null);

                sgvHomeMenu.Adapter = homeMenuAdapter;
                homeMenuAdapter.NotifyDataSetChanged();

                sgvHomeMenu.ItemClick += (sender, e) =>
                {
                    try
                    {
                        // e.Position indexes the adapter's Datasource, which holds the filtered
                        // and ordered menus.
                        var selectedMenu = homeMenuAdapter.Datasource[e.Position];

                        ActivityUtils.ShowMenuActivity(this, selectedMenu);
                    }
                    catch (System.Exception e1)
                    {
                        UserInterfaceUtils.ShowError(this, e1, "Алдаа");
                    }
                };
            }
            else
            {
                gridControl.Visibility = Android.Views.ViewStates.Visible;
                llGrid.Visibility = Android.Views.ViewStates.Gone;

                // Zero header height hides the column titles, so the grid reads as a plain list.
                gridControl.HeaderRowHeight = 0;

                // The image columns have fixed widths of 62 and 48, and the Star-sized name column
                // takes the remaining width.
                GridUtils.AddColumn(gridControl, "MenuImage", "Зураг",
                    true, ColumnSizer.None, GridFieldType.Image, 62, "");

                GridUtils.AddColumn(gridControl, "Name", "Нэр", true,
                    ColumnSizer.Star, GridFieldType.Text, 0, "");

                GridUtils.AddColumn(gridControl, "RightImage", "Зураг",
                    true, ColumnSizer.None, GridFieldType.Image, 48, "");
                var rightColor = Color.ParseColor("#009de0");
                // One arrow bitmap is built once and shared by every row.
                var rightImage = ControlUtils.ConvertToBitmap(this, "ic_right", 48, 48, rightColor);

                // The bitmaps are written onto the Menu objects themselves, which are the same
                // instances held in ApplicationController.Menus.
                menus.ForEach(a =>
                {
                    a.MenuImage = ControlUtils.ConvertToBitmap(this, a.ImageSource, 60, 60, rightColor);
                    a.RightImage = rightImage;
                });

                gridControl.GridStyle = new HorizantalDataGridStyle();

                gridControl.ItemsSource = menus;

                gridControl.GridTapped += (s, e) =>
                {
                    try
                    {
                        var selected = gridControl.SelectedItem as Menu;

                        // LinkSource must hold at least two ';'-separated parts, passed to
                        // ReflectionUtils.GetType. A shorter value, or no selected row, throws and
                        // is shown as an error dialog.
                        var parts = selected.LinkSource.Split(';');
                        var type = ReflectionUtils.GetType(parts[0], parts[1]);
                        ActivityUtils.StartActivity(type, this, null);
                    }
                    catch (System.Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };
            }
        }
    }
}
