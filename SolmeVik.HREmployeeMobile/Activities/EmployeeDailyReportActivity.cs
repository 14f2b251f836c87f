/*
 * Shows one daily report document for the current employee, lets the user create or edit it, and
 * lets them delete it. The overrides plug into the DocumentActivity base. PrepareDataSource
 * registers an empty report under "EmployeeDailyReport", SetModel replaces it with a deserialized
 * one, FillControls copies it into the form and FillModel copies the form back. The "isEditable"
 * intent extra switches the screen between edit and read-only. Save validates, awaits Save and
 * closes the screen, while delete asks for confirmation first.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Өдрийн тайлан", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeDailyReportActivity : DocumentActivity
    {
        private EmployeeDailyReport dailyReport;
        private SmartDateEdit dteDocumentDate;
        private SmartEditText txtDescription;
        private SmartButton btnSave;
        private Button btnDelete;
        private LinearLayout llDelete, llSaveDelete;
        /// <summary>
        /// Expected to hold "Y" or "N" from the intent; any other value, null included, leaves the
        /// layout's default visibility and enabled state untouched.
        /// </summary>
        private string isEditable = "";

        public EmployeeDailyReportActivity()
        {
            // DocumentType is also copied into the model in FillModel and passed to
            // DeleteDocument, so all three must agree on "DailyReport".
            this.LayoutName = "daily_report_line";
            this.DocumentType = "DailyReport";
        }

        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            // Registers a placeholder under the same key that SetModel replaces and that
            // FillControls and FillModel read.
            Models.Add("EmployeeDailyReport", new EmployeeDailyReport());
        }

        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "EmployeeDailyReport")
            {
                // Expects a List<object> whose first element's string is the report JSON; only
                // that element is used, an empty list throws, and a non-list gives null and then
                // throws.
                Models[modelName] = JsonConvert.DeserializeObject<EmployeeDailyReport>((model as System.Collections.Generic.List<object>)[0].ToString());
            }
            else
                base.SetModel(modelName, model);
        }

        public override void InitControls()
        {
            base.InitControls();
            llDelete = this.FindViewById<LinearLayout>("llDelete");
            llSaveDelete = this.FindViewById<LinearLayout>("llSaveDelete");
            dteDocumentDate = this.FindViewById<SmartDateEdit>("dteDocumentDate");
            txtDescription = this.FindViewById<SmartEditText>("txtDescription");            
            btnDelete = this.FindViewById<Button>("btnDelete");
            btnSave = this.FindViewById<SmartButton>("btnSave");
            //Keyboard focus
            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            // "Y" reveals the delete row and the save button, while "N" disables input and hides
            // the whole save/delete container.
            isEditable = this.Intent.GetObject<string>("isEditable");
            if (isEditable == "Y")
            {
                llDelete.Visibility = ViewStates.Visible;
                btnSave.Visibility = ViewStates.Visible;//btn save
                btnSave.Text = "Хадгалах";//btn text
            }
            else if (isEditable == "N")
            {
                dteDocumentDate.Enabled = false;
                txtDescription.Enabled = false;
                txtDescription.Enabled = false;
                llSaveDelete.Visibility = ViewStates.Gone;
            }


            // Handlers are attached once here, so InitControls must not run twice or each click
            // would fire twice.
            btnDelete.Click += BtnDelete_Click;
            btnSave.Click += BtnSave_Click;//btnsave

        }

        public override void ClearControls()
        {
            try
            {
                this.dailyReport = new EmployeeDailyReport();
                // Resets the form for a new entry: delete is hidden and the date defaults to now.
                llDelete.Visibility = ViewStates.Gone;
                this.dteDocumentDate.EditValue = System.DateTime.Now;
                this.btnSave.Text = "Хадгалах";
                this.txtDescription.Text = string.Empty;

                base.ClearControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void FillControls()
        {
            try
            {
                ActionInProgress = true;
                dailyReport = (EmployeeDailyReport)Models["EmployeeDailyReport"];
                // Copies the header values into the base properties so the base class and
                // FillModel see the loaded number and description.
                DocumentDate = dailyReport.DocumentDate;
                DocumentNumber = dailyReport.DocumentNumber;
                DocumentDesc = dailyReport.DocumentDesc;
                dteDocumentDate.EditValue = DocumentDate;
                txtDescription.Text = dailyReport.Description;
                ActionInProgress = false;
                base.FillControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        public override bool ValidateControls()
        {
            // The base result is kept, so an empty description can only turn it false, never turn
            // a base failure true.
            bool returnValue = base.ValidateControls();
            if (string.IsNullOrEmpty(txtDescription.Text))
            {
                returnValue = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Тайлангаа бичнэ үү.", "Анхааруулга");
            }

            return returnValue;
        }

        public override void FillModel()
        {
            try
            {
                base.FillModel();
                Document document = (Document)Models["Document"];
                dailyReport = (EmployeeDailyReport)Models["EmployeeDailyReport"];

                dailyReport.DocumentPkId = PkId;
                // The date comes from the control, not from the DocumentDate property, so edits to
                // the date field are saved.
                dailyReport.DocumentDate = this.dteDocumentDate.DateTime;
                dailyReport.DocumentNumber = DocumentNumber;
                dailyReport.DocumentType = DocumentType;
                dailyReport.DocumentDesc = DocumentDesc;

                dailyReport.Description = this.txtDescription.Text;
                // The employee is always the logged-in user, whatever report was loaded.
                dailyReport.EmployeePkId = ApplicationController.CurrentUser.PkId;
                // ADD mode marks the entity as new; every other mode marks it modified.
                dailyReport.Status = EntryMode == EntryMode.ADD ? EntityStatus.ADDED : EntityStatus.MODIFIED;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// This is an async void handler, so all errors must be caught here. The screen closes only
        /// when validation passes and Save completes without throwing.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateControls())
                {
                    await Save();
                    this.Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The delete runs only in the confirm callback. It deletes by PkId and
                // DocumentType, notifies the user and closes the screen. The finally block hides
                // the loader even when deletion fails, and on failure the screen stays open.
                UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        using (DocumentBusinessLogic businessLogic = new DocumentBusinessLogic())
                        {
                            await businessLogic.DeleteDocument(PkId, DocumentType);
                            UserInterfaceUtils.ShowNotificationInfo(this, string.Format("Амжилттай устгагдлаа."), "Амжилттай.");
                        }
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
                // Catches errors from showing the dialog itself; errors inside the callback are
                // handled by the inner catch.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

    
    }
}
