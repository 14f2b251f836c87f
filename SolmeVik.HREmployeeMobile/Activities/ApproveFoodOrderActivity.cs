/*
 * Lets the user confirm the foods picked on the menu screen and save them as today's orders.
 * InitControls reads the picks from the "SelectedFoods" intent extra as JSON, and LoadData passes
 * them to RefreshData, which binds them to an ApproveFoodOrderAdapter and shows the date and
 * quantity total. The adapter calls back into OnRefreshButtonClickListener to refresh the total.
 * BtnSave_Click turns each item with a positive Qty into a FoodOrder and saves them together. It
 * also sets FoodOrderActivity.isSaved so the menu screen reloads when this one finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хоолны захиалга баталгаажуулах", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class ApproveFoodOrderActivity : BaseAppCompatActivity, IRefreshButtonListener
    {
        #region Properties

        /// <summary>
        /// Objects deserialized from the intent extra, so they are separate copies of
        /// FoodOrderActivity's menu items; both the adapter and the save handler work on this same
        /// list.
        /// </summary>
        private List<FoodMenu> selectedFoods;
        private ApproveFoodOrderAdapter approveFoodOrderAdapter;

        private SmartButton btnSave;
        private ListView lvFoodOrder;
        private SmartTextView txtDate, txtTotal;


        #endregion

        #region Constructors

        public ApproveFoodOrderActivity()
        {
            this.LayoutName = "approve_food_order";
        }

        #endregion

        #region Methods

        public override void InitControls()
        {
            base.InitControls();

            this.lvFoodOrder = ResourcesUtils.FindViewById<ListView>(this, "lvFoodOrder");
            this.btnSave = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");
            this.txtTotal = ResourcesUtils.FindViewById<SmartTextView>(this, "txtTotal");
            this.txtDate = ResourcesUtils.FindViewById<SmartTextView>(this, "txtDate");

            this.Window.SetSoftInputMode(SoftInput.StateHidden);
            // The extra is written by FoodOrderActivity.BtnOrder_Click and holds only items whose
            // Qty is above zero.
            this.selectedFoods = JsonConvert.DeserializeObject<List<FoodMenu>>(this.Intent.GetStringExtra("SelectedFoods"));

            this.btnSave.Click += BtnSave_Click;

            this.LoadData();
        }

        
        protected override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // RefreshData runs synchronously, so the finally block closes the loading view
                // right after binding.
                this.RefreshData(selectedFoods, 0);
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
        
        private void RefreshData(List<FoodMenu> lstData, int position = 0)
        {
            // Nothing is bound and the labels keep their layout text when the extra was missing.
            if (lstData == null) return;

            this.txtDate.Text = string.Format("Захиалгын огноо: {0}", ApplicationController.ServerDate.ToString("yyyy/MM/dd"));

            // A new adapter is built on each call; the listener is attached again below so
            // quantity edits still reach OnRefreshButtonClickListener.
            this.approveFoodOrderAdapter = new ApproveFoodOrderAdapter(this, lstData);
            this.lvFoodOrder.Adapter = this.approveFoodOrderAdapter;

            // ToCurrencyString(2) formats the summed Qty, so quantities 1 and 2 are shown as the
            // total 3 with two decimal places.
            this.txtTotal.Text = string.Format("Тоо: {0}", lstData.Sum(t => t.Qty).ToCurrencyString(2));
            this.approveFoodOrderAdapter.SetRefreshButtonListener(this);
        }

        public void OnRefreshButtonClickListener(int position)
        {
            try
            {
                // Sums selectedFoods, the same list handed to the adapter, so the total follows
                // the Qty values on those items.
                if (selectedFoods != null && selectedFoods.Count > 0)
                    this.txtTotal.Text = string.Format("Нийт: {0}", selectedFoods.Sum(t => t.Qty).ToCurrencyString(2));
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private async void BtnSave_Click(object sender, EventArgs e)
        {
            var succesMsg = string.Empty;

            // A quantity set back to zero on this screen drops the item from the saved orders.
            var orderedList = selectedFoods.Where(a => a.Qty > 0).ToList();

            if (orderedList == null || orderedList.Count < 1)
            {
                // This check runs before the loading view is shown, so returning here leaves
                // nothing to close.
                UserInterfaceUtils.ShowNotificationWarning(this, "Захиалах хоолныхоо тоог оруулна уу.", "Анхааруулга");
                return;
            }

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The employee record supplies the department and position for every order
                    // row.
                    var employeeObject = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
                    var employee = employeeObject as Employee;

                    var serverDate = ApplicationController.ServerDate;

                    List<FoodOrder> lstFoodOrder = new List<FoodOrder>();
                    for (var i = 0; i < orderedList.Count; i++)
                    {
                        FoodOrder entity = new FoodOrder();

                        var model = orderedList[i];

                        entity.PkId = EntityUtils.CreateNewPkId();
                        entity.OrderDate = ApplicationController.ServerDate;
                        entity.OrganizationPkId = model.OrganizationPkId;
                        // Nullable.Value throws InvalidOperationException when the employee has no
                        // department or position; the catch below reports it as a save error.
                        entity.DepartmentPkId = employee.DepartmentPkId.Value;
                        entity.PositionPkId = employee.PositionPkId.Value;
                        entity.EmployeePkId = employee.PkId;
                        entity.FoodPkId = model.PkId;
                        entity.FoodName = model.Name;
                        entity.FoodQty = Convert.ToInt32(model.Qty);
                        // Each row gets a new PkId and is marked ADDED, so SaveFoodOrders receives
                        // one new record per ordered food.
                        entity.Status = EntityStatus.ADDED;

                        lstFoodOrder.Add(entity);
                    }

                    succesMsg = "Захиалга амжилттай.";

                    // FoodOrderActivity.OnResume checks this flag and calls LoadData when it is
                    // true, so the menu screen shows the ordered state on return.
                    FoodOrderActivity.isSaved = true;

                    await businessLogic.SaveFoodOrders(lstFoodOrder);
                }

                UserInterfaceUtils.ShowNotificationInfo(this, succesMsg, "Амжилттай.");
                // Finish returns to the menu screen, where OnResume runs.
                this.Finish();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        #endregion
    }
}
