/*
 * Lets the user find a family name by typing, lists the matches from the business logic in a
 * single-column grid, and hands the chosen row back through the static ItemSelected callback
 * before closing. Each text change replaces the grid's items with a fresh search result. A row is
 * picked by double tap or by the swipe button, and both routes pass the selected item and call
 * Finish.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.View;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System;
using SolmeVik.Droid.Core;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ургийн овог", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FamilyByNameActivity : BaseAppCompatActivity
    {
        private SearchView search_view;
        private GridControl gcFamilyName;
        /// <summary>
        /// Being static, this callback is shared by all instances and is set by whoever opens this
        /// screen. It receives the selected FamilyName, or null when SelectedItem is not a
        /// FamilyName.
        /// </summary>
        public static Action<FamilyName> ItemSelected;
        public FamilyByNameActivity()
        {
            LayoutName = "family_name";
        }
        public override void InitControls()
        {
            try
            {
                base.InitControls();

                search_view = ResourcesUtils.FindViewById<SearchView>(this, "search_view");
                gcFamilyName = ResourcesUtils.FindViewById<GridControl>(this, "gcFamilyName");

                GridUtils.AddColumn(gcFamilyName, "Name", "", true, Syncfusion.SfDataGrid.ColumnSizer.Auto);
                var btnView = gcFamilyName.AddSwipeButton("btnSelect", "СОНГОХ", Android.Graphics.Color.ParseColor("#ffda73"));
                btnView.Click += FamilyByNameActivity_Click;

                Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

                gcFamilyName.GridDoubleTapped += GcFamilyName_GridDoubleTapped;
                search_view.QueryTextChange += Search_view_QueryTextChange;
                // Setting Iconified to false shows the search field already expanded instead of as
                // an icon.
                search_view.Iconified = false;
                search_view.SetQueryHint("Ургийн овогоо бичнэ үү ...");
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Runs on every text change, including an empty query, and searches with the new text. The
        /// result replaces ItemsSource, and Refresh redraws the grid.
        /// </summary>
        private async void Search_view_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    gcFamilyName.ItemsSource = await businessLogic.GetFamilyNameByName(e.NewText);
                    gcFamilyName.Refresh();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void GcFamilyName_GridDoubleTapped(object sender, Syncfusion.SfDataGrid.GridDoubleTappedEventArgs e)
        {
            ItemSelected(gcFamilyName.SelectedItem as FamilyName);
            Finish();
        }

        private void FamilyByNameActivity_Click(object sender, EventArgs e)
        {
            ItemSelected(gcFamilyName.SelectedItem as FamilyName);
            Finish();
        }
    }
}
