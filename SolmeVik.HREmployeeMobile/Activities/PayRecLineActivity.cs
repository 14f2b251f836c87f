/*
 * Shows the detail lines for one payable or receivable account. The date range, account name and
 * payable flag come from the launching intent and stay fixed for the life of the activity.
 * LoadData fetches every line for that range and side, keeps only lines for this account that have
 * a nonzero amount, and fills the header from the first match. The same load runs at start and on
 * pull-to-refresh.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

using AndroidX.SwipeRefreshLayout.Widget;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Дансны дэлгэрэнгүй", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PayRecLineActivity : BaseAppCompatActivity
    {
        public PayRecLineActivity() : base()
        {
            // The constructor only names the layout resource this activity uses.
            LayoutName = "payrec_balance_line";
        }

        ListView lvPayRec = null;
        SmartTextView txtBegBal = null;
        SmartTextView txtEndBal = null;
        SmartTextView txtAccountName = null;
        SwipeRefreshLayout swipeRefreshLayout1 = null;

        List<EmployeePayRecLineModel> employeePayRecLines = null;

        DateTime beginDate;
        DateTime endDate;
        string accountName;
        bool isPayable;

        public override void InitControls()
        {
            base.InitControls();

            lvPayRec = FindViewById<ListView>("lvPayRec");
            txtBegBal = FindViewById<SmartTextView>("txtBegBal");
            txtEndBal = FindViewById<SmartTextView>("txtEndBal");
            txtAccountName = FindViewById<SmartTextView>("txtAccountName");
            swipeRefreshLayout1 = FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");

            Window.SetSoftInputMode(SoftInput.StateHidden);

            // These keys are the dictionary keys that PayableReceivableActivity passes when a row
            // is tapped, so each refresh reloads the same range, side and account.
            beginDate = Intent.GetObject<DateTime>("BeginDate");
            endDate = Intent.GetObject<DateTime>("EndDate");
            accountName = Intent.GetObject<string>("AccountName");
            isPayable = Intent.GetObject<bool>("IsPayable");

            // Disabling the list view keeps its rows from responding to taps.
            lvPayRec.Enabled = false;

            swipeRefreshLayout1.Refresh += async (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };

            LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                employeePayRecLines = new List<EmployeePayRecLineModel>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The service returns lines for every account in the range, so filtering by
                    // account happens below on the client.
                    employeePayRecLines = await businessLogic.GetEmployeePayRecLine(beginDate, endDate, isPayable);
                }

                // Lines are matched by name, not by id. A line whose four amounts are all zero is
                // dropped, while a line with only DebitAmt 500 is kept.
                var data = employeePayRecLines.Where(a => a.AccountName == accountName &&
                (a.BegBal != (decimal)0 || a.DebitAmt != (decimal)0 || a.CreditAmt != (decimal)0 || a.EndBal != (decimal)0)).ToList();

                var item = data.FirstOrDefault();

                // The format gives group separators and exactly two decimals, so 1234567.5 shows
                // as "1,234,567.50".
                txtAccountName.Text = item.AccountName;
                txtBegBal.Text = item.BegBal.ToString("###,##0.00");
                txtEndBal.Text = item.EndBal.ToString("###,##0.00");

                // Each load builds a new adapter over the filtered list and replaces the previous
                // one.
                var adapter = new EmployeePayRecAccountLineAdapter(this, data);
                lvPayRec.Adapter = adapter;

                adapter.NotifyDataSetChanged();
                adapter.NotifyDataSetInvalidated();
            }
            catch (Exception ex)
            {
                // A failure in the fetch or in binding ends in an error message, and the finally
                // block closes the loading indicator either way.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
