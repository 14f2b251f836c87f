/*
 * Shows two tabs, one for wish requests and one for petitions, each with its own year combo,
 * employee picker, filter card, list view, empty-state image and add button. Both kinds come from
 * the same GetWishlistDocumentList call and are told apart by the "Wishlist" or "Petition" type
 * string. Each tab reloads on its own when its year or employee changes, and LoadData runs both
 * tab loads. Tapping an item opens WishlistActivity or PetitionActivity for that document,
 * editable only while its status is NewWishlist. Before opening it, the tap registers LoadData as
 * the static refresh callback.
 */
using System;
using System.Collections.Generic;

using Android.App;


using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using Android.Views;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;
using AndroidX.CardView.Widget;
using Syncfusion.Android.TabView;
using Android.OS;
using Android.Content.PM;
using Syncfusion.Android.ComboBox;
using SolmeVik.FENVOTRO.Droid.Utils;
using Android.Util;
using Google.Android.Material.FloatingActionButton;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Screen size, orientation and keyboard changes are declared as handled here, so Android does
    /// not recreate the activity on rotation and the loaded lists stay in place.
    /// </summary>
    [Activity(Label = "Хүсэлт, өргөдөл", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class EmployeeWishlistListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// These adapters come from the latest non-empty load, and item taps index into them. Each
        /// is set only once its tab has returned data.
        /// </summary>
        WishlistListRowAdapter wishlistRowAdapter;
        WishlistListRowAdapter petitionRowAdapter;
        SfTabView sfTabView;
        SmartComboBox cmbYearWishlist;
        SmartComboBox cmbYearPetition;
        SmartGridView sgvWishlist;
        SmartGridView sgvPetition;
        SmartImageView imgNullWishlist;
        SmartImageView imgNullPetition;
        FloatingActionButton btnAddWishlist;
        FloatingActionButton btnAddPetition;
        LinearLayout llWishlist;
        LinearLayout llPetition;
        CardView llFilterWishlist, llFilterPetition;
        CodeEdit cdeWishlist, cdePetition;

        public EmployeeWishlistListActivity()
        {
            LayoutName = "wishlist_list";
        }

        /// <summary>
        /// Converts the combo's selected string to an int for the query, and the setter writes the
        /// number back as text.
        /// </summary>
        int YearWishlist
        {
            get
            {
                return Convert.ToInt32(cmbYearWishlist.SelectedValue);
            }
            set
            {
                cmbYearWishlist.SelectedValue = value.ToString();
            }
        }
        int YearPetition
        {
            get
            {
                return Convert.ToInt32(cmbYearPetition.SelectedValue);
            }
            set
            {
                cmbYearPetition.SelectedValue = value.ToString();
            }
        }
        /// <summary>
        /// Each tab has its own picker. This returns 0 when that picker is empty, and the 0 is
        /// passed to the document query as is.
        /// </summary>
        long WishlistEmployeePkId
        {
            get
            {
                return cdeWishlist.GetPkId() ?? 0;
            }
            set
            {
                cdeWishlist.PkId = value;
            }
        }
        long PetitionEmployeePkId
        {
            get
            {
                return cdePetition.GetPkId() ?? 0;
            }
            set
            {
                cdePetition.PkId = value;
            }
        }
        public override void InitControls()
        {
            base.InitControls();
            sfTabView = ResourcesUtils.FindViewById<SfTabView>(this, "sfTabView");
            cmbYearWishlist = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbYearWishlist");
            cmbYearPetition = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbYearPetition");
            sgvWishlist = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvWishlist");
            sgvPetition = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvPetition");
            imgNullWishlist = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullWishlist");
            imgNullPetition = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullPetition");
            btnAddWishlist = ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnAddWishlist");
            btnAddPetition = ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnAddPetition");
            llWishlist = ResourcesUtils.FindViewById<LinearLayout>(this, "llWishlist");
            llPetition = ResourcesUtils.FindViewById<LinearLayout>(this, "llPetition");
            llFilterWishlist = ResourcesUtils.FindViewById<CardView>(this, "llFilterWishlist");
            llFilterPetition = ResourcesUtils.FindViewById<CardView>(this, "llFilterPetition");
            cdeWishlist = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeWishlist");
            cdePetition = ResourcesUtils.FindViewById<CodeEdit>(this, "cdePetition");
            // Years run from 2015 through next year, so the list grows by one entry each calendar
            // year. Both combos share this same list instance.
            List<string> yearList = new List<string>();
            for (int i = 2015; i <= DateTime.Now.Year + 1; i++) { yearList.Add(i.ToString()); }

            // Both panels are made visible before they are handed to the tabs as content, and both
            // tab headers are shown at once.
            llWishlist.Visibility = llPetition.Visibility = ViewStates.Visible;
            sfTabView.VisibleHeaderCount = 2;
            sfTabView.Items.Add(new SfTabItem { TitleFontColor = ControlUtils.BrandColor, SelectionColor = ControlUtils.BrandColor, Title = "Хүсэлт", Content = llWishlist });
            sfTabView.Items.Add(new SfTabItem { TitleFontColor = ControlUtils.BrandColor, SelectionColor = ControlUtils.BrandColor, Title = "Өргөдөл", Content = llPetition });
            sfTabView.SelectionIndicatorSettings = new SelectionIndicatorSettings() { Color = ControlUtils.BrandColor, Position = SelectionIndicatorPosition.Bottom, StrokeThickness = 1 };

            cmbYearWishlist.ShowBorder = false;
            cmbYearWishlist.DataSource = yearList;
            // The current year is preselected before SelectionChanged is subscribed, so this
            // assignment runs no load handler. The fetch comes from LoadData.
            cmbYearWishlist.SelectedValue = DateTime.Now.Year.ToString();
            cmbYearWishlist.SelectionChanged += (a, b) =>
            {
                LoadWishlistData();
            };
            cmbYearWishlist.IsDropDownOpen = false;
            cmbYearPetition.ShowBorder = false;
            cmbYearPetition.DataSource = yearList;
            cmbYearPetition.SelectedValue = DateTime.Now.Year.ToString();

            cmbYearPetition.SelectionChanged += (a, b) =>
            {
                LoadPetitionData();
            };
            cmbYearPetition.IsDropDownOpen = false;
            // The add buttons open an empty, editable document screen. Unlike item taps, they do
            // not set BaseDocumentActivity.LoadDataAction.
            btnAddWishlist.Click += (a, b) => ActivityUtils.StartActivity<WishlistActivity>(this, new Dictionary<string, object> { { "isEditable", true } });
            btnAddPetition.Click += (a, b) => ActivityUtils.StartActivity<PetitionActivity>(this, new Dictionary<string, object> { { "isEditable", true } });
            cdePetition.CodeEditId = "MobileEmployee";
            cdeWishlist.CodeEditId = "MobileEmployee";
            cdeWishlist.Filled += CdeEmployeeWishlist_Filled;
            cdeWishlist.Cleared += CdeWishlist_Cleared;
            cdePetition.Filled += CdeEmployeePetition_Filled;
            cdePetition.Cleared += CdeEmployeePetition_Cleared;
            sgvWishlist.ItemClick += SgvWishlist_ItemClick;
            sgvPetition.ItemClick += SgvPetition_ItemClick;
            Window.SetSoftInputMode(SoftInput.StateHidden);
            HRMobileUtils.IsShowEmployeeFilter(llFilterWishlist, cdeWishlist);
            HRMobileUtils.IsShowEmployeeFilter(llFilterPetition, cdePetition);
        }

        /// <summary>
        /// Item taps also hand this method to BaseDocumentActivity.LoadDataAction, so that refresh
        /// reloads both tabs and not just the tapped one.
        /// </summary>
        protected override void LoadData()
        {
            LoadWishlistData();
            LoadPetitionData();
        }

        /// <summary>
        /// Each tab load opens its own loading indicator and business-logic instance. The two run
        /// as separate async void calls, so LoadData waits for neither, and each method catches its
        /// own errors.
        /// </summary>
        async void LoadWishlistData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // "Wishlist" selects wish requests, and the petition load passes "Petition" to
                    // the same call. Both return lists of the Wishlist entity.
                    var lstData = await businessLogic.GetWishlistDocumentList(YearWishlist, "Wishlist", WishlistEmployeePkId);
                    RefreshWishlistData(lstData);
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        async void LoadPetitionData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    var lstData = await businessLogic.GetWishlistDocumentList(YearPetition, "Petition", PetitionEmployeePkId);
                    RefreshPetitionData(lstData);
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        #region "Private"
        /// <summary>
        /// A null or empty list hides the list view, shows the empty image and returns early, which
        /// leaves the previous adapter in wishlistRowAdapter. Otherwise a fresh adapter is built
        /// from the list and assigned.
        /// </summary>
        void RefreshWishlistData(List<Wishlist> lstData)
        {
            if (lstData == null || lstData.Count < 1)
            {
                sgvWishlist.Visibility = ViewStates.Gone;
                imgNullWishlist.Visibility = ViewStates.Visible;
                return;
            }
            else
            {
                sgvWishlist.Visibility = ViewStates.Visible;
                imgNullWishlist.Visibility = ViewStates.Gone;
            }
            wishlistRowAdapter = new WishlistListRowAdapter(this, lstData);
            sgvWishlist.Adapter = wishlistRowAdapter;
        }
        /// <summary>
        /// Follows the same rule as RefreshWishlistData, using the petition views and
        /// petitionRowAdapter.
        /// </summary>
        void RefreshPetitionData(List<Wishlist> lstData)
        {
            if (lstData == null || lstData.Count < 1)
            {
                sgvPetition.Visibility = ViewStates.Gone;
                imgNullPetition.Visibility = ViewStates.Visible;
                return;
            }
            else
            {
                sgvPetition.Visibility = ViewStates.Visible;
                imgNullPetition.Visibility = ViewStates.Gone;
            }
            petitionRowAdapter = new WishlistListRowAdapter(this, lstData);
            sgvPetition.Adapter = petitionRowAdapter;
        }

        /// <summary>
        /// Looks up the tapped row in the wishlist adapter, and a missing entry or a DocumentPkId
        /// of 0 is ignored.
        /// </summary>
        void SgvWishlist_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var wishlist = wishlistRowAdapter[e.Position];
            if (wishlist == null || wishlist.DocumentPkId == 0)
            {
                return;
            }
            bool isEditable = false;
            // Only documents still in NewWishlist status open editable, and every other status
            // opens read-only. Petitions use the same status check.
            if (wishlist.DocumentStatus == "NewWishlist") 
            {
                isEditable = true;
            }
            else
            {
                isEditable = false; 
            }
            // The callback is a static on BaseDocumentActivity, so it is set just before the
            // screen starts and the most recent assignment wins.
            BaseDocumentActivity.LoadDataAction = LoadData;
            // Passes the document key and the edit flag as extras under "PkId" and "isEditable".
            ActivityUtils.StartActivity(typeof(WishlistActivity), this, new Dictionary<string, object> { { "PkId", wishlist.DocumentPkId }, { "isEditable", isEditable } });
        }
        void SgvPetition_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Mirrors the wishlist tap, using petitionRowAdapter and opening PetitionActivity.
            var wishlist = petitionRowAdapter[e.Position];
            if (wishlist == null || wishlist.DocumentPkId == 0)
            {
                return;
            }
            bool isEditable = false;
            if (wishlist.DocumentStatus == "NewWishlist")
            {
                isEditable = true;
            }
            else
            {
                isEditable = false;
            }
            BaseDocumentActivity.LoadDataAction = LoadData;
            ActivityUtils.StartActivity(typeof(PetitionActivity), this, new Dictionary<string, object> { { "PkId", wishlist.DocumentPkId }, { "isEditable", isEditable } });
        }
        #region Filter
        /// <summary>
        /// A filter change reloads only the tab that owns the picker, and the other tab keeps its
        /// data.
        /// </summary>
        void CdeEmployeeWishlist_Filled(object sender, EventArgs e)
        {
            LoadWishlistData();
        }
        void CdeWishlist_Cleared(object sender, EventArgs e)
        {
            LoadWishlistData();
        }
        void CdeEmployeePetition_Filled(object sender, EventArgs e)
        {
            LoadPetitionData();
        }
        void CdeEmployeePetition_Cleared(object sender, EventArgs e)
        {
            LoadPetitionData();
        }
        #endregion Filter
        #endregion "Private"
    }
}
