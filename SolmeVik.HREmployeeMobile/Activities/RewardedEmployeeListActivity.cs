/*
 * Shows an honour board of rewarded employees in three tabs: best of the best, employee of the
 * year and employee of the month. InitControls binds the views, builds the tabs and then calls
 * LoadData. LoadData fetches all rewards once, splits them by RewardType and fills each tab's grid
 * through its own refresh method. Monthly awards are kept in a field, so choosing a year in the
 * tag strip re-filters them without another fetch. Each refresh method shows either its grid or a
 * placeholder image, depending on whether any rows matched.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Droid.Utils;

using Android.Graphics;
using Android.Bluetooth;
using SolmeVik.FENVOTRO.Entity;
using FFImageLoading;
using Android;
using static Android.Manifest;
using GAndroid = Android.Gms.Common;

using Syncfusion.Android.TabView;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(
        Label = "Хүндэт самбар",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class RewardedEmployeeListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Every record returned by the business logic; replaced on each LoadData.
        /// </summary>
        List<RewardedEmployeeModel> rewardedEmployees;
        /// <summary>
        /// Monthly-award subset of rewardedEmployees, kept so
        /// SmartTagCollection_CurrentItemSelected can filter it by year.
        /// </summary>
        List<RewardedEmployeeModel> employeesOfMonth;


        SmartGridView sgvBestEmployee;
        SmartGridView sgvEmployeeOfYear;
        SmartGridView sgvEmployeeOfMonth;
        SfTabView sfTabView;

        /// <summary>
        /// Placeholder images shown instead of each grid when its list is empty or null.
        /// </summary>
        SmartImageView imgBestNull, imgYearNull, imgMonthNull;

        LinearLayout llBestEmployee, llEmployeeOfYear, llEmployeeOfMonth;

        SmartTagCollection smartTagCollection;

        public RewardedEmployeeListActivity()
        {
            LayoutName = "reward_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            sgvBestEmployee = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvBestEmployee");
            sgvEmployeeOfYear = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvEmployeeOfYear");
            sgvEmployeeOfMonth = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvEmployeeOfMonth");
            sfTabView = ResourcesUtils.FindViewById<SfTabView>(this, "sfTabView");


            imgBestNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgBestNull");
            imgYearNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgYearNull");
            imgMonthNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgMonthNull");

            llBestEmployee = ResourcesUtils.FindViewById<LinearLayout>(this, "llBestEmployee");
            llEmployeeOfYear = ResourcesUtils.FindViewById<LinearLayout>(this, "llEmployeeOfYear");
            llEmployeeOfMonth = ResourcesUtils.FindViewById<LinearLayout>(this, "llEmployeeOfMonth");
            smartTagCollection = ResourcesUtils.FindViewById<SmartTagCollection>(this, "smartTagCollection");

            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            smartTagCollection.ShowCount = false;
            // The year chips drive only the monthly tab.
            smartTagCollection.CurrentItemSelected += SmartTagCollection_CurrentItemSelected;

            // The three layouts are made visible before being handed to the tab view below as tab
            // content.
            llBestEmployee.Visibility = llEmployeeOfYear.Visibility = llEmployeeOfMonth.Visibility = ViewStates.Visible;


            sfTabView.VisibleHeaderCount = 3;
            sfTabView.Items.Add(new SfTabItem() { TitleFontColor = ControlUtils.BrandColor, SelectionColor = ControlUtils.BrandColor, Title = "Шилдгийн шилдэг", Content = llBestEmployee });
            sfTabView.Items.Add(new SfTabItem() { TitleFontColor = ControlUtils.BrandColor, SelectionColor = ControlUtils.BrandColor, Title = "Оны шилдэг", Content = llEmployeeOfYear });
            sfTabView.Items.Add(new SfTabItem() { TitleFontColor = ControlUtils.BrandColor, SelectionColor = ControlUtils.BrandColor, Title = "Сарын шилдэг", Content = llEmployeeOfMonth });
            sfTabView.SelectionIndicatorSettings = new SelectionIndicatorSettings()
            {
                Color = ControlUtils.BrandColor,
                Position = SelectionIndicatorPosition.Bottom,
                StrokeThickness = 1
            };


            // Loading starts only after the tab items exist, since the refresh methods fill grids
            // placed inside those tabs.
            LoadData();


        }

        /// <summary>
        /// Exceptions from the awaited fetch land in the catch below, and the loading indicator is
        /// closed in finally whether or not the fetch succeeds.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                rewardedEmployees = new List<RewardedEmployeeModel>();
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    rewardedEmployees = await businessLogic.GetRewardedEmployeeList();
                    employeesOfMonth = rewardedEmployees.Where(a => a.RewardType == "EmployeeOfMonth").ToList();

                    // Stays at the current year when there are no monthly awards, so the monthly
                    // tab then shows its placeholder.
                    int selectedYear = DateTime.Now.Year;
                    if (employeesOfMonth != null && employeesOfMonth.Count > 0)
                    {
                        // One tag per award year, newest first, with Count set to that year's
                        // monthly awards. E.g. two awards in 2023 and three in 2022 give [2023
                        // (2), 2022 (3)]; selectedYear becomes 2023 and the strip is shown.
                        var yearList = employeesOfMonth.GroupBy(a => a.RewardedDate.Year).Select(b => new SmartTagModel()
                        {
                            Id = b.First().RewardedDate.Year.ToString(),
                            Name = b.First().RewardedDate.Year.ToString(),
                            Count = b.Count()
                        }).OrderByDescending(a => Convert.ToInt32(a.Id)).ToList();

                        // The year strip appears only when there is more than one year to choose
                        // from.
                        if (yearList.Count > 1)
                            smartTagCollection.Visibility = ViewStates.Visible;
                        else
                            smartTagCollection.Visibility = ViewStates.Gone;

                        // FirstOrDefault cannot return null here, because employeesOfMonth has at
                        // least one item and so at least one group exists.
                        selectedYear = Convert.ToInt32((yearList).FirstOrDefault().Id);
                        // Index 0 is the newest year, which matches selectedYear.
                        smartTagCollection.SelectedItemIndex = 0;
                        smartTagCollection.ListSource = yearList;
                        smartTagCollection.RefreshData();
                    }
                    else
                    {
                        smartTagCollection.Visibility = ViewStates.Gone;
                    }

                    //Шилдгийн шилдэг
                    RefreshBestEmployeeData(rewardedEmployees.Where(a => a.RewardType == "BestEmployee").OrderByDescending(a => a.RewardedDate).ToList());

                    //Оны шилдэг 
                    RefreshEmployeeOfYearData(rewardedEmployees.Where(a => a.RewardType == "EmployeeOfYear").OrderByDescending(a => a.RewardedDate).ToList());

                    //Сарын шилдэг 

                    RefreshEmployeeOfMonthData(employeesOfMonth.Where(a => a.RewardedDate.Year == selectedYear).OrderByDescending(a => a.RewardedDate).ToList());
                }

            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Builds a new adapter on every call, even for an empty or null list, then shows either
        /// the grid or imgBestNull.
        /// </summary>
        void RefreshBestEmployeeData(List<RewardedEmployeeModel> lstData)
        {
            RewardedEmployeeListAdapter adapter = new RewardedEmployeeListAdapter(this, lstData);

            sgvBestEmployee.Adapter = adapter;
            if (lstData != null && lstData.Count > 0)
            {
                imgBestNull.Visibility = ViewStates.Gone;
                sgvBestEmployee.Visibility = ViewStates.Visible;
            }
            else
            {
                imgBestNull.Visibility = ViewStates.Visible;
                sgvBestEmployee.Visibility = ViewStates.Gone;
            }
        }

        void RefreshEmployeeOfYearData(List<RewardedEmployeeModel> lstData)
        {
            RewardedEmployeeListAdapter adapter = new RewardedEmployeeListAdapter(this, lstData);
            sgvEmployeeOfYear.Adapter = adapter;

            if (lstData != null && lstData.Count > 0)
            {
                imgYearNull.Visibility = ViewStates.Gone;
                sgvEmployeeOfYear.Visibility = ViewStates.Visible;
            }
            else
            {
                imgYearNull.Visibility = ViewStates.Visible;
                sgvEmployeeOfYear.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Called from LoadData and again on each year selection; it follows the same
        /// grid-or-placeholder pattern as the other two refresh methods.
        /// </summary>
        void RefreshEmployeeOfMonthData(List<RewardedEmployeeModel> lstData)
        {
            RewardedEmployeeListAdapter adapter = new RewardedEmployeeListAdapter(this, lstData);
            sgvEmployeeOfMonth.Adapter = adapter;

            if (lstData != null && lstData.Count > 0)
            {
                imgMonthNull.Visibility = ViewStates.Gone;
                sgvEmployeeOfMonth.Visibility = ViewStates.Visible;
            }
            else
            {
                imgMonthNull.Visibility = ViewStates.Visible;
                sgvEmployeeOfMonth.Visibility = ViewStates.Gone;
            }
        }

        void SmartTagCollection_CurrentItemSelected(object sender, int position)
        {
            // The sender is taken as the chosen SmartTagModel, whose Id holds the year as text, as
            // set in LoadData.
            string selectedId = (sender as SmartTagModel).Id;

            // Re-filters only the cached monthly list, newest first; the other two tabs keep their
            // data and nothing is fetched again.
            RefreshEmployeeOfMonthData(employeesOfMonth.Where(a => a.RewardedDate.Year == Convert.ToInt32(selectedId)).OrderByDescending(a => a.RewardedDate).ToList());
        }
    }
}
