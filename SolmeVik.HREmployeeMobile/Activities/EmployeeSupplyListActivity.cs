/*
 * Lists the supply items issued to the employee chosen in the picker. A search box filters the
 * list on the device. LoadData runs again when the picker is filled or cleared, and on
 * pull-to-refresh. Each load builds a new EmployeeSupplyListAdapter, and the search handler
 * filters through whichever adapter is current.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хангамжийн материал")]
    public class EmployeeSupplyListActivity : BaseAppCompatActivity
    {
        SmartGridView sgvData;
        SmartImageView imgNull;
        SearchView svData;
        AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout1;
        EmployeeSupplyListAdapter supplyAdapter;
        CodeEdit cdeEmployee;
        AndroidX.CardView.Widget.CardView llFilter;
        long EmployeePkId
        {
            // Unlike the career screen, this reads PkId directly, with no null mapping.
            get { return cdeEmployee.PkId; }
            set { cdeEmployee.PkId = value; }
        }
        public EmployeeSupplyListActivity()
        {
            LayoutName = "supply_list";
        }
        public override void InitControls()
        {
            base.InitControls();

            sgvData = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvData");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            svData = ResourcesUtils.FindViewById<SearchView>(this, "svData");
            swipeRefreshLayout1 = ResourcesUtils.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(this, "swipeRefreshLayout1");
            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            llFilter = ResourcesUtils.FindViewById<AndroidX.CardView.Widget.CardView>(this, "llFilter");

            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            this.Window.SetSoftInputMode(SoftInput.StateHidden);
            svData.SetQueryHint("Хангамжийн материал хайх");

            #region Events
            svData.QueryTextChange += SvData_QueryTextChange;
            // LoadData is async void and returns at its first await. The refresh spinner therefore
            // stops right away, and the loading overlay covers the fetch.
            swipeRefreshLayout1.Refresh += (a, b) => { LoadData(); swipeRefreshLayout1.Refreshing = false; };
            cdeEmployee.Filled += CdeEmployeeSupplyListActivate_Filled;
            cdeEmployee.Cleared += CdeEmployeeSupplyListActivate_Cleared;
            #endregion
            HRMobileUtils.IsShowEmployeeFilter(llFilter, cdeEmployee);
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<EmployeeSupplyModel> employeeSupply = new List<EmployeeSupplyModel>();
                // With no employee selected, the list stays empty and the empty-state image is
                // shown.
                if (EmployeePkId != 0)
                {
                    using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        employeeSupply = await businessLogic.GetEmployeeSupplyList(EmployeePkId);
                    }
                }

                if (employeeSupply.Count > 0)
                {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvData.Visibility = ViewStates.Visible;
                }
                else
                {
                    sgvData.Visibility = ViewStates.Gone;
                    imgNull.Visibility = ViewStates.Visible;
                }

                // The adapter is replaced even when the list is empty. A search typed after that
                // filters the new list, not rows from an earlier load.
                supplyAdapter = new EmployeeSupplyListAdapter(this, employeeSupply);
                sgvData.Adapter = supplyAdapter;
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна."); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }

        #region Events
        private void SvData_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            // The null check covers typing before the first load has created an adapter. Filtering
            // runs through the adapter and does not query the server.
            supplyAdapter?.Filter.InvokeFilter(e.NewText);
        }
        private void CdeEmployeeSupplyListActivate_Filled(object sender, System.EventArgs e)
        {
            LoadData();
        }
        private void CdeEmployeeSupplyListActivate_Cleared(object sender, System.EventArgs e)
        {
            LoadData();
        }
        #endregion
    }
}
