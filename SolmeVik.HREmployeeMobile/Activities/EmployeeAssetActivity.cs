/*
 * Lists the assets of a chosen employee in a searchable grid, and when an asset is tapped, opens a
 * dialog with a carousel of its pictures. The employee comes from the cdeEmployee control:
 * EmployeePkId reads its key, and filling, clearing or pull-to-refresh all call LoadData, which
 * requests assets only for a non-zero key. LoadData rebuilds assetAdapter on every call. The
 * search box filters that adapter, and the grid click handler reads the tapped asset from it. One
 * dialog, created in InitControls, is refilled on each tap.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Com.Syncfusion.Carousel;

using AndroidX.CardView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using FFImageLoading;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Үндсэн хөрөнгө", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EmployeeAssetActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Holds the result of the latest LoadData. Every call replaces it with a new list, and the
        /// list stays empty when no employee key is set.
        /// </summary>
        private List<EmployeeAssetModel> employeeAssets;
        private EmployeeAssetListAdapter assetAdapter;
        /// <summary>
        /// Holds the pictures of the most recently tapped asset and is overwritten on each item
        /// click.
        /// </summary>
        private List<AssetPictures> assetPictures;
        private SmartGridView sgvAsset;
        private SmartTextView txtAssetName;
        private SmartImageView imgNull;
        private SearchView svAsset;
        private Button btnClose;
        private LinearLayout llMain;
        /// <summary>
        /// A single dialog instance is reused for every asset tap; its content view is set again
        /// each time.
        /// </summary>
        private Dialog assetDialog;
        private SwipeRefreshLayout swipeRefreshLayout1;
        private CodeEdit cdeEmployee;
        private CardView llFilter;

        #region Constructor
        public EmployeeAssetActivity() 
        {
            this.LayoutName = "asset_list";
        }
        #endregion 

        /// <summary>
        /// Key of the selected employee. When GetPkId returns null the getter yields 0, which
        /// LoadData treats as having no employee.
        /// </summary>
        private long EmployeePkId
        {
            get
            {
                return this.cdeEmployee.GetPkId() ?? 0;
            }
            set
            {
                this.cdeEmployee.PkId = value;
            }
        }

        #region InitControls
        public override void InitControls()
        {
            base.InitControls();
            sgvAsset = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvAsset");
            svAsset = ResourcesUtils.FindViewById<SearchView>(this, "svAsset");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            swipeRefreshLayout1 = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout1");
            assetDialog = new Dialog(this);

            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");

            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";

            Window.SetSoftInputMode(SoftInput.AdjustResize);
                        
            svAsset.SetQueryHint("Үндсэн хөрөнгө хайх");

            svAsset.QueryTextChange += SvAsset_QueryTextChange;
            sgvAsset.ItemClick += SgvAsset_ItemClick;

            // LoadData is async void, so Refreshing is cleared once it reaches its first await or
            // finishes. The loading overlay covers any remaining wait.
            this.swipeRefreshLayout1.Refresh += delegate
            {
                this.LoadData();

                this.swipeRefreshLayout1.Refreshing = false;
            };

            this.cdeEmployee.Filled += CdeEmployeeAssetActivity_Filled;
            this.cdeEmployee.Cleared += CdeEmployeeAssetActivity_Cleared;

            HRMobileUtils.IsShowEmployeeFilter(llFilter, cdeEmployee);
        }
        #endregion

        #region Load Data

        /// <summary>
        /// The list is reset before the key check. With EmployeePkId 0, no request is made and the
        /// grid gives way to the empty-state image. The adapter is rebuilt and bound in both
        /// branches, so after a run that gets this far, search and clicks always have an adapter to
        /// use.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                employeeAssets = new List<EmployeeAssetModel>();

                UserInterfaceUtils.ShowLoading(this);

                if (EmployeePkId != 0)
                {
                    using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                        employeeAssets = await businessLogic.GetEmployeeAssets(EmployeePkId);
                }

                // For example, an employee with 2 assets shows the grid. Zero assets, or no
                // employee, shows imgNull instead.
                if (employeeAssets.Count > 0)
                {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvAsset.Visibility = ViewStates.Visible;
                }
                else
                {
                    sgvAsset.Visibility = ViewStates.Gone;
                    imgNull.Visibility = ViewStates.Visible;
                }

                // The adapter is bound after the visibility switch, even when the list is empty.
                assetAdapter = new EmployeeAssetListAdapter(this, employeeAssets);
                sgvAsset.Adapter = assetAdapter;
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        #endregion

        #region Events

        private void SvAsset_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            // Before the first completed LoadData the adapter is null, and the ?. call skips
            // filtering.
            assetAdapter?.Filter.InvokeFilter(e.NewText);
        }
        /// <summary>
        /// The tapped asset is read from the adapter by position before any await, so the name and
        /// key used below stay fixed for this tap.
        /// </summary>
        private async void SgvAsset_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            EmployeeAssetModel currentAsset = assetAdapter[e.Position];

            try
            {
                UserInterfaceUtils.ShowLoading(this);
                
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    assetPictures = await businessLogic.GetAssetPictures(currentAsset.AssetPkId);
                }

                // Setting the content view again replaces the previous tap's layout. For that
                // reason btnClose, txtAssetName and llMain are looked up fresh on each tap.
                assetDialog.SetContentView(Resource.Layout.asset_details_view);

                btnClose = (Button)assetDialog.FindViewById(Resource.Id.btnClose);
                txtAssetName = (SmartTextView)assetDialog.FindViewById(Resource.Id.txtAssetName);
                llMain = (LinearLayout)assetDialog.FindViewById(Resource.Id.llMain);

                // Closing only dismisses the dialog; the same object is kept for the next tap.
                btnClose.Click += delegate
                {
                    assetDialog.Dismiss();
                };

                txtAssetName.Text = currentAsset.AssetTypeName;

                SfCarousel carousel = new SfCarousel(assetDialog.Context);
                List<SfCarouselItem> itemSource = new List<SfCarouselItem>();

                // Pictures with a null ImageUrl are skipped, so the carousel can hold fewer items
                // than assetPictures. Each kept picture gets its own ImageView, sized to the
                // carousel's item width and height and wrapped in a FrameLayout.
                for (int i = 0; i < assetPictures.Count; i++)
                {
                    string imageUrl = assetPictures[i].ImageUrl;

                    if (imageUrl != null)
                    {
                        FrameLayout layout = new FrameLayout(this);

                        SfCarouselItem carouselItem = new SfCarouselItem(this);

                        ImageView imageView = new ImageView(this);
                        imageView.LayoutParameters = new ViewGroup.LayoutParams(carousel.ItemWidth, carousel.ItemHeight);

                        // The address takes the http scheme, then the current connection's server,
                        // a colon, its port and a slash, then the picture's stored relative path.
                        string path = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer, ApplicationController.CurrentConnectionInfo.ApplicationPort, imageUrl);

                        // FFImageLoading fetches the image asynchronously into the view, so the
                        // dialog can appear before every picture has arrived.
                        ImageService.Instance.LoadUrl(path).Into(imageView);
                        layout.AddView(imageView);

                        carouselItem.ContentView = layout;

                        itemSource.Add(carouselItem);
                    }
                }
                
                carousel.DataSource = itemSource;

                llMain.AddView(carousel);

                // The values -1 and -2 are Android's MATCH_PARENT and WRAP_CONTENT: the dialog
                // takes the full width and a height that fits its content.
                assetDialog.Window.SetLayout(-1, -2);
                // A transparent window background removes the default dialog frame, leaving only
                // the layout's own drawing.
                assetDialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
                assetDialog.Show();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Closes the overlay opened at the start, whether the dialog was shown or an error
                // was reported.
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// The Filled and Cleared handlers both just reload, so the grid always follows the
        /// control's current key.
        /// </summary>
        private void CdeEmployeeAssetActivity_Filled(object sender, EventArgs e)
        {
            this.LoadData();
        }
        private void CdeEmployeeAssetActivity_Cleared(object sender, EventArgs e)
        {
            this.LoadData();
        }

        #endregion

    }
}
