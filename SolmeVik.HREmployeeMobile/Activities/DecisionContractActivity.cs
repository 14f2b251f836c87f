/*
 * Shows an employee's HR decisions and contracts in two tabs, each fetched from the business-logic
 * layer into its own list view. InitControls looks up the views by name, builds the two tab items
 * around the container layouts, wires the decision toggle and both pull-to-refresh gestures, and
 * finally calls LoadData to start both fetches. The decisionType field is the only shared state:
 * the toggle handlers set it to "M" or "O" before reloading, and LoadDataDecision passes it to the
 * query. Each loader either shows its list body or swaps in an empty-state image, and reports
 * failures through an error dialog.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.SwipeRefreshLayout.Widget;

using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;

using Syncfusion.Android.TabView;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Тушаал, гэрээ", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DecisionContractActivity : BaseAppCompatActivity
    {
        #region Component

        private SfTabView sfTabView;
        private LinearLayout linearLayout1, linearLayout2, ll2Body, ll1Body, llMyDecisions, llRelativeDecisions;
        private ListView lvDecision, lvContract;
        private SmartImageView imgNullDecision, imgNullContract;

        private SwipeRefreshLayout swipeRefreshLayout1, swipeRefreshLayout2;
        /// <summary>
        /// Filter passed to GetDecisionLists. It starts as "M", the same value the llMyDecisions
        /// handler sets, and only the two toggle handlers change it.
        /// </summary>
        private string decisionType = "M";

        #endregion

        #region Constructor

        public DecisionContractActivity()
        {
            this.LayoutName = "decision_contract_list";
        }

        #endregion

        #region Init Controls

        public override void InitControls()
        {
            base.InitControls();

            sfTabView = ResourcesUtils.FindViewById<SfTabView>(this, "sfTabView");
            lvDecision = ResourcesUtils.FindViewById<ListView>(this, "lvDecision");
            lvContract = ResourcesUtils.FindViewById<ListView>(this, "lvContract");
            linearLayout1 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout1");
            linearLayout2 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout2");
            llMyDecisions = ResourcesUtils.FindViewById<LinearLayout>(this, "llMyDecisions");
            llRelativeDecisions = ResourcesUtils.FindViewById<LinearLayout>(this, "llRelativeDecisions");
            ll2Body = ResourcesUtils.FindViewById<LinearLayout>(this, "ll2Body");
            ll1Body = ResourcesUtils.FindViewById<LinearLayout>(this, "ll1Body");
            imgNullDecision = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullDecision");
            imgNullContract = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullContract");
            swipeRefreshLayout1 = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout1");
            swipeRefreshLayout2 = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout2");

            // The window resizes when the soft keyboard opens rather than letting the keyboard
            // cover content.
            Window.SetSoftInputMode(SoftInput.AdjustResize);

            // Both containers are forced visible because they become the tab contents below, and
            // the tab view then decides which one is on screen.
            linearLayout1.Visibility = linearLayout2.Visibility = ViewStates.Visible;

            // Two headers match the two items added below, so both tab titles fit on screen at
            // once.
            sfTabView.VisibleHeaderCount = 2;

            // Item 0 hosts the decision container (linearLayout1), and item 1, added next, hosts
            // the contract container (linearLayout2).
            sfTabView.Items.Add(new SfTabItem()
            {
                TitleFontColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                SelectionColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                Title = @"Тушаал",
                Content = linearLayout1
            });
            sfTabView.Items.Add(new SfTabItem()
            {
                TitleFontColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                SelectionColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                Title = @"Гэрээ",
                Content = linearLayout2
            });
            sfTabView.SelectionIndicatorSettings = new SelectionIndicatorSettings()
            {
                Color = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                Position = SelectionIndicatorPosition.Bottom,
                StrokeThickness = 1
            };
            // The two toggle handlers mirror each other. Each sets decisionType, swaps the
            // selected and unselected backgrounds between the two buttons, and reloads only the
            // decision list, leaving the contract tab untouched.
            llMyDecisions.Click += delegate
            {
                decisionType = "M";

                llMyDecisions.SetBackgroundResource(Resource.Drawable.decision_tab_bg);
                llRelativeDecisions.SetBackgroundResource(Resource.Drawable.decision_tab_no_selected_bg);

                this.LoadDataDecision();
            };
            llRelativeDecisions.Click += delegate
            {
                decisionType = "O";

                llMyDecisions.SetBackgroundResource(Resource.Drawable.decision_tab_no_selected_bg);
                llRelativeDecisions.SetBackgroundResource(Resource.Drawable.decision_tab_bg);

                this.LoadDataDecision();
            };

            // LoadDataDecision is async void, so it returns at its first await and the gesture's
            // spinner is turned off at once. The loading overlay opened inside that method covers
            // the rest of the wait.
            this.swipeRefreshLayout1.Refresh += delegate
            {
                this.LoadDataDecision();

                this.swipeRefreshLayout1.Refreshing = false;
            };
            this.swipeRefreshLayout2.Refresh += delegate
            {
                this.LoadDataContract();

                this.swipeRefreshLayout2.Refreshing = false;
            };

            // The first fetch of both tabs runs only after every handler above is attached.
            this.LoadData();
        }

        #endregion

        #region Function

        /// <summary>
        /// Fetches decisions for the current decisionType and binds a fresh adapter on each call.
        /// An empty result hides ll1Body and shows imgNullDecision instead. Any exception, from the
        /// fetch or from binding, goes to the error dialog, and the finally block closes the
        /// loading overlay in every case.
        /// </summary>
        private async void LoadDataDecision()
        {
            try
            {
                List<DecisionListModel> decisionList = new List<DecisionListModel>();

                UserInterfaceUtils.ShowLoading(this);

                // The business-logic object is disposed as soon as the list comes back; only the
                // returned list is used after the block.
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    decisionList = await businessLogic.GetDecisionLists(decisionType);
                }

                // For example, switching to "O" and getting 0 rows hides the body and shows the
                // empty-state image. Getting 3 rows binds a new adapter and makes the body visible
                // again.
                if (decisionList.Count > 0)
                {
                    EmployeeDecisionAdapter decisionAdapter = new EmployeeDecisionAdapter(this, decisionList);
                    lvDecision.Adapter = decisionAdapter;

                    imgNullDecision.Visibility = ViewStates.Gone;
                    ll1Body.Visibility = ViewStates.Visible;

                    decisionAdapter.NotifyDataSetChanged();
                    decisionAdapter.NotifyDataSetInvalidated();
                }
                else
                {
                    ll1Body.Visibility = ViewStates.Gone;
                    imgNullDecision.Visibility = ViewStates.Visible;
                }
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
        /// <summary>
        /// Follows the same flow as LoadDataDecision for the contract tab, without a filter
        /// argument. Here ll2Body and imgNullContract trade visibility in the same way.
        /// </summary>
        private async void LoadDataContract()
        {
            try
            {
                List<ContractListModel> contractList = new List<ContractListModel>();

                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    contractList = await businessLogic.GetContractLists();
                }

                if (contractList.Count > 0)
                {
                    EmployeeContractAdapter contractAdapter = new EmployeeContractAdapter(this, contractList);
                    lvContract.Adapter = contractAdapter;

                    imgNullContract.Visibility = ViewStates.Gone;
                    ll2Body.Visibility = ViewStates.Visible;

                    contractAdapter.NotifyDataSetChanged();
                    contractAdapter.NotifyDataSetInvalidated();
                }
                else
                {
                    ll2Body.Visibility = ViewStates.Gone;
                    imgNullContract.Visibility = ViewStates.Visible;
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
        /// Both loaders are async void, so the second starts as soon as the first reaches its first
        /// await. Each one updates only its own tab.
        /// </summary>
        protected override void LoadData()
        {
            this.LoadDataDecision();
            this.LoadDataContract();
        }

        #endregion
    }
}
