/*
 * Shows one employee leave request taken from the launching intent and lets the reviewer approve
 * or cancel it. InitControls binds the views, reads the request and an edit flag from the intent,
 * sets which controls are usable, then calls LoadData to fill the fields. Both decision paths copy
 * the director comment into the same request object, set its decision status, mark it modified,
 * send it through the business logic Update call, start a notification to the requesting employee
 * and close the screen.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.Res;
using Android.Runtime;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Graphics;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// The screen is locked to portrait orientation, so it is not rebuilt by rotation.
    /// </summary>
    [Activity(Label = "Чөлөөний зөвшөөрөл", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ApproveLeaveLineActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Request shown and edited by this screen; set from the intent in InitControls and changed
        /// in place by the approve and cancel handlers before it is sent.
        /// </summary>
        EmployeeLeave employeeLeave;
        /// <summary>
        /// When false, the decision buttons are hidden and the comment field is disabled, so the
        /// screen is view-only.
        /// </summary>
        bool isEditable;

        SmartEditText txeEmployeeName;
        SmartEditText txeHRStatus;
        SmartEditText txeBeginDate;
        SmartEditText txeBeginTime;
        SmartEditText txeEndDate;
        SmartEditText txeEndTime;
        SmartEditText txeTotalTime;
        SmartEditText txeLeaveSalaryStatus;
        SmartEditText txeDescription;
        SmartEditText txeDirectorComment;
        Button btnCancel;
        SmartButton btnApprove;

        LinearLayout llApproveCancel;

        public ApproveLeaveLineActivity() : base()
        {
            this.LayoutName = "approve_leave";
        }

        public override void InitControls()
        {
            base.InitControls();

            txeEmployeeName = ResourcesUtils.FindViewById<SmartEditText>(this, "txeEmployeeName");
            txeHRStatus = ResourcesUtils.FindViewById<SmartEditText>(this, "txeHRStatus");
            txeBeginDate = ResourcesUtils.FindViewById<SmartEditText>(this, "txeBeginDate");
            txeBeginTime = ResourcesUtils.FindViewById<SmartEditText>(this, "txeBeginTime");
            txeEndDate = ResourcesUtils.FindViewById<SmartEditText>(this, "txeEndDate");
            txeEndTime = ResourcesUtils.FindViewById<SmartEditText>(this, "txeEndTime");
            txeTotalTime = ResourcesUtils.FindViewById<SmartEditText>(this, "txeTotalTime");
            txeLeaveSalaryStatus = ResourcesUtils.FindViewById<SmartEditText>(this, "txeLeaveSalaryStatus");
            txeDescription = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDescription");
            txeDirectorComment = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDirectorComment");

            btnCancel = ResourcesUtils.FindViewById<Button>(this, "btnCancel");
            btnApprove = ResourcesUtils.FindViewById<SmartButton>(this, "btnApprove");

            llApproveCancel = ResourcesUtils.FindViewById<LinearLayout>(this, "llApproveCancel");

            // Resizes the window when the soft keyboard opens, so the comment field and buttons
            // can stay reachable while typing.
            this.Window.SetSoftInputMode(SoftInput.AdjustResize);

            // The caller must put both values in the intent; if the request comes back null, the
            // first property access in LoadData throws and the load error is shown instead of the
            // details.
            this.employeeLeave = this.Intent.GetObject<EmployeeLeave>("EmployeeLeave");
            this.isEditable = this.Intent.GetObject<bool>("isEditable");

            btnApprove.SetBackgroundTint("@color/colorGreenTile");

            // The comment field is enabled only together with the decision buttons, because only
            // the approve and cancel handlers save it.
            if (isEditable)
            {
                llApproveCancel.Visibility = ViewStates.Visible;
                txeDirectorComment.Enabled = true;
            }
            else
            {
                llApproveCancel.Visibility = ViewStates.Gone;
                txeDirectorComment.Enabled = false;
            }

            btnApprove.Click += BtnApprove_Click;
            btnCancel.Click += BtnCancel_Click;

            // Runs last so the controls and employeeLeave are already assigned.
            LoadData();
        }

        protected override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                txeEmployeeName.Text = employeeLeave.EmployeeName;
                txeHRStatus.Text = employeeLeave.HREmployeeStatusName;
                // Dates use a fixed year/month/day pattern, and in .NET the '/' is replaced by the
                // current culture's date separator; times and total time are shown as stored
                // strings.
                txeBeginDate.Text = employeeLeave.BeginDate.ToString("yyyy/MM/dd");
                txeBeginTime.Text = employeeLeave.BeginTime;
                txeEndDate.Text = employeeLeave.EndDate.ToString("yyyy/MM/dd");
                txeEndTime.Text = employeeLeave.EndTime;
                txeTotalTime.Text = employeeLeave.TotalTime;
                txeLeaveSalaryStatus.Text = employeeLeave.LeaveSalaryStatusName;
                txeDescription.Text = employeeLeave.Description;
                txeDirectorComment.Text = employeeLeave.DirectorEmployeeComment;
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
        /// The loading indicator is closed in finally once the awaited Update completes or fails.
        /// </summary>
        private async void BtnApprove_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // Fields are set on the shared object before Update so the sent entity carries the
                // decision; if Update throws, they stay set in memory, the screen stays open and
                // the error is shown.
                employeeLeave.DirectorEmployeeComment = txeDirectorComment.Text;
                employeeLeave.DirectorEmployeeStatus = "Approved";
                employeeLeave.Status = EntityStatus.MODIFIED;

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    await businessLogic.Update("EmployeeLeave", this.employeeLeave);
                    // Not awaited, so the success message and Finish run without waiting for the
                    // notification, and its errors never reach this catch.
                    SendNotificationToUser("зөвшөөрөгдсөн");
                }

                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай баталгаажлаа.", "Амжилттай.");

                this.Finish();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Баталгаажуулах үед алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The update runs only inside the confirmation callback; the callback has its own
                // try/catch because exceptions after its first await cannot return to the outer
                // try, which covers only showing the dialog.
                UserInterfaceUtils.ShowQuestion(this, "Цуцлахдаа итгэлтэй байна уу?", "Асуулт", async () => {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        employeeLeave.DirectorEmployeeComment = txeDirectorComment.Text;
                        // Same steps as the approve path, with the cancelled status and a
                        // different status word for the notification.
                        employeeLeave.DirectorEmployeeStatus = "Cancelled";
                        employeeLeave.Status = EntityStatus.MODIFIED;
                        using (var businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            await businessLogic.Update("EmployeeLeave", this.employeeLeave);
                            SendNotificationToUser("цуцлагдсан");
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай цуцлагдлаа.", "Амжилттай.");

                        this.Finish();
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                }, null);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Builds the message from the status word and sends it to the requesting employee, passing
        /// two strings that name an iOS view controller and an Android activity; the empty catch
        /// swallows any failure, so a send error never reaches the user.
        /// </summary>
        async void SendNotificationToUser(string status)
        {
            try
            {
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    string strContent = string.Format("Таны чөлөөний хүсэлт {0} байна!", status);
                    // Recipient list holds only the requesting employee's key.
                    List<long> pkids = new List<long> { employeeLeave.EmployeePkId };
                    await businessLogic.SendNotification(pkids, "Чөлөөний хүсэлт", strContent,
                        "SolmeVik.HREmployeeMobile.iOS;LeaveRequestListViewController",
                        "SolmeVik.HREmployeeMobile;Activities.LeaveRequestActivity");
                }
            }
            catch { }
        }
    }
}
