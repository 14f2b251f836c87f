/*
 * Moves an order to another waiter. The document key arrives as the "DocumentPkId" extra. LoadData
 * fetches users other than the current one, keeps those whose Type is empty or contains "Waiter",
 * and binds them to the grid. Tapping a waiter asks for confirmation; CheckOrder must then return
 * empty text before ChangeWaiter is called. Success closes the screen, and anything else shows a
 * warning. The refresh toolbar item and OnResume both reload the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Adapters;
using SolmeVik.RestaurantPOSMobile.Entity;

namespace SolmeVik.RestaurantPOSMobile.View
{
    [Activity(Label = "Зөөгч шилжүүлэх", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class WaiterListActivity : BaseAppCompatActivity
    {
        private GridView gvWaiter;
        /// <summary>
        /// The filtered list the grid shows; grid row positions index into it.
        /// </summary>
        private List<RestaurantUserView> userList;
        private IMenuItem btnRefresh;

        /// <summary>
        /// Zero when the extra is missing; while it is zero, taps on the grid are ignored.
        /// </summary>
        private long selectedDocumentPkId;

        public WaiterListActivity()
        {
            ActivityId = "WaiterList";
            LayoutName = "waiter_list";

        }

        protected override void InitToolBar(IMenu menu)
        {
            btnRefresh = menu.Add(0, 0, 0, "Сэргээх");
            btnRefresh.SetShowAsAction(ShowAsAction.Always);

            int colorInt = Color.ParseColor("#ffffff");
            btnRefresh.SetIcon(ControlUtils.GetAlertDrawable(this, "ic_refresh", 0, 96, 96, colorInt));
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);

            if (item.ItemId == 0)
            {
                this.LoadData();
                return false;
            }

            return false;
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                gvWaiter = FindViewById<GridView>(Resource.Id.grvWaiter);

                gvWaiter.ItemClick += delegate (object? sender, AdapterView.ItemClickEventArgs e)
                {
                    try
                    {
                        // The finally block still runs on this return, clearing choices and
                        // closing loading.
                        if (selectedDocumentPkId == 0) return;

                        var userView = (gvWaiter.Adapter as WaiterChooseListAdapter<RestaurantUserView>).GetRow(e.Position);
                        UserInterfaceUtils.ShowLoading(this);
                        // The dialog is shown without waiting, so the finally clears choices and
                        // closes loading before the answer; the lambda runs only on confirmation.
                        UserInterfaceUtils.ShowQuestion(this, string.Format("{0} рүү шилжүүлэхэд итгэлтэй байна уу?", userView.Name), "Асуулт", async () =>
                         {
                             using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                             {
                                 // Non-empty text from CheckOrder blocks the change and is shown
                                 // as the warning.
                                 var result = await businessLogic.CheckOrder(selectedDocumentPkId);
                                 if (string.IsNullOrEmpty(result))
                                 {
                                    var isSuccess = await businessLogic.ChangeWaiter(selectedDocumentPkId, userView);
                                    if (isSuccess)
                                    {
                                        UserInterfaceUtils.ShowNotificationInfo(this, "Зөөгч амжилттай солигдлоо", "Амжилттай.");
                                        this.Finish();
                                    }
                                    else
                                        UserInterfaceUtils.ShowWarning(this, "Зөөгч шилжүүлэхэд алдаа гарлаа", "Анхааруулга");
                                 }
                                 else
                                 {
                                     UserInterfaceUtils.ShowWarning(this, result, "Анхааруулга");
                                 }
                             }                             
                         });

                    }
                    catch { }
                    finally
                    {
                        gvWaiter.ClearChoices();
                        (gvWaiter.Adapter as WaiterChooseListAdapter<RestaurantUserView>).NotifyDataSetChanged();
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // Initial load; OnResume loads again, so the list is fetched each time the screen
                // comes back into view.
                this.LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            this.selectedDocumentPkId = this.Intent.GetObject<long>("DocumentPkId");
        }

        protected override void OnResume()
        {
            base.OnResume();
            this.LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                {
                    // The filter string excludes the current user's PkId in the query, so users
                    // are never offered themselves.
                    var list = await businessLogic.GetAll<RestaurantUserView>("PkId <>" + ApplicationController.CurrentUser.PkId.ToString(), "");

                    // Contains is case-sensitive: a Type such as "HeadWaiter" passes, "waiter" in
                    // lower case does not, and users with a null or empty Type are kept.
                    userList = list.Where(a => string.IsNullOrEmpty(a.Type) || a.Type.Contains("Waiter")).ToList();

                    // Each load builds a new adapter, which drops any previous selection.
                    gvWaiter.Adapter = new WaiterChooseListAdapter<RestaurantUserView>(this, userList, Dismiss);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        public void Dismiss()
        {
        }
    }
}
