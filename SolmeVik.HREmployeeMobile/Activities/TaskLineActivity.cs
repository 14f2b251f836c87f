/*
 * Edits a single director task document: it assigns the task to an employee or a team and records
 * a date range, a description, a goal, a status, an importance level, a rating and a voice
 * recording. InitControls reads the intent extras that set team or employee mode, editability and
 * whether the viewer is a non-director. LoadInfo then binds the combo boxes and either limits the
 * lookups to the director's departments or locks the form. The Filled handlers load the Employee
 * and Team entities that FillModel later reads. After a new task is saved, a notification goes to
 * the chosen employee or to every member of the chosen team.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using System;
using SolmeVik.FENVOTRO.Application;
using System.Collections.Generic;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common;
using Syncfusion.Android.ComboBox;
using SolmeVik.Droid.UI;
using System.Linq;
using Android.Views;
using System.Threading.Tasks;
using Com.Syncfusion.Rating;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Үүрэг даалгавар", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TaskLineActivity : DocumentActivity
    {
        /// <summary>
        /// Departments returned for the current director. LoadInfo turns their PkIds into the IN
        /// criteria for both lookups; the list stays empty when isNotDirector is true.
        /// </summary>
        private List<Department> directorDepartments;
        private DirectorTask directorTask;
        /// <summary>
        /// Loaded by the Filled handlers. FillModel reads OrganizationPkId from it, and also
        /// DepartmentPkId when not in team mode. In team mode CdeTeam_Filled fills it with the
        /// current user's own Employee record.
        /// </summary>
        private Employee employee; 
        /// <summary>
        /// Set by CdeTeam_Filled; in team mode FillModel takes the task's DepartmentPkId from it.
        /// </summary>
        private Team team;
        private bool isEditable;
        private bool isTeam;
        /// <summary>
        /// When employeePkId or teamPkId is non-zero, LoadInfo preselects that lookup for
        /// directors.
        /// </summary>
        private long employeePkId;
        private long teamPkId;
        /// <summary>
        /// When non-zero, FillControls shows this employee instead of the task's assignee. For
        /// non-directors, LoadInfo also restricts the employee lookup to this one PkId.
        /// </summary>
        private long directorEmployeePkId;
        /// <summary>
        /// When true, LoadInfo skips the department query and disables the inputs, and InitControls
        /// ignores isTeam for the lookup layout.
        /// </summary>
        private bool isNotDirector;
        private CodeEdit cdeEmployee;
        private CodeEdit cdeTeam;
        private SmartDateFilter dteDate;
        private SmartEditText txtDescription;
        private SmartEditText txtPerformanceDate;
        private SmartEditText txtPerformance;
        private SmartEditText txtGoal;
        private SmartEditText txtDesc;
        private SfComboBox cmbStatus;
        private SfComboBox cmbTaskRate;
        private SmartTextView txtPerformanceTitle;
        private SmartTextView txtRateTitle;
        private SmartTextView txtEmployeeTitle;
        private SmartTextView txtDescTitle;

        private SmartButton btnSave;
        private LinearLayout llPerformance;
        private LinearLayout llDelete;
        private LinearLayout llSaveDelete;
        private LinearLayout llMain;
        private SfRating sfRating;
        private Button btnDelete;
        private SmartVoiceRecorder voiceRecorder;

        /// <summary>
        /// DocumentType is copied into the model by FillModel and passed to DeleteDocument, so it
        /// must match the document type the backend stores.
        /// </summary>
        public TaskLineActivity()
        {
            this.LayoutName = "task_line";
            this.DocumentType = "DirectorTask";
        }

        /// <summary>
        /// Registers an empty DirectorTask under the "DirectorTask" key. SetModel, FillControls and
        /// FillModel all read or replace the model through this same key.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();

            this.Models.Add("DirectorTask", new DirectorTask());
        }

        /// <summary>
        /// The DirectorTask payload arrives as a list whose first element's string form is JSON,
        /// which is deserialized into a new DirectorTask. An empty list throws at index 0. Every
        /// other model name is handled by the base class.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            switch (modelName)
            {
                case "DirectorTask":
                    this.Models[modelName] = Newtonsoft.Json.JsonConvert.DeserializeObject<DirectorTask>((model as List<object>)[0].ToString());
                    break;
                default:
                    base.SetModel(modelName, model);
                    break;
            }
        }

        /// <summary>
        /// Views are looked up first so that the extras read below can toggle them. Event handlers
        /// are attached once, at the end.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            this.cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            this.cdeTeam = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeTeam");
            this.dteDate = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dteDate");
            this.txtDescription = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDescription");
            this.txtGoal = ResourcesUtils.FindViewById<SmartEditText>(this, "txtGoal");
            this.cmbStatus = ResourcesUtils.FindViewById<SfComboBox>(this, "cmbStatus");
            this.cmbTaskRate = ResourcesUtils.FindViewById<SfComboBox>(this, "cmbTaskRate");
            this.txtPerformanceTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPerformanceTitle");
            this.txtEmployeeTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtEmployeeTitle");
            this.txtRateTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtRateTitle");
            this.txtDescTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtDescTitle");
            this.txtPerformanceDate = ResourcesUtils.FindViewById<SmartEditText>(this, "txtPerformanceDate");
            this.txtPerformance = ResourcesUtils.FindViewById<SmartEditText>(this, "txtPerformance");
            this.txtDesc = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDesc");
            this.llPerformance = ResourcesUtils.FindViewById<LinearLayout>(this, "llPerformance");
            this.llDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llDelete");
            this.llMain = ResourcesUtils.FindViewById<LinearLayout>(this, "llMain");
            this.llSaveDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llSaveDelete");
            this.sfRating = ResourcesUtils.FindViewById<SfRating>(this, "sfRating");
            this.voiceRecorder = ResourcesUtils.FindViewById<SmartVoiceRecorder>(this, "voiceRecorder");
            // The performance date and value only display what the model holds, so they are never
            // editable here.
            this.txtPerformanceDate.Enabled = false;
            this.txtPerformance.Enabled = false;
            this.btnDelete = ResourcesUtils.FindViewById<Button>(this, "btnDelete");
            this.btnSave = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");
            this.Window.SetSoftInputMode(SoftInput.AdjustResize);

            this.isEditable = this.Intent.GetObject<bool>("isEditable");
            this.employeePkId = this.Intent.GetObject<long>("employeePkId");
            this.teamPkId = this.Intent.GetObject<long>("teamPkId");
            this.directorEmployeePkId = this.Intent.GetObject<long>("directorEmployeePkId");
            this.isNotDirector = this.Intent.GetObject<bool>("isNotDirector");
            this.isTeam = this.Intent.GetObject<bool>("isTeam");

            // Team mode applies only when isTeam is set and the viewer is a director. For example,
            // isTeam=true with isNotDirector=true still shows the employee lookup.
            if (this.isTeam && !this.isNotDirector)
            {
                this.txtEmployeeTitle.Text = "Баг";
                this.cdeEmployee.Visibility = ViewStates.Gone;
                this.cdeTeam.Visibility = ViewStates.Visible;
            }
            else
            {
                this.txtEmployeeTitle.Text = "Ажилтан";
                this.cdeEmployee.Visibility = ViewStates.Visible;
                this.cdeTeam.Visibility = ViewStates.Gone;
            }

            // In read-only mode the inputs are disabled and the save/delete row is hidden. A
            // drop-down item height of 0 leaves the combo boxes with no visible choices.
            if (this.isEditable)
            {
                this.llDelete.Visibility = ViewStates.Visible;
                this.voiceRecorder.IsEditable = true;
                this.btnSave.Visibility = ViewStates.Visible;
                this.btnSave.Text = "Хадгалах";
            }
            else
            {
                this.voiceRecorder.IsEditable = false;
                this.cdeTeam.Enabled = false;
                this.cdeEmployee.Enabled = false;
                this.dteDate.Enabled = false;
                this.txtDescription.Enabled = false;
                this.txtGoal.Enabled = false;
                sfRating.ReadOnly = true;
                this.cmbStatus.DropDownItemHeight = 0;
                this.cmbTaskRate.DropDownItemHeight = 0;
                this.llSaveDelete.Visibility = ViewStates.Gone;
            }
            // Sets the lookup id that each code edit uses; the Criteria strings set in LoadInfo
            // then filter that lookup.
            this.cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            this.cdeTeam.SolmeVik.CodeEditId = "MobileTeam";
            this.btnDelete.Click += new EventHandler(btnDelete_Click);
            this.btnSave.Click += new EventHandler(this.BtnSave_Click);
            this.cdeEmployee.Filled += new EventHandler(this.CdeEmployee_Filled);
            this.cdeTeam.Filled += new EventHandler(this.CdeTeam_Filled);
        }
        /// <summary>
        /// The recorder is released before base.OnDestroy runs.
        /// </summary>
        protected override void OnDestroy()
        {
            if (this.voiceRecorder != null)
            {
                this.voiceRecorder.OnDestroyed();
            }
            base.OnDestroy();
        }



        /// <summary>
        /// async void, so the caller resumes before the reset finishes. LoadInfo is awaited first
        /// so the combo boxes have their data sources before the defaults "Pending" and "1" are
        /// selected. Errors are shown to the user and not rethrown.
        /// </summary>
        public async override void ClearControls()
        {
            try
            {
                await this.LoadInfo();
                // This resets only the field; FillModel reads the task from
                // Models["DirectorTask"], not from this field.
                this.directorTask = new DirectorTask();
                this.llDelete.Visibility = ViewStates.Gone;
                this.btnSave.Text = "Хадгалах";
                this.cdeEmployee.Clear();
                this.voiceRecorder.Clear();
                this.cdeTeam.Clear();
                this.txtDescription.Text = String.Empty;
                this.txtGoal.Text = string.Empty;
                this.txtPerformance.Text = String.Empty;
                this.txtPerformanceDate.Text = String.Empty;
                sfRating.Value = 0;
                this.txtPerformanceTitle.Visibility = ViewStates.Gone;
                this.llPerformance.Visibility = ViewStates.Gone;
                this.txtRateTitle.Visibility = ViewStates.Gone;
                this.sfRating.Visibility = ViewStates.Gone;
                this.txtDesc.Text = String.Empty;
                // The chained assignment hides both the employee description and its title.
                this.txtDesc.Visibility = txtDescTitle.Visibility = ViewStates.Gone;
                this.cmbStatus.SelectedValue = "Pending";
                this.cmbTaskRate.SelectedValue = "1";

                base.ClearControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Copies the DirectorTask model into the controls. ActionInProgress is held true during
        /// the copy and cleared before LoadInfo runs; LoadInfo is awaited before base.FillControls.
        /// </summary>
        protected async override void FillControls()
        {
            try
            {
                this.ActionInProgress = true;
                this.directorTask = (DirectorTask)this.Models["DirectorTask"];
                this.DocumentDate = this.directorTask.DocumentDate;
                this.DocumentNumber = this.directorTask.DocumentNumber;
                this.DocumentDesc = this.directorTask.DocumentDesc;

                // The assignee shown is chosen in this order: directorEmployeePkId if non-zero,
                // else the task's EmployeePkId if greater than 0, else its TeamPkId. A null
                // EmployeePkId compares as not greater than 0, so it falls through to the team
                // branch.
                if (this.directorEmployeePkId != 0)
                {
                    this.cdeEmployee.FillByPkId(this.directorEmployeePkId);
                }
                else
                {
                    if (this.directorTask.EmployeePkId > 0)
                    {
                        this.cdeEmployee.FillByPkId(this.directorTask.EmployeePkId.Value);
                    }
                    else
                    {
                        this.cdeTeam.FillByPkId(this.directorTask.TeamPkId.Value);
                    }
                }

                this.dteDate.BeginDate = this.directorTask.BeginDate;
                this.dteDate.EndDate = this.directorTask.EndDate;
                this.txtDescription.Text = this.directorTask.TaskDescription;
                this.txtGoal.Text = directorTask.Goal;
                this.cmbStatus.SelectedValue = this.directorTask.TaskStatus;
                this.cmbTaskRate.SelectedValue = this.directorTask.TaskLevel;
                
                // The task's performance date, formatted with "/" as the custom format's date
                // separator (the culture's separator), or empty when it has no value.
                this.txtPerformanceDate.Text = (!this.directorTask.TaskPerformanceDate.HasValue) ? string.Empty : string.Format("{0:yyyy/MM/dd}", this.directorTask.TaskPerformanceDate);
                this.txtPerformance.Text = this.directorTask.TaskPerformance.ToString();
                sfRating.Value = this.directorTask.DirectorRate;
                // The employee description and its title become visible only when there is text;
                // otherwise they keep their current visibility.
                if (!String.IsNullOrEmpty(this.directorTask.EmployeeDescription))
                {
                    txtDesc.Visibility = txtDescTitle.Visibility = ViewStates.Visible;
                    this.txtDesc.Text = this.directorTask.EmployeeDescription;
                }

                this.voiceRecorder.FillData(this.directorTask.TaskVoice);
                this.ActionInProgress = false;
                await this.LoadInfo();
                base.FillControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Starts from the base result and runs the checks in order, so only the first failure is
        /// shown. For example, with no employee selected and an empty description, only the
        /// employee warning appears. The description may be empty when a voice recording exists.
        /// </summary>
        public override bool ValidateControls()
        {
            bool b = base.ValidateControls();

            if (!this.isTeam && this.cdeEmployee.PkId == 0)
            {
                b = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Ажилтан сонгоно уу.", "Анхааруулга");
            }
            else if (this.isTeam && this.cdeTeam.PkId == 0)
            {
                b = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Баг сонгоно уу.", "Анхааруулга");
            }
            else if (String.IsNullOrEmpty(this.txtDescription.Text) && this.voiceRecorder.GetData() == null)
            {
                b = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Үүрэг даалгавараа оруулна уу!", "Анхааруулга");
            }
            else if (this.cmbTaskRate.SelectedValue == null)
            {
                b = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Чухлын зэрэг хоосон байна.", "Анхааруулга");
            }

            return b;
        }

        /// <summary>
        /// base.FillModel runs first, then the task is rebuilt from the controls. The department
        /// comes from the employee for an individual task and from the team in team mode. Both
        /// lookup PkIds are written, so the unused one stores whatever GetPkId returns for an empty
        /// lookup. Exceptions are shown and not rethrown.
        /// </summary>
        public override void FillModel()
        {
            try
            {
                base.FillModel();

                Document document = (Document)this.Models["Document"];
                this.directorTask = (DirectorTask)this.Models["DirectorTask"];
                this.directorTask.DocumentPkId = this.PkId;
                this.directorTask.DocumentDate = this.DocumentDate;
                this.directorTask.DocumentNumber = this.DocumentNumber;
                this.directorTask.DocumentType = this.DocumentType;

                this.directorTask.OrganizationPkId = this.employee.OrganizationPkId.Value;

                if (!this.isTeam)
                {
                    this.directorTask.DepartmentPkId = this.employee.DepartmentPkId.Value;
                }
                else
                {
                    this.directorTask.DepartmentPkId = this.team.DepartmentPkId;
                }

                this.directorTask.EmployeePkId = this.cdeEmployee.GetPkId();

                this.directorTask.TeamPkId = this.cdeTeam.GetPkId();
                this.directorTask.TaskDescription = this.txtDescription.Text;
                this.directorTask.Goal = this.txtGoal.Text;
                // SelectedValue holds the constant's Value field, for example "1", which converts
                // to 1.
                this.directorTask.TaskLevel = Convert.ToInt16(this.cmbTaskRate.SelectedValue);
                this.directorTask.BeginDate = this.dteDate.BeginDate;
                this.directorTask.EndDate = this.dteDate.EndDate;
                this.directorTask.TaskPerformanceDate = this.directorTask.TaskPerformanceDate;
                this.directorTask.TaskPerformance = this.directorTask.TaskPerformance;
                this.directorTask.TaskStatus = this.cmbStatus.SelectedValue.ToString();
                // The director is always recorded as the current user, whatever was shown in the
                // lookup.
                this.directorTask.DirectorEmployeePkId = ApplicationController.CurrentUser.PkId;
                // Convert.ToInt16 rounds a fractional rating to the nearest whole number, with
                // halves going to even: 2.5 becomes 2 and 3.5 becomes 4.
                this.directorTask.DirectorRate =Convert.ToInt16(this.sfRating.Value);
                this.directorTask.EmployeeDescription = this.txtDesc.Text;
                this.directorTask.TaskVoice = voiceRecorder.GetData();
                // Status is ADDED for a new entry and MODIFIED otherwise.
                this.directorTask.Status = this.EntryMode == EntryMode.New ? EntityStatus.ADDED : EntityStatus.MODIFIED;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }


        /// <summary>
        /// The lookups and combo sources are prepared before base.LoadData continues.
        /// </summary>
        protected override async void LoadData()
        {
            await this.LoadInfo();
            base.LoadData();
        }

        public async Task LoadInfo()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // The list is reset on every call, so for non-directors it stays empty.
                directorDepartments = new List<Department>();
                using (HREmployeeMobileBusinessLogic bl = new HREmployeeMobileBusinessLogic())
                {
                    if (!this.isNotDirector)
                    {
                        this.directorDepartments = await bl.GetDirectorDepartments();

                    }
                }
                // With DisplayMemberPath "Name" and SelectedValuePath "Value", SelectedValue holds
                // the constant's Value. The defaults set in ClearControls and the conversions in
                // FillModel rely on this.
                var lstStatus = ApplicationUtils.GetConstant("DirectorTaskStatus");
                // The height is set back to 30 on every call; the non-director branch below sets
                // it to 0 again.
                this.cmbStatus.DropDownItemHeight = 30;
                this.cmbStatus.Watermark = "Сонгоно уу.";
                this.cmbStatus.DisplayMemberPath = "Name";
                this.cmbStatus.SelectedValuePath = "Value";
                this.cmbStatus.DataSource = lstStatus;

                var lstRate = ApplicationUtils.GetConstant("DirectorTaskType");
                this.cmbTaskRate.DropDownItemHeight = 30;
                this.cmbTaskRate.Watermark = "Сонгоно уу.";
                this.cmbTaskRate.DisplayMemberPath = "Name";
                this.cmbTaskRate.SelectedValuePath = "Value";
                this.cmbTaskRate.DataSource = lstRate;
                
                if (!this.isNotDirector)
                {
                    string strEmployeeDepartmentPkIds = string.Empty;

                    // Builds a comma-separated list of quoted PkIds. Departments 5 and 7 give
                    // "'5', '7'", so the team criteria becomes "DepartmentPkId IN ('5', '7')".
                    foreach (Department department in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(strEmployeeDepartmentPkIds))
                        {
                            strEmployeeDepartmentPkIds = string.Format("{0}, '{1}'", strEmployeeDepartmentPkIds, department.PkId);
                        }
                        else
                        {
                            strEmployeeDepartmentPkIds = string.Format("'{0}'", department.PkId.ToString());
                        }
                    }
                    this.cdeTeam.SolmeVik.Criteria = "DepartmentPkId IN (" + strEmployeeDepartmentPkIds + ")";
                    // The employee lookup also excludes employees whose EmployeeState is
                    // 'Reclusion'.
                    this.cdeEmployee.SolmeVik.Criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + strEmployeeDepartmentPkIds + ")";
                    if (this.employeePkId != 0)
                    {
                        this.cdeEmployee.FillByPkId(employeePkId);
                    }
                    if (this.teamPkId != 0)
                    {
                        this.cdeTeam.FillByPkId(teamPkId);
                    }
                }
                else
                {
                    // Non-directors get a locked form. The employee field is retitled and its
                    // lookup narrowed to the single directorEmployeePkId.
                    this.voiceRecorder.IsEditable = false;
                    this.cdeEmployee.Enabled = false;
                    this.cdeTeam.Enabled = false;
                    this.dteDate.Enabled = false;
                    this.dteDate.Clickable = false;
                    this.txtDescription.Enabled = false;
                    this.txtGoal.Enabled = false;
                    this.cmbStatus.DropDownItemHeight = 0;
                    this.cmbTaskRate.DropDownItemHeight = 0;
                    sfRating.ReadOnly = true;
                    this.llMain.FocusableInTouchMode = false;
                    this.txtEmployeeTitle.Text = "Шууд удирдлага";
                    this.cdeEmployee.SolmeVik.Criteria ="PkId =" + this.directorEmployeePkId.ToString();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // The loading indicator is closed whether the load succeeds or fails.
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// The task is saved only when validation passes, then the activity finishes. A
        /// notification is sent only for a new entry. If Save or the notification throws, the error
        /// is shown and the activity stays open.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                if (this.ValidateControls())
                {
                    await this.Save();
                    using (HREmployeeMobileBusinessLogic bl = new HREmployeeMobileBusinessLogic())
                    {
                        if (this.EntryMode == SolmeVik.FENVOTRO.Common.EntryMode.New)
                        {
                            List<long> employeePkIds = new List<long>();
                            string strBody = string.Empty;

                            // A filled employee lookup means a single recipient. Otherwise the
                            // recipients are the EmployeePkIds of every EmployeeTeamConfig row for
                            // the selected team. The last two arguments name the iOS view
                            // controller and the Android activity to open, each written as
                            // "assembly;type".
                            if(this.cdeEmployee.GetPkId()!=null)
                            {
                               strBody = string.Format("Танд {0} - {1} -с үүрэг даалгавар ирлээ", ApplicationController.CurrentUser.Id, ApplicationController.CurrentUser.Name);
                            employeePkIds.Add(this.cdeEmployee.PkId);
                            await bl.SendNotification(employeePkIds, "Миний үүрэг даалгавар", strBody, "SolmeVik.HREmployeeMobile.iOS;EmployeeTaskListViewController", "SolmeVik.HREmployeeMobile;Activities.EmployeeTaskListActivity");
                            }
                            else                                                                
                            {
                                strBody = string.Format("Танай {0} багт {1} - {2} -с үүрэг даалгавар ирлээ", this.cdeTeam.GetName(), ApplicationController.CurrentUser.Id, ApplicationController.CurrentUser.Name);
                                
                                var employees = await bl.GetAll<EmployeeTeamConfig>("TeamPkId = " + this.cdeTeam.PkId.ToString(), "EmployeePkId");
                                employeePkIds.AddRange(employees.Select(a => a.EmployeePkId).ToList());

                                await bl.SendNotification(employeePkIds, "Багийн үүрэг даалгавар", strBody, "SolmeVik.HREmployeeMobile.iOS;TeamTaskListViewController", "SolmeVik.HREmployeeMobile;Activities.TeamTaskListActivity");
                            }
                        }
                        
                    }
                    this.Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Fetches the selected Employee so FillModel can read its organization and department; the
        /// entity becomes null if the result is not an Employee.
        /// </summary>
        private async void CdeEmployee_Filled(object sender, EventArgs e)
        {
            try
            {
                if (this.cdeEmployee.GetPkId() != null)
                {
                    using (var businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        var obj = await businessLogic.GetByPkId("Employee", cdeEmployee.GetPkId().Value);
                        this.employee = obj as Employee;
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Fetches the selected Team, then the current user's Employee record, which replaces any
        /// employee loaded by CdeEmployee_Filled.
        /// </summary>
        private async void CdeTeam_Filled(object sender, EventArgs e)
        {
            try
            {
                if (this.cdeTeam.GetPkId() != null)
                {
                    using (var businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        var obj = await businessLogic.GetByPkId("Team", cdeTeam.GetPkId().Value);
                        this.team = obj as Team;
                        var obje = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
                        this.employee = obje as Employee;
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Asks for confirmation first. The async callback deletes the document by PkId and
        /// DocumentType, then closes the activity only after the deletion succeeds. Errors inside
        /// the callback are shown there, and the loading indicator is closed in every case.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        using (DocumentBusinessLogic _documentBl = new DocumentBusinessLogic())
                        {
                            await _documentBl.DeleteDocument(this.PkId, this.DocumentType);
                            UserInterfaceUtils.ShowNotificationInfo(this, string.Format("Амжилттай устгагдлаа."), "Амжилттай.");

                        }
                        this.Finish();
                    }
                    catch (Exception exc)
                    {
                        UserInterfaceUtils.ShowError(this, exc,"Алдаа");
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
    }
}
