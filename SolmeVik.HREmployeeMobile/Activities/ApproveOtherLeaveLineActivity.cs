/*
 * Shows one employee time request passed in through the Intent and lets an approver approve or
 * cancel it. InitControls binds the views and reads the EmployeeRequest and an isEditable flag
 * from the Intent. It then adjusts the form to the request's reason, wires the buttons and calls
 * LoadData to fill the fields. Both button handlers set the approver comment and status on the
 * shared employeeRequest, save it through HREmployeeMobileBusinessLogic.Update, start a
 * notification to the requesting employee and close the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Бусад цагийн зөвшөөрөл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ApproveOtherLeaveLineActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Taken from the Intent in InitControls. LoadData and both click handlers read it, so none
        /// of them may run before InitControls has set it.
        /// </summary>
        EmployeeRequest employeeRequest;
        /// <summary>
        /// Read from the Intent. When false, the approve/cancel bar is hidden and the comment field
        /// is disabled, so the screen is read-only.
        /// </summary>
        bool isEditable;

        #region UI Controls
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
        SmartTextView txtTimeTitle;
        SmartTextView txtDateTitle;
        SmartButton btnApprove;
        LinearLayout llApproveCancel;
        LinearLayout llEndDate;
        LinearLayout llEndTime;
        LinearLayout llTotalTime;
        #endregion

        /// <summary>
        /// The layout name is assigned in the constructor, so "approve_leave" is already set before
        /// InitControls runs.
        /// </summary>
        public ApproveOtherLeaveLineActivity() {
            LayoutName = "approve_leave";
        }

        public override void InitControls() {
            base.InitControls();
            txeEmployeeName = ResourcesUtils.FindViewById<SmartEditText>(this, "txeEmployeeName");
            txeHRStatus = ResourcesUtils.FindViewById<SmartEditText>(this, "txeHRStatus");
            txeBeginDate = ResourcesUtils.FindViewById<SmartEditText>(this, "txeBeginDate");
            txeBeginTime = ResourcesUtils.FindViewById<SmartEditText>(this, "txeBeginTime");
            txeEndDate = ResourcesUtils.FindViewById<SmartEditText>(this, "txeEndDate");
            txeEndTime = ResourcesUtils.FindViewById<SmartEditText>(this, "txeEndTime");
            txeTotalTime = ResourcesUtils.FindViewById<SmartEditText>(this, "txeTotalTime");
            txeDirectorComment = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDirectorComment");
            txeLeaveSalaryStatus = ResourcesUtils.FindViewById<SmartEditText>(this, "txeLeaveSalaryStatus");
            txeDescription = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDescription");
            btnCancel = ResourcesUtils.FindViewById<Button>(this, "btnCancel");
            btnApprove = ResourcesUtils.FindViewById<SmartButton>(this, "btnApprove");
            llApproveCancel = ResourcesUtils.FindViewById<LinearLayout>(this, "llApproveCancel");
            txtTimeTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtTimeTitle");
            txtDateTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtDateTitle");
            llEndDate = ResourcesUtils.FindViewById<LinearLayout>(this, "llEndDate");
            llEndTime = ResourcesUtils.FindViewById<LinearLayout>(this, "llEndTime");
            llTotalTime = ResourcesUtils.FindViewById<LinearLayout>(this, "llTotalTime");

            // Keeps the soft keyboard hidden when the screen opens, even when the comment field is
            // enabled.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            employeeRequest = this.Intent.GetObject<EmployeeRequest>("EmployeeRequest");

            // With ReasonPkId 10 the form shows only one date and one time: the two titles change,
            // and the end date, end time and total time rows and their inputs are hidden. Any
            // other value shows all of them under the begin titles.
            if (employeeRequest.ReasonPkId == 10) {
                txtDateTitle.Text = "Бүртгэл нөхөх огноо :";
                txtTimeTitle.Text = "Бүртгүүлэх цаг :";
                llEndDate.Visibility = txeEndDate.Visibility = llEndTime.Visibility = txeEndTime.Visibility = llTotalTime.Visibility = txeTotalTime.Visibility = ViewStates.Gone;
            }
            else {
                txtDateTitle.Text = "Эхлэх огноо :";
                txtTimeTitle.Text = "Эхлэх цаг :";
                // Visibility is also set explicitly in this branch, so the shown state does not
                // depend on the layout's defaults.
                llEndDate.Visibility = txeEndDate.Visibility = llEndTime.Visibility = txeEndTime.Visibility = llTotalTime.Visibility = txeTotalTime.Visibility = ViewStates.Visible;
            }

            isEditable = this.Intent.GetObject<bool>("isEditable");
            btnApprove.SetBackgroundTint("@color/colorGreenTile");

            // Only an editable request gets the buttons and an enabled comment field. Both
            // handlers copy this comment back into the request.
            if (isEditable) {
                llApproveCancel.Visibility = ViewStates.Visible;
                txeDirectorComment.Enabled = true;
            }
            else {
                llApproveCancel.Visibility = ViewStates.Gone;
                txeDirectorComment.Enabled = false;
            }

            btnApprove.Click += BtnApprove_Click;
            btnCancel.Click += BtnCancel_Click;
            // LoadData is called last because it reads employeeRequest, which is only set above.
            LoadData();
        }

        protected override void LoadData() {
            try {
                UserInterfaceUtils.ShowLoading(this);
                // The salary status is found by matching the request's ReasonTypeString against
                // the Value of each "Reason" constant. If nothing matches, FirstOrDefault gives
                // null and status?.Name puts null text in the field.
                List<Constant> Reason = ApplicationUtils.GetConstant("Reason");
                var status = Reason.Where(a => a.Value == employeeRequest.ReasonTypeString).FirstOrDefault();
                txeEmployeeName.Text = employeeRequest.EmployeeName;
                txeHRStatus.Text = employeeRequest.HRStatusName;
                // Dates are formatted year/month/day, so 2 March 2024 becomes "2024/03/02". The
                // end date is filled even when its row is hidden.
                txeBeginDate.Text = employeeRequest.BeginDate.ToString("yyyy/MM/dd");
                txeBeginTime.Text = employeeRequest.BeginTime;
                txeEndDate.Text = employeeRequest.EndDate.ToString("yyyy/MM/dd");
                txeEndTime.Text = employeeRequest.EndTime;
                txeTotalTime.Text = employeeRequest.TotalTime;
                txeLeaveSalaryStatus.Text = status?.Name;
                txeDescription.Text = employeeRequest.Description;
                txeDirectorComment.Text = employeeRequest.DirectorEmployeeComment;
            }
            catch (Exception ex) {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Declared async void because it is an event handler. Exceptions from the awaited Update
        /// are caught here rather than lost.
        /// </summary>
        async void BtnApprove_Click(object sender, EventArgs e) {
            try {
                UserInterfaceUtils.ShowLoading(this);
                // The request is changed before Update is awaited. If saving fails, the in-memory
                // object still holds the Approved status and the new comment while the screen
                // stays open.
                employeeRequest.DirectorEmployeeComment = txeDirectorComment.Text;
                employeeRequest.DirectorEmployeeStatus = "Approved";
                // MODIFIED marks the entity so that Update treats it as a change to an existing
                // record.
                employeeRequest.Status = EntityStatus.MODIFIED;

                using (var businessLogic = new HREmployeeMobileBusinessLogic()) {
                    await businessLogic.Update("EmployeeRequest", employeeRequest);
                    // This call is not awaited. The notification runs on its own while the success
                    // message shows and the activity finishes, and its errors never reach this
                    // catch.
                    SendNotificationToUser("зөвшөөрөгдсөн");
                }

                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай баталгаажлаа.", "Амжилттай.");
                this.Finish();
            }
            catch (Exception ex) {
                UserInterfaceUtils.ShowError(this, ex, "Баталгаажуулах үед алдаа гарлаа.");
            }
            finally {
                UserInterfaceUtils.CloseLoading();
            }
        }

        void BtnCancel_Click(object sender, EventArgs e) {
            try {
                // Nothing changes until the user confirms. The callback follows the approve path
                // with status "Cancelled" and is the only place the cancel update happens.
                UserInterfaceUtils.ShowQuestion(this, "Цуцлахдаа итгэлтэй байна уу?", "Асуулт", async () => {
                    try {
                        UserInterfaceUtils.ShowLoading(this);
                        employeeRequest.DirectorEmployeeComment = txeDirectorComment.Text;
                        employeeRequest.DirectorEmployeeStatus = "Cancelled";
                        employeeRequest.Status = EntityStatus.MODIFIED;

                        using (var businessLogic = new HREmployeeMobileBusinessLogic()) {
                            await businessLogic.Update("EmployeeRequest", employeeRequest);
                            SendNotificationToUser("цуцлагдсан");
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай цуцлагдлаа.", "Амжилттай.");
                        this.Finish();
                    }
                    catch (Exception ex) {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally {
                        UserInterfaceUtils.CloseLoading();
                    }
                }, null);
            }
            catch (Exception ex) {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Sends a notification to the one employee who made the request and inserts the given
        /// status word into the message text. The two semicolon-separated strings are passed
        /// through as given. Every exception is swallowed, so a failed notification never changes
        /// the outcome of approve or cancel.
        /// </summary>
        async void SendNotificationToUser(string status) {
            try {
                using (var businessLogic = new HREmployeeMobileBusinessLogic()) {
                    string message = $"Таны цагийн хүсэлт {status} байна!";
                    await businessLogic.SendNotification(new List<long>() { employeeRequest.EmployeePkId }, "Цагийн хүсэлт", message
                        , "SolmeVik.HREmployeeMobile.iOS;OtherLeaveRequestListViewController"
                        , "SolmeVik.HREmployeeMobile;Activities.OtherLeaveRequestActivity"
                    );
                }
            }
            catch { }
        }
    }
}
