/*
 * Provides the Android screen for creating, viewing, editing and deleting one employee "other
 * request" that is addressed to a director picked from a combo box. InitControls finds the views,
 * reads the request and two mode flags from the launching intent, and sets the layout visibility
 * for editable or read-only mode. It then calls LoadData, which fills the director list from the
 * web service and copies the request, or a fresh one, into the form. Save validates the form, then
 * inserts or updates the entity held in otherRequest, and Delete removes it after a confirmation.
 * Both close the screen on success.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using Syncfusion.Android.ComboBox; 

#endregion

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Locks the screen to portrait orientation.
    /// </summary>
    [Activity(Label = "Бусад хүсэлт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OtherRequestLineActivity : BaseAppCompatActivity
    {
        #region Variable
        /// <summary>
        /// Comes from the launching intent, or is replaced by a new instance in LoadData for a new
        /// request. Save fills it from the form and sends it to the service.
        /// </summary>
        private EmployeeOtherRequest otherRequest;
        /// <summary>
        /// Intent flag: true shows the save/delete area, false shows the status area and disables
        /// the description.
        /// </summary>
        private bool isEditable;
        /// <summary>
        /// Used only together with isEditable: when both are true, LoadData builds a blank request
        /// instead of showing the passed one.
        /// </summary>
        private bool isNewRequest;

        private SfComboBox cmbDirectorEmployee;
        private LinearLayout llStatus, llSaveDelete, llDelete, llDirectorComment;
        private SmartEditText txeDirectorStatus, txeDescription, txeDirectorComment;
        private Button btnDelete;
        private SmartButton btnSave;
        private SmartDateEdit dteDate;
        #endregion

        #region Constructor
        public OtherRequestLineActivity()
        {
            LayoutName = "other_request_line";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Views must be found and the intent extras read before LoadData runs, because LoadData
        /// uses both. That is why LoadData is called last.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            cmbDirectorEmployee = this.FindViewById<SfComboBox>("cmbDirectorEmployee");
            llStatus = this.FindViewById<LinearLayout>("llStatus");
            llSaveDelete = this.FindViewById<LinearLayout>("llSaveDelete");
            llDirectorComment = this.FindViewById<LinearLayout>("llDirectorComment");
            llDelete = this.FindViewById<LinearLayout>("llDelete");
            txeDescription = this.FindViewById<SmartEditText>("txeDescription");
            txeDirectorComment = this.FindViewById<SmartEditText>("txeDirectorComment");
            txeDirectorStatus = this.FindViewById<SmartEditText>("txeDirectorStatus");
            btnDelete = this.FindViewById<Button>("btnDelete");
            btnSave = this.FindViewById<SmartButton>("btnSave");
            dteDate = this.FindViewById<SmartDateEdit>("dteDate");

            // Lets the window shrink when the soft keyboard opens, so the input fields stay
            // reachable.
            this.Window.SetSoftInputMode(SoftInput.AdjustResize);

            otherRequest = this.Intent.GetObject<EmployeeOtherRequest>("EmployeeOtherRequest");
            isEditable = this.Intent.GetObject<bool>("isEditable");
            isNewRequest = this.Intent.GetObject<bool>("isNewRequest");
            
            // Guarded against null because a new request has no entity until LoadData creates one.
            // The director comment panel appears only when a comment text exists.
            if (otherRequest != null && !string.IsNullOrEmpty(otherRequest.DirectorEmployeeComment))
            {
                llDirectorComment.Visibility = ViewStates.Visible;
                txeDirectorComment.Text = otherRequest.DirectorEmployeeComment;
            }

            // Status text and action buttons are mutually exclusive. Only the description field is
            // disabled in read-only mode.
            if (isEditable)
            {
                llStatus.Visibility = ViewStates.Gone;
                llSaveDelete.Visibility = ViewStates.Visible;
                txeDirectorStatus.Visibility = ViewStates.Gone;
            } 
            else
            {
                llStatus.Visibility = ViewStates.Visible;
                llSaveDelete.Visibility = ViewStates.Gone;
                txeDirectorStatus.Visibility = ViewStates.Visible;
                txeDescription.Enabled = false;
            }

            btnDelete.Click += BtnDelete_Click;
            btnSave.Click += BtnSave_Click;

            LoadData();
        }
        #endregion

        #region Protrctd Methods
        /// <summary>
        /// Runs as async void, so every failure is caught here and reported in a dialog. The
        /// loading indicator is always closed in finally, even after an error.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                var data = new List<DepartmentLine>();
                var reason = ApplicationUtils.GetConstant("Reason");

                // Filter text sent to the service so that only department lines with either of
                // these two request types are returned.
                var where = "(RequestType = 'RequestOther' OR RequestType = 'RequestDirector')";

                #region Get Data from WebService 
                // The business logic object is disposed as soon as the fetch completes.
                using (var businessLogic = new HREmployeeMobileBusinessLogic()) 
                {
                    data = await businessLogic.GetDepartmentLines(where);
                }
                #endregion

                #region Control DataBind 
                cmbDirectorEmployee.DropDownItemHeight = 30;
                cmbDirectorEmployee.IndicatorTextSize = 14;
                cmbDirectorEmployee.Watermark = "Сонгоно уу.";
                // The list shows EmployeeName, while SelectedValue carries EmployeePkId, which
                // Save converts to a long director id.
                cmbDirectorEmployee.DisplayMemberPath = "EmployeeName";
                cmbDirectorEmployee.SelectedValuePath = "EmployeePkId";
                cmbDirectorEmployee.DataSource = data;
                cmbDirectorEmployee.ComboBoxMode = ComboBoxMode.Suggest;


                #endregion

                #region DataBind
                // New-request path: the form starts empty with today's date. The entity is created
                // here, so Save sees its PkId value and decides between insert and update.
                if (isEditable && isNewRequest)
                {
                    otherRequest = new EmployeeOtherRequest();

                    llStatus.Visibility = ViewStates.Gone;
                    txeDirectorStatus.Visibility = ViewStates.Gone;
                    llDelete.Visibility = ViewStates.Gone;
                    btnSave.Visibility = ViewStates.Visible;

                    dteDate.EditValue = DateTime.Today;

                    // Preselects the director only when exactly one candidate exists. For example,
                    // one returned line is selected automatically, while two lines leave the
                    // choice to the user.
                    if (data.Count == 1) 
                    {
                        cmbDirectorEmployee.SelectedValue = data.FirstOrDefault().EmployeePkId;
                    }
                }
                else
                {
                    // Covers both editable existing requests and read-only viewing, so the stored
                    // values fill the form.
                    dteDate.EditValue = otherRequest.Date;
                    txeDescription.Text = otherRequest.Description;
                    txeDirectorStatus.Text = otherRequest.DirectorEmployeeStatusName;
                    
                    // Leaves the combo on its watermark when the request has no director id.
                    if (otherRequest.DirectorEmployeePkId != null) 
                    {
                        cmbDirectorEmployee.SelectedValue = otherRequest.DirectorEmployeePkId;
                    }
                }
                #endregion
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
        #endregion

        #region Private Methods
        /// <summary>
        /// The delete work runs inside the callback passed to the confirmation dialog, so nothing
        /// is deleted unless the user confirms. The outer try only covers errors from showing the
        /// dialog.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (var businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            // Deletes by entity name and primary key, using the PkId of the
                            // request currently loaded.
                            await businessLogic.Delete("EmployeeOtherRequest", otherRequest.PkId);
                        }
                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай устгагдлаа.", "Амжилттай.");
                        // Closes the screen only after a successful delete. On an error, the user
                        // stays on the form.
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
        /// Validation runs before the loading indicator appears, so the early returns need no
        /// cleanup.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txeDescription.Text))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Шалтгаанаа бичнэ үү.", "Анхааруулга");
                return;
            }

            // A null SelectedValue means no director has been chosen yet.
            if (cmbDirectorEmployee.SelectedValue == null)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Шууд удирдлага сонгоогүй байна.", "Анхааруулга");
                return;
            }

            try
            {
                string succesMsg = string.Empty;
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Form values are copied before the insert/update branch, so both paths send
                    // the same edited fields.
                    otherRequest.Date = dteDate.DateTime;
                    otherRequest.Description = txeDescription.Text;
                    otherRequest.DirectorEmployeePkId = Convert.ToInt64(cmbDirectorEmployee.SelectedValue);

                    // A PkId of 0 marks a request that has not been stored yet, so it is inserted;
                    // any other value updates the existing record.
                    if (otherRequest.PkId == 0)
                    {
                        // A new record gets a generated key, the current user as owner, a
                        // "Pending" director status and the ADDED entity status.
                        otherRequest.PkId = EntityUtils.CreateNewPkId();
                        otherRequest.EmployeePkId = ApplicationController.CurrentUser.PkId;
                        otherRequest.DirectorEmployeeStatus = "Pending";
                        otherRequest.Status = EntityStatus.ADDED;
                        succesMsg = "Амжилттай илгээгдлээ.";

                        await businessLogic.Insert("EmployeeOtherRequest", otherRequest);

                        var message = string.Format("Танд {0} - {1} -с хүсэлт ирлээ", ApplicationController.CurrentUser.Id, ApplicationController.CurrentUser.Name);
                        // The notification goes only to the selected director and is sent after
                        // the insert. If sending fails, the record is already stored, but the
                        // error dialog shows and the screen stays open.
                        await businessLogic.SendNotification(new List<long>() { otherRequest.DirectorEmployeePkId.Value }, "Бусад хүсэлт", message, "SolmeVik.HREmployeeMobile.iOS;ApproveOtherRequestListViewController", "SolmeVik.HREmployeeMobile;Activities.ApproveOtherRequestActivity");
                    }
                    else
                    {
                        // Marks the entity as MODIFIED so the service treats it as an update of
                        // the existing row.
                        otherRequest.Status = EntityStatus.MODIFIED;
                        succesMsg = "Амжилттай засварлалаа.";

                        await businessLogic.Update("EmployeeOtherRequest", otherRequest);
                    }
                }
                // Shows the success text chosen in the insert or update branch, then closes the
                // screen.
                UserInterfaceUtils.ShowNotificationInfo(this, succesMsg, "Амжилттай.");
                this.Finish();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        #endregion
    }
}
