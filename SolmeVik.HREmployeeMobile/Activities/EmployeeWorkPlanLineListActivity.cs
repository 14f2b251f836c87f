/*
 * Lists the lines of one employee work plan, with four status tabs (all, "N", "P", "F") that show
 * how many lines each holds and filter the grid to one status. InitControls binds the views, reads
 * the plan and the director flag from the intent, wires the handlers and calls LoadData. LoadData
 * fetches the lines into employeeWorkPlanLines, updates the tab counts and passes the list,
 * filtered by the remembered workStatus, to RefreshData, which rebuilds the adapter and the
 * average footer. A long press opens one of two rating dialogs, depending on isDirector. Each
 * saves the line through the business logic and calls LoadData again, so the counts and the
 * current filter are redrawn.
 */
using Android.App;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using System;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;
using System.Collections.Generic;
using Android.Content.PM;
using SolmeVik.HREmployeeMobile.Adapters;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Locked to portrait; the layout is set by name in the constructor, not in this attribute.
    /// </summary>
    [Activity(Label = "Миний төлөвлөгөө, гүйцэтгэлүүд", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeWorkPlanLineListActivity : Droid.UI.BaseAppCompatActivity
    {
        /// <summary>
        /// Plan passed in through the intent; it supplies the key used to load lines, the title,
        /// and the names forwarded to the detail screen.
        /// </summary>
        private EmployeeWorkPlanModel workPlan = null;
        /// <summary>
        /// Line chosen by the last long press; both rating dialogs read and change this object and
        /// save it.
        /// </summary>
        private EmployeeWorkPlanLine selectedPlan = null;
        /// <summary>
        /// Full unfiltered result of the last load; the tab handlers filter this list, never the
        /// adapter's list.
        /// </summary>
        private List<EmployeeWorkPlanLine> employeeWorkPlanLines = null;
        private Droid.Controls.Inherited.SmartGridView sgvTask;
        private EmployeeWorkPlanLineListAdapter workPlanLineAdapter;
        /// <summary>
        /// Stays 0 when no plan arrives in the intent, and is passed to the service as it is.
        /// </summary>
        private long workPlanPkId = 0;
        private LinearLayout llNew, llPreparing, llCompleted, llAll;
        private SmartTextView txtNew, txtPreparing, txtCompleted, txtAll, txtAverageValue;
        private Droid.Controls.Inherited.SmartImageView imgNull;
        /// <summary>
        /// Current tab filter: "" means all, otherwise a status code. It starts as "N", which
        /// matches the new tab being highlighted in InitControls, and it survives reloads.
        /// </summary>
        private string workStatus = "N";
        private AndroidX.CardView.Widget.CardView footerView;
        /// <summary>
        /// Chooses the title source and which rating dialog a long press opens.
        /// </summary>
        private bool isDirector = false;

        /// <summary>
        /// Конструктор
        /// </summary>
        public EmployeeWorkPlanLineListActivity() : base()
        {
            // The base activity uses this layout name to inflate the screen before InitControls
            // runs.
            this.LayoutName = "workplan_line_list";
        }

        /// <summary>
        /// Controls
        /// </summary>
        public override void InitControls()
        {
            // The base must run first so the layout exists before the views are looked up by id
            // name.
            base.InitControls();
            sgvTask = ResourcesUtils.FindViewById<Droid.Controls.Inherited.SmartGridView>(this, "sgvTask");
            llNew = ResourcesUtils.FindViewById<LinearLayout>(this, "llNew");
            llPreparing = ResourcesUtils.FindViewById<LinearLayout>(this, "llPreparing");
            llCompleted = ResourcesUtils.FindViewById<LinearLayout>(this, "llCompleted");
            txtNew = ResourcesUtils.FindViewById<SmartTextView>(this, "txtNew");
            txtPreparing = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPreparing");
            txtCompleted = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCompleted");
            txtAll = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAll");
            txtAverageValue = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAverageValue");
            llAll = ResourcesUtils.FindViewById<LinearLayout>(this, "llAll");
            imgNull = ResourcesUtils.FindViewById<Droid.Controls.Inherited.SmartImageView>(this, "imgNull");
            footerView = ResourcesUtils.FindViewById<AndroidX.CardView.Widget.CardView>(this, "footerView");
            // Keeps the soft keyboard closed when the screen opens.
            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            // The director flag is read as an object from the intent; when the plan is missing,
            // workPlanPkId stays 0 and the default title is kept.
            workPlan = IntentExtension.GetObject<EmployeeWorkPlanModel>(this.Intent, "WorkPlan");
            isDirector = IntentExtension.GetObject<bool>(this.Intent, "IsDirector");
            if (workPlan != null)
            {
                workPlanPkId = workPlan.PkId;
                // A director sees the team name, or the employee name when there is no team; an
                // employee sees the team name or a fixed own-plan title.
                if (isDirector)
                {
                    this.Title = string.IsNullOrEmpty(workPlan.TeamName) ? workPlan.EmployeeName : workPlan.TeamName;
                }
                else
                {
                    this.Title = string.IsNullOrEmpty(workPlan.TeamName) ? "Миний төлөвлөгөө, гүйцэтгэл" : workPlan.TeamName;
                }
            }

            //new
            llNew.SetBackgroundResource(Resource.Drawable.LayoutTransparentBordered);
            // Each tab handler stores its code in workStatus before filtering, so a later LoadData
            // reapplies the same filter.
            llAll.Click += delegate
            {
                this.workStatus = "";
                OnStatusItemSelected();
                RefreshData(employeeWorkPlanLines);
            };
            // The new tab listens on its text view, while the other tabs listen on their layouts.
            txtNew.Click += delegate
            {
                this.workStatus = "N";
                OnStatusItemSelected();
                RefreshData(employeeWorkPlanLines.Where(c => c.EmployeeWorkStatus == "N")
                    .ToList());
            };
            //completed
            llCompleted.Click += delegate
            {
                this.workStatus = "F";
                OnStatusItemSelected();
                RefreshData(employeeWorkPlanLines.Where(c => c.EmployeeWorkStatus == "F").ToList());
            };
            //preparing
            llPreparing.Click += delegate
            {
                this.workStatus = "P";
                OnStatusItemSelected();
                RefreshData(employeeWorkPlanLines.Where(c => c.EmployeeWorkStatus == "P").ToList());
            };
            // A tap opens the line's detail screen; a long press opens a rating dialog.
            sgvTask.ItemClick += SgvTask_ItemClick;
            sgvTask.ItemLongClick += SgvTask_ItemLongClick;

            // Called last so every view and handler is ready before the asynchronous load fills
            // them.
            LoadData();
        }

        /// <summary>
        /// On Load data
        /// </summary>
        protected override async void LoadData()
        {
            // Async void: errors are caught here and shown to the user, and the loading indicator
            // is closed in the finally block even after a failure.
            try
            {
                // Reset to an empty list so the tab handlers never see the previous plan's lines
                // while the fetch runs.
                employeeWorkPlanLines = new List<EmployeeWorkPlanLine>();

                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
                {
                    employeeWorkPlanLines = await businessLogic.GetEmployeeWorkPlanLines(workPlanPkId);
                }
                // With 5 lines, 2 "F", 2 "N" and 1 "P", the tabs read 5, 2, 2 and 1; any other
                // status counts only toward all.
                if (employeeWorkPlanLines != null && employeeWorkPlanLines.Count > 0)
                {
                    txtAll.Text = employeeWorkPlanLines.Count().ToString();
                    txtCompleted.Text = employeeWorkPlanLines.Where(a => a.EmployeeWorkStatus == "F").Count().ToString();
                    txtNew.Text = employeeWorkPlanLines.Where(a => a.EmployeeWorkStatus == "N").Count().ToString();
                    txtPreparing.Text = employeeWorkPlanLines.Where(a => a.EmployeeWorkStatus == "P").Count().ToString();
                }
                else
                {
                    txtAll.Text = "0";
                    txtCompleted.Text = "0";
                    txtNew.Text = "0";
                    txtPreparing.Text = "0";
                }
                // Reapplies the tab that was active before the reload, so after a save the user
                // stays on the same filter.
                RefreshData(workStatus == "" ? employeeWorkPlanLines : employeeWorkPlanLines.Where(a => a.EmployeeWorkStatus == workStatus).ToList());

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
        /// Refreh data
        /// </summary>
        /// <param name="lstData"></param>
        private void RefreshData(List<EmployeeWorkPlanLine> lstData)
        {
            // A new adapter is built on every call, and the click handlers index into it, so
            // positions always refer to the list currently shown.
            workPlanLineAdapter = new EmployeeWorkPlanLineListAdapter(this, lstData);
            sgvTask.Adapter = workPlanLineAdapter;

            // An empty list hides the grid and the footer and shows the empty-state image in their
            // place.
            if (lstData != null && lstData.Count > 0)
            {
                footerView.Visibility = ViewStates.Visible;
                imgNull.Visibility = ViewStates.Gone;
                sgvTask.Visibility = ViewStates.Visible;

                // The average is computed per shown line: when the completion percent is above 0
                // it is averaged with the personal percent (80 and 60 give 70; 80 and none give
                // 40), otherwise the personal percent alone is used (none gives 0).
                lstData.ForEach(a =>
                {
                    a.AverageValue = a.CompletionEmployeePercent > 0 ? (a.CompletionEmployeePercent.Value + (a.PersonalPercent > 0 ? a.PersonalPercent.Value : 0M)) / 2 : a.PersonalPercent.GetValueOrDefault();
                });
                // The footer averages only the filtered lines, and "#0" rounds to a whole number,
                // so 70 and 45 show as 58%.
                txtAverageValue.Text = string.Format("Дундаж гүйцэтгэл: {0:#0}%", lstData.Average(a => a.AverageValue));
            }
            else
            {
                footerView.Visibility = ViewStates.Gone;
                imgNull.Visibility = ViewStates.Visible;
                sgvTask.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Exactly one tab gets the bordered background and the other three get the round one; a
        /// code not listed here leaves the backgrounds unchanged.
        /// </summary>
        private void OnStatusItemSelected()
        {
            if (workStatus == "")
            {
                llAll.SetBackgroundResource(Resource.Drawable.LayoutTransparentBordered);
                llCompleted.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llNew.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llPreparing.SetBackgroundResource(Resource.Drawable.RoundTxtView);
            }
            else if (workStatus == "N")
            {
                llNew.SetBackgroundResource(Resource.Drawable.LayoutTransparentBordered);
                llAll.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llCompleted.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llPreparing.SetBackgroundResource(Resource.Drawable.RoundTxtView);
            }
            else if (workStatus == "F")
            {
                llCompleted.SetBackgroundResource(Resource.Drawable.LayoutTransparentBordered);
                llNew.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llAll.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llPreparing.SetBackgroundResource(Resource.Drawable.RoundTxtView);
            }
            else if (workStatus == "P")
            {
                llPreparing.SetBackgroundResource(Resource.Drawable.LayoutTransparentBordered);
                llNew.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llAll.SetBackgroundResource(Resource.Drawable.RoundTxtView);
                llCompleted.SetBackgroundResource(Resource.Drawable.RoundTxtView);
            }
        }

        /// <summary>
        /// e.Position indexes the current adapter, which holds the filtered list, so the right line
        /// is opened whatever tab is active.
        /// </summary>
        private void SgvTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                EmployeeWorkPlanLine planObj = workPlanLineAdapter[e.Position];
                Dictionary<string, object> args = new Dictionary<string, object>();
                args.Add("WorkPlanLine", planObj);
                args.Add("EmployeeName", workPlan.EmployeeName);
                args.Add("TeamName", workPlan.TeamName);
                SolmeVik.Droid.Core.ActivityUtils.StartActivity(typeof(EmployeeWorkPlanLineActivity), this, args);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// selectedPlan is kept in a field because the dialog's OK handler runs after this method
        /// returns.
        /// </summary>
        private void SgvTask_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            try
            {
                selectedPlan = new EmployeeWorkPlanLine();
                selectedPlan = workPlanLineAdapter[e.Position];
                if (isDirector)
                {
                    // A director can rate only lines whose completion employee is the signed-in
                    // user and whose status is "F".
                    if (selectedPlan.CompletionEmployeePkId == FENVOTRO.Application.ApplicationController.CurrentUser.PkId && selectedPlan.EmployeeWorkStatus == "F")
                    {
                        ShowCompletionEmployeeDialog();
                    }
                }
                else
                {
                    // An employee can no longer self-rate once a completion percent exists or the
                    // plan is "ApprovedPerformance", which the director dialog sets.
                    if (selectedPlan.CompletionEmployeePercent > 0 || selectedPlan.PlanStatus == "ApprovedPerformance") return;
                    ShowEmployeePerformanceDialog();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Йериес гүйцэтгэл өгөх
        /// </summary>
        private void ShowEmployeePerformanceDialog()
        {
            // Employee self-rating: sets the work status and the personal percent, then stores a
            // personal point scaled from MainPoint.
            var dialogPerformance = new Dialog(this);
            dialogPerformance.SetContentView(Resource.Layout.popup_employeeworkstatus);
            var cmbStatus = dialogPerformance.FindViewById<Syncfusion.Android.ComboBox.SfComboBox>(Resource.Id.cmbStatus);
            var txtPerformance = dialogPerformance.FindViewById<SmartEditText>(Resource.Id.txtPerformance);
            var btnOk = dialogPerformance.FindViewById<SmartButton>(Resource.Id.btnOk);
            var btnCancel = dialogPerformance.FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += delegate
            {
                dialogPerformance.Dismiss();
            };

            dialogPerformance.Window.SetSoftInputMode(SoftInput.AdjustResize);
            dialogPerformance.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            dialogPerformance.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            // The status list comes from the application constants, with Name shown and Value
            // stored, so SelectedValue matches the line's EmployeeWorkStatus code.
            var status = FENVOTRO.Application.ApplicationUtils.GetConstant("EmployeeWorkStatus");
            cmbStatus.DropDownItemHeight = 30;
            cmbStatus.Watermark = "Сонгоно уу.";
            cmbStatus.DisplayMemberPath = "Name";
            cmbStatus.SelectedValuePath = "Value";
            cmbStatus.DataSource = status;
            cmbStatus.SelectedValue = selectedPlan.EmployeeWorkStatus;
            // Shows the existing personal percent with 0 decimals, or "0" when none is set.
            txtPerformance.Text = !selectedPlan.PersonalPercent.HasValue ? "0" : FENVOTRO.Utils.Conversion.ToCurrencyString(selectedPlan.PersonalPercent.Value, 0);
            var convertValue = 100;
            btnOk.Click += async delegate
            {
                // Empty text counts as 0; text that is not a whole number, such as "50.5", becomes
                // -1 and fails the 0–100 check below.
                var inputValue = string.IsNullOrEmpty(txtPerformance.Text) ? 0 : (int.TryParse(txtPerformance.Text, out var parsedValue) ? parsedValue : -1);
                if (inputValue > 100 || inputValue < 0)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "0-с 100-ийн хооронд үнэлгээ өгнө үү.", "Анхааруулга");
                }
                else
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (var businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
                        {
                            // Text that passed the check is stored as a decimal percent.
                            selectedPlan.PersonalPercent = string.IsNullOrEmpty(txtPerformance.Text) ? 0M : Convert.ToDecimal(txtPerformance.Text);
                            // Point = percent × MainPoint / 100, so 80% of a MainPoint of 20 gives
                            // 16.
                            selectedPlan.PersonalPoint = selectedPlan.PersonalPercent * selectedPlan.MainPoint / convertValue;
                            // The status chosen in the combo is stored together with the percent
                            // in the same update.
                            selectedPlan.EmployeeWorkStatus = cmbStatus.SelectedValue.ToString();
                            // Marks the entity as modified so the generic Update call saves it as
                            // a change to an existing "EmployeeWorkPlanLine".
                            selectedPlan.Status = FENVOTRO.Common.EntityStatus.MODIFIED;

                            await businessLogic.Update("EmployeeWorkPlanLine", selectedPlan);
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгалалаа", "Амжилттай.");
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
                    }
                    // The dialog closes and the list reloads after a failed save too, so the
                    // screen shows the stored state again.
                    dialogPerformance.Dismiss();
                    LoadData();
                }
            };
            dialogPerformance.Show();
        }

        /// <summary>
        /// Director rating: uses the same popup with the status row hidden, stores the completion
        /// percent and point, and sets the plan status to "ApprovedPerformance".
        /// </summary>
        private void ShowCompletionEmployeeDialog()
        {
            var dialogPerformance = new Dialog(this);
            dialogPerformance.SetContentView(Resource.Layout.popup_employeeworkstatus);
            var cmbStatus = dialogPerformance.FindViewById<Syncfusion.Android.ComboBox.SfComboBox>(Resource.Id.cmbStatus);
            var txtPerformance = dialogPerformance.FindViewById<SmartEditText>(Resource.Id.txtPerformance);
            var llStatus = dialogPerformance.FindViewById<LinearLayout>(Resource.Id.llStatus);
            var btnOk = dialogPerformance.FindViewById<SmartButton>(Resource.Id.btnOk);
            var btnCancel = dialogPerformance.FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += delegate
            {
                dialogPerformance.Dismiss();
            };
            dialogPerformance.Window.SetSoftInputMode(SoftInput.AdjustResize);
            dialogPerformance.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            dialogPerformance.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            // Hides the combo and its row together, so the director cannot change the work status
            // here.
            cmbStatus.Visibility = llStatus.Visibility = ViewStates.Gone;
            txtPerformance.Text = !selectedPlan.CompletionEmployeePercent.HasValue ? "0" : FENVOTRO.Utils.Conversion.ToCurrencyString(selectedPlan.CompletionEmployeePercent.Value, 0);
            var convertValue = 100;
            btnOk.Click += async delegate
            {
                // Same input rule as the employee dialog: empty is 0, anything that is not a whole
                // number from 0 to 100 is refused.
                var inputValue = string.IsNullOrEmpty(txtPerformance.Text) ? 0 : (int.TryParse(txtPerformance.Text, out var parsedValue) ? parsedValue : -1);
                if (inputValue > 100 || inputValue < 0)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "0-с 100-ийн хооронд үнэлгээ өгнө үү.", "Анхааруулга");
                }
                else
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        using (var businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
                        {
                            selectedPlan.CompletionEmployeePercent = string.IsNullOrEmpty(txtPerformance.Text) ? 0M : Convert.ToDecimal(txtPerformance.Text);
                            // Uses the same scaling as the personal point: 90% of a MainPoint of
                            // 10 gives 9.
                            selectedPlan.CompletionPoint = selectedPlan.CompletionEmployeePercent * selectedPlan.MainPoint / convertValue;
                            // After this status is saved, a long press by the employee returns
                            // without opening the self-rating dialog.
                            selectedPlan.PlanStatus = "ApprovedPerformance";
                            selectedPlan.Status = FENVOTRO.Common.EntityStatus.MODIFIED;

                            await businessLogic.Update("EmployeeWorkPlanLine", selectedPlan);
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгалалаа", "Амжилттай.");
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
                    }
                    dialogPerformance.Dismiss();
                    // Reloading rebuilds the counts and the adapter, and the tab filter is kept.
                    LoadData();
                }
            };
            dialogPerformance.Show();
        }
    }
}
