/*
 * Shows one request handed over by ApproveOtherRequestActivity. When it was opened as editable, it
 * lets the director approve it, or cancel it after a confirmation prompt. Both actions copy the
 * typed comment into the request, set DirectorEmployeeStatus and the MODIFIED entity status, save
 * it through HREmployeeMobileBusinessLogic.Update, start a notification to the employee and close
 * the screen. InitControls must read the intent extras before calling LoadData, because LoadData
 * copies fields from otherRequest into the form.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Бусад цагийн зөвшөөрөл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ApproveOtherRequestLineActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// The request taken from the intent; the approve and cancel handlers change and save this
        /// same object.
        /// </summary>
        EmployeeOtherRequest otherRequest;

        /// <summary>
        /// True only if the list screen saw the request as pending.
        /// </summary>
        bool isEditable;

        SmartEditText txeEmployeeName;
        SmartEditText txeDate;
        SmartEditText txeDescription;
        SmartEditText txeDirectorComment;

        Button btnCancel;
        SmartButton btnApprove;
        LinearLayout llApproveCancel;

        public ApproveOtherRequestLineActivity()
        {
            LayoutName = "approve_other_request";
        }

        public override void InitControls()
        {
            base.InitControls();

            txeEmployeeName = FindViewById<SmartEditText>("txeEmployeeName");

            txeDate = FindViewById<SmartEditText>("txeDate");

            txeDescription = FindViewById<SmartEditText>("txeDescription");

            txeDirectorComment = FindViewById<SmartEditText>("txeDirectorComment");

            btnCancel = FindViewById<Button>("btnCancel");

            btnApprove = FindViewById<SmartButton>("btnApprove");

            llApproveCancel = FindViewById<LinearLayout>("llApproveCancel");

            // These keys match the dictionary built by ApproveOtherRequestActivity's item click
            // handler.
            otherRequest = Intent.GetObject<EmployeeOtherRequest>("EmployeeOtherRequest");

            isEditable = Intent.GetObject<bool>("isEditable");

            btnApprove.SetBackgroundTint("@color/colorGreenTile");

            this.Window.SetSoftInputMode(SoftInput.AdjustResize);

            // In read-only mode both buttons are hidden and the comment is disabled, so the
            // decision on an approved or cancelled request cannot be changed here.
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

            LoadData();
        }

        /// <summary>
        /// Copies the fields of otherRequest into the form without any server call, and shows the
        /// date as year/month/day.
        /// </summary>
        protected override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                txeEmployeeName.Text = otherRequest.EmployeeName;

                txeDate.Text = otherRequest.Date.ToString("yyyy/MM/dd");

                txeDescription.Text = otherRequest.Description;

                txeDirectorComment.Text = otherRequest.DirectorEmployeeComment;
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

        private async void BtnApprove_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // The comment and decision are set on the object before Update, so the saved
                // record carries both.
                otherRequest.DirectorEmployeeComment = txeDirectorComment.Text;

                otherRequest.DirectorEmployeeStatus = "Approved";

                otherRequest.Status = EntityStatus.MODIFIED;

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    await businessLogic.Update("EmployeeOtherRequest", otherRequest);
                    // The notification is started only after Update succeeds, so a failed save
                    // sends nothing. The call is not awaited, so the success message and Finish do
                    // not wait for it.
                    SendNotificationToUser("зөвшөөрөгдсөн");
                }

                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай баталгаажлаа.", "Амжилттай.");
                Finish();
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

        /// <summary>
        /// The save runs only inside the callback given to ShowQuestion. The outer try handles
        /// errors raised while showing the prompt, and the inner try handles errors from the save.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowQuestion(this, "Цуцлахдаа итгэлтэй байна уу?", "Асуулт", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        otherRequest.DirectorEmployeeComment = txeDirectorComment.Text;

                        otherRequest.DirectorEmployeeStatus = "Cancelled";

                        otherRequest.Status = EntityStatus.MODIFIED;

                        using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            await businessLogic.Update("EmployeeOtherRequest", otherRequest);
                            SendNotificationToUser("цуцлагдсан");
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай цуцлагдлаа.", "Амжилттай.");
                        Finish();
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
        /// Puts the status word into the message and sends it to a single user id, EmployeePkId,
        /// together with two strings naming the target screens. Any exception is dropped by the
        /// empty catch, so a failed notification never reaches the user or undoes the saved
        /// decision.
        /// </summary>
        private async void SendNotificationToUser(string status)
        {
            try
            {
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    string msg = string.Format("Таны хүсэлт {0} байна!", status);

                    List<long> userIds = new List<long>();

                    userIds.Add(otherRequest.EmployeePkId);

                    await businessLogic.SendNotification(userIds, "Бусад хүсэлт", msg, "SolmeVik.HREmployeeMobile.iOS;OtherRequestListViewController", "SolmeVik.HREmployeeMobile;Activities.OtherRequestActivity");
                }
            }
            catch { }
        }
    }
}
