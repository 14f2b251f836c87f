/*
 * Shows the logged-in employee's disciplinary records, fetched through
 * HREmployeeMobileBusinessLogic.GetEmployeePunishmentList. The list is loaded in InitControls, on
 * pull-to-refresh and on every resume. Each load either fills the grid with a new adapter or, when
 * empty, shows the placeholder image.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хөдөлмөрийн сахилга, шийтгэл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeePunishmentListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Replaced with a new list on each LoadData; the adapter wraps the list from the latest
        /// load.
        /// </summary>
        private List<EmployeePunishment> punishmentList;
        private EmployeePunishmentAdapter punishmentAdapter;

        private SmartGridView sgvData;
        private SmartImageView imgNull;
        private SwipeRefreshLayout swipeRefreshLayout1;

        public EmployeePunishmentListActivity() : base()
        {
            this.LayoutName = "employee_punishment";
        }

        public override void InitControls()
        {
            base.InitControls();

            sgvData = this.FindViewById<SmartGridView>("sgvData");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            swipeRefreshLayout1 = this.FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");

            // LoadData is async void, so Refreshing is cleared once it reaches its first await
            // rather than when the data arrives; the loading overlay shows the remaining wait.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };

            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                punishmentList = new List<EmployeePunishment>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    punishmentList = await businessLogic.GetEmployeePunishmentList();
                }

                // With no records the grid is hidden and imgNull shown; any earlier adapter stays
                // attached but is not visible.
                if (punishmentList.Count > 0)
                {
                    punishmentAdapter = new EmployeePunishmentAdapter(this, punishmentList);

                    sgvData.Adapter = punishmentAdapter;

                    imgNull.Visibility = ViewStates.Gone;
                    sgvData.Visibility = ViewStates.Visible;

                    punishmentAdapter.NotifyDataSetChanged();
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvData.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                // Load errors are reported inside LoadData itself, and the finally block still
                // closes the loading overlay.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
