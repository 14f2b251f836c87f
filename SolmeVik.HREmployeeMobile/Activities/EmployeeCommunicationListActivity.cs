/*
 * Shows the current employee's contact entries and lets the user add or edit them in a pop-up
 * dialog. LoadData fetches the list through HREmployeeMobileBusinessLogic and either fills the
 * grid or shows a placeholder image. Tapping a row or the add button first builds a fresh dialog
 * with GetDialog, then stores the entry being edited in employeeCommunication. Its Status decides
 * whether BtnSave_Click inserts or updates. Every save attempt, whether it succeeds or fails,
 * closes the dialog and reloads the list.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.FloatingActionButton;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using Syncfusion.Android.ComboBox;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Холбоо барих мэдээлэл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeCommunicationListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Replaced with a new list on each LoadData; the adapter is built over whatever list the
        /// last load returned.
        /// </summary>
        private List<EmployeeCommunication> employeeCommunications;
        private EmployeeCommunicationAdapter communicationAdapter;
        /// <summary>
        /// The entry the open dialog is editing: set by SgvData_ItemClick or BtnAdd_Click and read
        /// by BtnSave_Click, so it must be assigned before Save can be pressed.
        /// </summary>
        private EmployeeCommunication employeeCommunication;

        private SmartGridView sgvData;
        private SmartImageView imgNull;
        private SwipeRefreshLayout swipeRefreshLayout1;
        /// <summary>
        /// This and the dialog controls below are reassigned every time GetDialog runs, so they
        /// always refer to the most recently built dialog.
        /// </summary>
        private Dialog dialogCommunication;
        private SmartButton btnSave;
        private SfComboBox cmbCommunicationType;
        private SmartEditText txtValue;
        private Button btnClose;
        private FloatingActionButton btnAdd;

        public EmployeeCommunicationListActivity() : base()
        {
            this.LayoutName = "employee_communication";
        }

        public override void InitControls()
        {
            base.InitControls();

            sgvData = this.FindViewById<SmartGridView>("sgvData");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            swipeRefreshLayout1 = this.FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");
            btnAdd = this.FindViewById<FloatingActionButton>("btnAdd");

            // LoadData is async void and returns at its first await, so the spinner is cleared
            // while the fetch may still be running; the loading overlay from LoadData covers the
            // rest of the wait.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };

            sgvData.ItemClick += SgvData_ItemClick;

            btnAdd.Click += BtnAdd_Click;

            // Keeps the soft keyboard closed when the screen opens, since the list has no text
            // input.
            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                employeeCommunications = new List<EmployeeCommunication>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeCommunications = await businessLogic.GetEmployeeCommunications();
                }

                // With no entries the grid is hidden and imgNull shown; the previous adapter stays
                // attached but is not visible.
                if (employeeCommunications.Count > 0)
                {
                    // A new adapter is created on every successful load instead of updating the
                    // old one in place.
                    communicationAdapter = new EmployeeCommunicationAdapter(this, employeeCommunications);

                    sgvData.Adapter = communicationAdapter;

                    imgNull.Visibility = ViewStates.Gone;
                    sgvData.Visibility = ViewStates.Visible;

                    communicationAdapter.NotifyDataSetChanged();
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvData.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Runs after success and after an error, so the loading overlay never stays open.
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void SgvData_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The tapped row's entity is reused directly; the edits made in the dialog are written
            // onto this same object when saving.
            employeeCommunication = communicationAdapter[e.Position];

            if (employeeCommunication == null)
                return;

            GetDialog();

            // The stored value is kept in PhoneNumber for every communication type, not only phone
            // numbers.
            cmbCommunicationType.SelectedValue = employeeCommunication.CommunicationType;
            txtValue.Text = employeeCommunication.PhoneNumber;

            // Marking the entry MODIFIED sends BtnSave_Click down the Update path.
            employeeCommunication.Status = EntityStatus.MODIFIED;

            dialogCommunication.Show();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            GetDialog();

            // A new entity gets a freshly created PkId, belongs to the logged-in user, and is
            // marked ADDED so that saving calls Insert.
            employeeCommunication = new EmployeeCommunication
            {
                PkId = EntityUtils.CreateNewPkId(),
                EmployeePkId = ApplicationController.CurrentUser.PkId,
                Status = EntityStatus.ADDED
            };

            dialogCommunication.Show();
        }

        private void GetDialog()
        {
            // A new Dialog is built on each call, so handlers attached below belong only to that
            // dialog's controls and do not pile up across openings.
            dialogCommunication = new Dialog(this);

            dialogCommunication.SetContentView(Resource.Layout.employee_communication_dialog);

            cmbCommunicationType = (SfComboBox)dialogCommunication.FindViewById(Resource.Id.cmbCommunicationType);
            txtValue = (SmartEditText)dialogCommunication.FindViewById(Resource.Id.txtValue);

            // With DisplayMemberPath "Name" and SelectedValuePath "Value", the combo shows each
            // Constant's Name, and SelectedValue becomes its Value string, which is what gets
            // saved as CommunicationType.
            List<Constant> constants = ApplicationUtils.GetConstant("CommunicationType");

            cmbCommunicationType.DropDownItemHeight = 30;
            cmbCommunicationType.Watermark = "Сонгоно уу.";
            cmbCommunicationType.DisplayMemberPath = "Name";
            cmbCommunicationType.SelectedValuePath = "Value";
            cmbCommunicationType.DataSource = constants;

            cmbCommunicationType.SelectionChanged += CmbCommunicationType_SelectionChanged;

            btnSave = (SmartButton)dialogCommunication.FindViewById(Resource.Id.btnSave);
            btnClose = (Button)dialogCommunication.FindViewById(Resource.Id.btnClose);

            btnClose.Click += (a, b) =>
            {
                dialogCommunication.Dismiss();
            };

            btnSave.Click += BtnSave_Click;

            // AdjustResize lets the dialog shrink when the keyboard appears; the full-width layout
            // and transparent background leave the look to the dialog's own layout.
            dialogCommunication.Window.SetSoftInputMode(SoftInput.AdjustResize);
            dialogCommunication.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            dialogCommunication.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
        }

        /// <summary>
        /// Picks the keyboard for txtValue from the chosen type's Value. For example, a Value such
        /// as "mobile_number" contains "NUMBER" once upper-cased and gets the phone keypad. NUMBER
        /// is checked before EMAIL, and any other type gets free multi-line text.
        /// </summary>
        private void CmbCommunicationType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null value arrives when the selection is cleared; the input type is then left as
            // it was.
            if (e.Value == null)
                return;

            Constant constant = e.Value as Constant;
            string communicationType = constant.Value;

            if (communicationType.ToUpper().Contains("NUMBER"))
            {
                txtValue.InputType = InputTypes.ClassPhone;
            }
            else if (communicationType.ToUpper().Contains("EMAIL"))
            {
                txtValue.InputType = InputTypes.TextVariationEmailAddress;
            }
            else
            {
                txtValue.InputType = InputTypes.ClassText | InputTypes.TextFlagMultiLine;
            }
        }

        /// <summary>
        /// Validation comes first: without a type or with empty text, a warning is shown, nothing
        /// is saved, and the dialog stays open.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            if (cmbCommunicationType.SelectedValue == null)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Холбоо барих төрөл сонгоно уу!", "Анхааруулга");
                return;
            }
            else if (string.IsNullOrEmpty(txtValue.Text))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Холбоо барих мэдээлэлээ оруулна уу!", "Анхааруулга");
                return;
            }
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The dialog values are copied onto employeeCommunication only now, so closing
                    // the dialog without saving leaves the entity's type and value untouched.
                    employeeCommunication.CommunicationType = cmbCommunicationType.SelectedValue.ToString();
                    employeeCommunication.PhoneNumber = txtValue.Text;

                    if (employeeCommunication.Status == EntityStatus.ADDED)
                        await businessLogic.Insert("EmployeeCommunication", employeeCommunication);
                    else
                        await businessLogic.Update("EmployeeCommunication", employeeCommunication);
                }

                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгалалаа", "Амжилттай.");
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
            }

            // Reached after both success and failure, so a failed save also closes the dialog and
            // the reload replaces the list with the stored data.
            dialogCommunication.Dismiss();

            LoadData();
        }
    }
}
