/*
 * Shows today's food menu for the current employee and collects quantities before handing them to
 * ApproveFoodOrderActivity. LoadData first looks for the employee's orders dated today; if any
 * exist it shows a QR code of the user Id instead of the menu. Otherwise it reads the
 * organization's order window and shows the menu only when the server time falls inside it. The
 * search box filters the same FoodMenu objects, the adapter reports quantity changes to
 * OnRefreshButtonClickListener, and BtnOrder_Click sends items with a positive Qty on as JSON. The
 * static isSaved flag, set by the approval screen, makes OnResume reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хоол захиалга", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class FoodOrderActivity : BaseAppCompatActivity, IRefreshButtonListener
    {
        #region Properties

        /// <summary>
        /// Full menu from the last load; emptied at the start of each LoadData, so an order made
        /// while a QR code is shown finds nothing selected.
        /// </summary>
        private List<FoodMenu> foodMenuList;
        /// <summary>
        /// Subset shown by the search box; it holds references to the same objects as foodMenuList.
        /// </summary>
        private List<FoodMenu> filteredList;
        private FoodOrderListAdapter foodOrderListAdapter;


        /// <summary>
        /// Static so ApproveFoodOrderActivity can set it without a reference to this activity; read
        /// only in OnResume.
        /// </summary>
        public static bool isSaved;

        private SearchView svFoodMenu;
        private SmartGridView sgvFoodMenu;
        private SmartButton btnOrder;
        private SmartTextView txtTotal, txtNull;
        private SmartImageView imgQr;
        private LinearLayout llMain, llNull;


        #endregion

        #region Constructors

        public FoodOrderActivity()
        {
            this.LayoutName = "food_menu_list";
        }

        #endregion

        #region Methods

        public override void InitControls()
        {
            base.InitControls();

            this.llMain = ResourcesUtils.FindViewById<LinearLayout>(this, "llMain");
            this.llNull = ResourcesUtils.FindViewById<LinearLayout>(this, "llNull");

            this.svFoodMenu = ResourcesUtils.FindViewById<SearchView>(this, "svFoodMenu");
            this.sgvFoodMenu = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvFoodMenu");
            this.btnOrder = ResourcesUtils.FindViewById<SmartButton>(this, "btnOrder");
            this.txtTotal = ResourcesUtils.FindViewById<SmartTextView>(this, "txtTotal");
            this.txtNull = ResourcesUtils.FindViewById<SmartTextView>(this, "txtNull");
            this.imgQr = ResourcesUtils.FindViewById<SmartImageView>(this, "imgQr");

            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            this.svFoodMenu.SetQueryHint("Хоол хайх");
            this.svFoodMenu.QueryTextChange += SvFoodMenu_QueryTextChange;
            this.btnOrder.Click += BtnOrder_Click;

            this.LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // A reload only happens after a save, not on every return to this screen.
            if (isSaved)
            {
                this.LoadData();
            }
        }

        
        /// <summary>
        /// async void: exceptions after each await are caught by the try block below rather than
        /// reaching a caller.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                this.foodMenuList = new List<FoodMenu>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Filters on the calendar day of OrderDate against the server date as
                    // yyyy-MM-dd and on the current user's PkId, so one order today switches the
                    // screen to QR mode.
                    var listOrders = await businessLogic.GetAll<FoodOrder>(string.Format("CONVERT(DATE, OrderDate) = '{0}' AND EmployeePkId = {1}", ApplicationController.ServerDate.ToString("yyyy-MM-dd"), ApplicationController.CurrentUser.PkId), "");

                    if (listOrders != null && listOrders.Count > 0)
                    {
                        this.llMain.Visibility = ViewStates.Gone;
                        this.llNull.Visibility = ViewStates.Visible;
                        this.txtNull.Visibility = ViewStates.Gone;
                        this.imgQr.Visibility = ViewStates.Visible;
                        // The QR code encodes CurrentUser.Id; txtNull is hidden so the image alone
                        // fills the empty-state panel.
                        this.imgQr.SetImageBitmap(HRMobileUtils.GenerateQr(ApplicationController.CurrentUser.Id.ToString()));
                    }
                    else
                    {
                        var employeeObj = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);

                        var employee = employeeObj as Employee;

                        // When the employee has no organization, no branch below runs and the
                        // layout stays as it was.
                        if (employee.OrganizationPkId.HasValue)
                        {
                            var organizationObj = await businessLogic.GetByPkId("Organization", employee.OrganizationPkId.Value);

                            var organization = organizationObj as Organization;

                            // An organization with no begin or end time has no order window, and
                            // the menu is loaded at once in the else branch.
                            if (!string.IsNullOrEmpty(organization.FoodOrderBeginTime) && !string.IsNullOrEmpty(organization.FoodOrderEndTime))
                            {
                                // Times are "hours:minutes" strings: "11:30" splits into "11" and
                                // "30" and becomes a TimeSpan of 11 h 30 min.
                                var openTime = organization.FoodOrderBeginTime.Split(":");
                                var closeTime = organization.FoodOrderEndTime.Split(":");

                                var beginTime = new TimeSpan(Convert.ToInt32(openTime[0]), Convert.ToInt32(openTime[1]), 0);
                                var endTime = new TimeSpan(Convert.ToInt32(closeTime[0]), Convert.ToInt32(closeTime[1]), 0);
                                var currentTime = ApplicationController.ServerDate.TimeOfDay;

                                // The comparisons are strict, so the window includes both ends:
                                // with 11:00–13:00, server time 13:00:00 is still open and
                                // 13:00:01 is closed.
                                if (currentTime < beginTime)
                                {
                                    this.llMain.Visibility = ViewStates.Gone;
                                    this.txtNull.Text = string.Format("Захиалга {0} цагаас нээгдэнэ", organization.FoodOrderBeginTime);
                                    this.llNull.Visibility = ViewStates.Visible;
                                    // Returning inside try still runs the finally block, so the
                                    // loading view is closed.
                                    return;
                                }
                                else if (currentTime > endTime)
                                {
                                    this.llMain.Visibility = ViewStates.Gone;
                                    this.txtNull.Text = string.Format("Өнөөдрийн захиалга {0} цагт дууссан байна", organization.FoodOrderEndTime);
                                    this.llNull.Visibility = ViewStates.Visible;
                                    return;
                                }
                                else
                                {
                                    var lstData = await businessLogic.GetFoodMenu();
                                    // Both fields point to the same list, so search starts from
                                    // the full menu.
                                    filteredList = this.foodMenuList = lstData;

                                    // A null or empty menu shows the empty-menu text instead of
                                    // the grid.
                                    if (this.foodMenuList != null && this.foodMenuList.Count > 0)
                                    {
                                        this.RefreshData(this.foodMenuList, 0);
                                    }
                                    else
                                    {
                                        this.llMain.Visibility = ViewStates.Gone;
                                        this.txtNull.Text = "Меню хоосон байна";
                                        this.llNull.Visibility = ViewStates.Visible;
                                    }
                                }
                            }
                            else
                            {
                                var lstData = await businessLogic.GetFoodMenu();
                                filteredList = this.foodMenuList = lstData;

                                if (this.foodMenuList != null && this.foodMenuList.Count > 0)
                                {
                                    this.RefreshData(this.foodMenuList, 0);
                                }
                                else
                                {
                                    this.llMain.Visibility = ViewStates.Gone;
                                    this.txtNull.Text = "Меню хоосон байна";
                                    this.llNull.Visibility = ViewStates.Visible;
                                }
                            }
                        }
                    }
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

        private void SvFoodMenu_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Clearing the search restores the full menu.
                if (string.IsNullOrEmpty(e.NewText))
                {
                    this.filteredList = this.foodMenuList;
                }
                else
                {
                    // Case-insensitive substring match on either Id or Name; typing "so" keeps an
                    // item named "Soup". The result holds the same objects, so quantities entered
                    // earlier stay on them.
                    this.filteredList = this.foodMenuList.Where(t => t.Id.ToLower().Contains(e.NewText.ToLower()) || t.Name.ToLower().Contains(e.NewText.ToLower())).ToList();
                }

                this.RefreshData(this.filteredList, 0);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void RefreshData(List<FoodMenu> lstData, int position = 0)
        {
            if (lstData == null) return;

            // The grid gets a new adapter on each filter change; the listener must be reattached
            // each time for totals to update.
            this.foodOrderListAdapter = new FoodOrderListAdapter(this, lstData);
            this.sgvFoodMenu.Adapter = this.foodOrderListAdapter;
            this.foodOrderListAdapter.SetRefreshButtonListener(this);
        }

        public void OnRefreshButtonClickListener(int position)
        {
            try
            {
                // Sums the full foodMenuList, not filteredList, so items hidden by the current
                // search still count in the total.
                if (this.foodMenuList != null && this.foodMenuList.Count > 0)
                    this.txtTotal.Text = string.Format("Тоо: {0}", this.foodMenuList.Sum(t => t.Qty).ToCurrencyString(2));
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        

        private void BtnOrder_Click(object sender, EventArgs e)
        {
            try
            {
                // Selection reads the full menu, so items with a quantity stay selected even when
                // the search hides them.
                var selectedFoods = foodMenuList.Where(a => a.Qty > 0).ToList();

                if (selectedFoods != null && selectedFoods.Count > 0)
                {
                    Intent nextActivity = new Intent(this, typeof(ApproveFoodOrderActivity));
                    // Serialized to JSON; the approval screen works on deserialized copies, so its
                    // quantity edits do not change these objects.
                    nextActivity.PutExtra("SelectedFoods", JsonConvert.SerializeObject(selectedFoods));
                    this.StartActivity(nextActivity);
                }
                else
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Захиалах хоолныхоо тоо хэмжээг оруулна уу.", "Анхааруулга");
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        #endregion
    }
}
