/*
 * Shows an employee's payable and receivable position on three tabs. The second and third tabs
 * each have a list with its own date filter and pull-to-refresh. The first load starts three
 * independent async loaders: one for the undated totals and one for each list. Changing a filter
 * or refreshing reruns only that list's loader. Each list loader groups fetched lines into one row
 * per account, drops all-zero rows, and either shows the sum of end balances or an empty-state
 * image. Tapping a row opens PayRecLineActivity with that list's current date range, the row's
 * account name and a payable flag.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.Adapters;
using Syncfusion.Android.TabView;
using SolmeVik.FENVOTRO.Droid.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

using AndroidX.SwipeRefreshLayout.Widget;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Өглөг, авлага", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PayableReceivableActivity : BaseAppCompatActivity
    {
        public PayableReceivableActivity() : base()
        {
            // The constructor only names the layout resource this activity uses.
            LayoutName = "payrec_balance";
        }

        List<EmployeePayRecLineModel> employeePayLines = null;
        List<EmployeePayRecLineModel> employeeRecLines = null;

        /// <summary>
        /// The click handlers index these adapters, so a tapped position refers to the grouped rows
        /// the last successful load bound.
        /// </summary>
        EmployeePayRecLineAdapter payAdapter = null;
        EmployeePayRecLineAdapter recAdapter = null;

        SfTabView sfTabView = null;

        LinearLayout linearLayout1 = null;
        LinearLayout linearLayout2 = null;
        LinearLayout linearLayout3 = null;
        LinearLayout ll2Body = null;
        LinearLayout ll3Body = null;

        ListView lvReceivable = null;
        ListView lvPayable = null;

        SmartEditText txtPayAmount = null;
        SmartEditText txtReceiveAmount = null;

        SmartTextView txtSumReceivable = null;
        SmartTextView txtSumPayable = null;

        SolmeVik.Droid.Controls.Inherited.SmartImageView imgNullPayable = null;
        SolmeVik.Droid.Controls.Inherited.SmartImageView imgNullRec = null;

        SmartDateFilter dateFilterPay = null;
        SmartDateFilter dateFilterRec = null;

        SwipeRefreshLayout swipeRefreshLayout1 = null;
        SwipeRefreshLayout swipeRefreshLayout2 = null;

        public override void InitControls()
        {
            base.InitControls();

            sfTabView = FindViewById<SfTabView>("sfTabView");

            lvReceivable = FindViewById<ListView>("lvReceivable");
            lvPayable = FindViewById<ListView>("lvPayable");

            linearLayout1 = FindViewById<LinearLayout>("linearLayout1");
            linearLayout2 = FindViewById<LinearLayout>("linearLayout2");
            linearLayout3 = FindViewById<LinearLayout>("linearLayout3");

            ll2Body = FindViewById<LinearLayout>("ll2Body");
            ll3Body = FindViewById<LinearLayout>("ll3Body");

            txtPayAmount = FindViewById<SmartEditText>("txtPayAmount");
            txtReceiveAmount = FindViewById<SmartEditText>("txtReceiveAmount");

            txtSumReceivable = FindViewById<SmartTextView>("txtSumReceivable");
            txtSumPayable = FindViewById<SmartTextView>("txtSumPayable");

            imgNullPayable = FindViewById<SolmeVik.Droid.Controls.Inherited.SmartImageView>("imgNullPayable");
            imgNullRec = FindViewById<SolmeVik.Droid.Controls.Inherited.SmartImageView>("imgNullRec");

            dateFilterPay = FindViewById<SmartDateFilter>("dateFilterPay");
            dateFilterRec = FindViewById<SmartDateFilter>("dateFilterRec");

            swipeRefreshLayout1 = FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");
            swipeRefreshLayout2 = FindViewById<SwipeRefreshLayout>("swipeRefreshLayout2");

            Window.SetSoftInputMode(SoftInput.StateHidden);

            // All three content layouts are made visible before being handed to the tab view. The
            // header count matches the three tabs added below.
            linearLayout1.Visibility = linearLayout2.Visibility = linearLayout3.Visibility = ViewStates.Visible;
            sfTabView.VisibleHeaderCount = 3;


            // Tabs get linearLayout1, linearLayout2 and linearLayout3 as content, in that order,
            // all styled with the brand color.
            sfTabView.Items.Add(new SfTabItem()
            {
                TitleFontColor = ControlUtils.BrandColor,
                SelectionColor = ControlUtils.BrandColor,
                Title = "Үлдэгдэл",
                Content = linearLayout1
            });

            sfTabView.Items.Add(new SfTabItem()
            {
                TitleFontColor = ControlUtils.BrandColor,
                SelectionColor = ControlUtils.BrandColor,
                Title = "Өглөг",
                Content = linearLayout2
            });

            sfTabView.Items.Add(new SfTabItem()
            {
                TitleFontColor = ControlUtils.BrandColor,
                SelectionColor = ControlUtils.BrandColor,
                Title = "Авлага",
                Content = linearLayout3
            });

            sfTabView.SelectionIndicatorSettings = new SelectionIndicatorSettings
            {
                Color = ControlUtils.BrandColor,
                Position = SelectionIndicatorPosition.Bottom,
                StrokeThickness = 1
            };

            // A filter change reloads only its own list. The totals from LoadDataBalance are not
            // refetched here.
            dateFilterPay.EditValueChanged += (s, ev) =>
            {
                LoadDataPayable();
            };

            dateFilterRec.EditValueChanged += (s, ev) =>
            {
                LoadDataReceivable();
            };

            // swipeRefreshLayout1 drives the payable list and swipeRefreshLayout2 the receivable
            // list.
            swipeRefreshLayout1.Refresh += async (a, b) =>
            {
                LoadDataPayable();
                swipeRefreshLayout1.Refreshing = false;
            };

            swipeRefreshLayout2.Refresh += async (a, b) =>
            {
                LoadDataReceivable();
                swipeRefreshLayout2.Refreshing = false;
            };

            lvPayable.ItemClick += LvPayable_ItemClick;
            lvReceivable.ItemClick += LvReceivable_ItemClick;

            LoadData();
        }

        /// <summary>
        /// Loads the overall totals, which take no date range and so do not follow either filter.
        /// </summary>
        private async void LoadDataBalance()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                PayRecBalance payAmounts = new PayRecBalance();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    payAmounts = await businessLogic.GetPayRecBalance();
                }

                if (payAmounts != null)
                {
                    // The format keeps up to two decimals and drops trailing zeros, so 1500 shows
                    // as "1,500 ₮" and 1500.5 as "1,500.5 ₮". A null result shows "0 ₮" for both.
                    txtPayAmount.Text = string.Format("{0:###,##0.##} ₮", payAmounts.PayAmount);
                    txtReceiveAmount.Text = string.Format("{0:###,##0.##} ₮", payAmounts.ReceiveAmount);
                }
                else
                {
                    txtPayAmount.Text = "0 ₮";
                    txtReceiveAmount.Text = "0 ₮";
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

        /// <summary>
        /// Loads the payable side (flag true) for the range currently set in dateFilterPay.
        /// </summary>
        private async void LoadDataPayable()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                employeePayLines = new List<EmployeePayRecLineModel>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeePayLines = await businessLogic.GetEmployeePayRecLine(dateFilterPay.BeginDate, dateFilterPay.EndDate, true);
                }

                // Lines are grouped by AccountId. Name and both balances come from the group's
                // first line, while debits and credits are summed. For example, two lines for one
                // account with debits 100 and 50 and credits 0 and 30 become one row with DebitAmt
                // 150 and CreditAmt 30. Rows whose four amounts are all zero are then removed.
                var data = employeePayLines.GroupBy(l => l.AccountId).Select(a => new EmployeePayRecLineModel
                {
                    AccountName = a.First().AccountName,
                    AccountId = a.First().AccountId,
                    BegBal = a.FirstOrDefault().BegBal,
                    DebitAmt = a.Sum(c => c.DebitAmt),
                    CreditAmt = a.Sum(c => c.CreditAmt),
                    EndBal = a.FirstOrDefault().EndBal
                }).Where(a => a.BegBal != (decimal)0 || a.DebitAmt != (decimal)0 || a.CreditAmt != (decimal)0 || a.EndBal != (decimal)0).ToList();

                // The total is the sum of end balances over the kept rows, so rows ending at
                // 1234.5 and 100 show "1,334.50 ₮". With no rows, the list body is hidden and the
                // empty-state image is shown instead.
                if (data.Count > 0)
                {
                    var sum = data.Sum(a => a.EndBal);

                    txtSumPayable.Text = sum.ToString("###,##0.00 ₮");

                    payAdapter = new EmployeePayRecLineAdapter(this, data);
                    lvPayable.Adapter = payAdapter;

                    imgNullPayable.Visibility = ViewStates.Gone;
                    ll2Body.Visibility = ViewStates.Visible;

                    payAdapter.NotifyDataSetChanged();
                    payAdapter.NotifyDataSetInvalidated();
                }
                else
                {
                    ll2Body.Visibility = ViewStates.Gone;
                    imgNullPayable.Visibility = ViewStates.Visible;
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

        /// <summary>
        /// Mirrors LoadDataPayable for the receivable side: flag false, dateFilterRec, lvReceivable
        /// and the ll3Body/imgNullRec pair.
        /// </summary>
        private async void LoadDataReceivable()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                employeeRecLines = new List<EmployeePayRecLineModel>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeRecLines = await businessLogic.GetEmployeePayRecLine(dateFilterRec.BeginDate, dateFilterRec.EndDate, false);
                }

                // Grouping and zero filtering work as in the payable loader. These rows carry
                // name, balances and summed amounts.
                var data = employeeRecLines.GroupBy(l => l.AccountId).Select(a => new EmployeePayRecLineModel
                {
                    AccountName = a.First().AccountName,
                    BegBal = a.FirstOrDefault().BegBal,
                    DebitAmt = a.Sum(c => c.DebitAmt),
                    CreditAmt = a.Sum(c => c.CreditAmt),
                    EndBal = a.FirstOrDefault().EndBal
                }).Where(a => a.BegBal != (decimal)0 || a.DebitAmt != (decimal)0 || a.CreditAmt != (decimal)0 || a.EndBal != (decimal)0).ToList();
                
                if (data.Count > 0)
                {
                    var sum = data.Sum(a => a.EndBal);

                    txtSumReceivable.Text = sum.ToString("###,##0.00 ₮");

                    recAdapter = new EmployeePayRecLineAdapter(this, data);
                    lvReceivable.Adapter = recAdapter;

                    imgNullRec.Visibility = ViewStates.Gone;
                    ll3Body.Visibility = ViewStates.Visible;

                    recAdapter.NotifyDataSetChanged();
                    recAdapter.NotifyDataSetInvalidated();
                }
                else
                {
                    ll3Body.Visibility = ViewStates.Gone;
                    imgNullRec.Visibility = ViewStates.Visible;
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

        /// <summary>
        /// The three loaders are async void and are not awaited. Their fetches therefore run
        /// concurrently, and each one shows and closes the loading indicator itself.
        /// </summary>
        protected override void LoadData()
        {
            LoadDataBalance();
            LoadDataPayable();
            LoadDataReceivable();
        }

        /// <summary>
        /// The detail screen gets the receivable filter's dates as they are at tap time, plus the
        /// tapped row's account name. It filters lines by that name again on its own.
        /// </summary>
        private void LvReceivable_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var beginDate = dateFilterRec.BeginDate;
            var endDate = dateFilterRec.EndDate;
            var accountName = recAdapter[e.Position].AccountName;
            var isPayable = false;
            ActivityUtils.StartActivity<PayRecLineActivity>(this, new Dictionary<string, object>()
            {
                { "BeginDate", beginDate},
                { "EndDate", endDate },
                { "IsPayable", isPayable },
                { "AccountName", accountName }
            });
        }

        /// <summary>
        /// Same as the receivable handler, but with the payable filter, payAdapter and the flag set
        /// to true, so the detail screen queries the payable side.
        /// </summary>
        private void LvPayable_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var beginDate = dateFilterPay.BeginDate;
            var endDate = dateFilterPay.EndDate;
            var accountName = payAdapter[e.Position].AccountName;
            var isPayable = true;
            ActivityUtils.StartActivity<PayRecLineActivity>(this, new Dictionary<string, object>()
            {
                { "BeginDate", beginDate},
                { "EndDate", endDate },
                { "IsPayable", isPayable },
                { "AccountName", accountName }
            });
        }
    }
}
