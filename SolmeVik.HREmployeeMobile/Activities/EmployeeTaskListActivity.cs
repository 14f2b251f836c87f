/*
 * Shows one employee's tasks for a chosen year and status: the signed-in user's own tasks, or
 * those of an employee they direct. In director mode the screen is opened with a "DirectorTask"
 * intent extra or the user picks someone else in the employee picker. InitControls reads the
 * intent, wires the views and starts LoadDirectorData, which limits the picker to the user's
 * departments. OnResume calls LoadTagData, which loads the year tags and status counts and then
 * calls LoadTaskData to fill the list. These methods share year, taskStatus, isDirector and
 * directorEmployeePkId. A long press lets an employee rate and re-status a task, then reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Google.Android.Material.FloatingActionButton;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Android.ComboBox;
using Math = System.Math;


namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Locks the screen to portrait; the label is the default title, which CdeEmployee_Filled and
    /// InitControls may replace.
    /// </summary>
    [global::Android.App.ActivityAttribute(Label = "Миний үүрэг даалгавар", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EmployeeTaskListActivity : BaseAppCompatActivity
    {
        private SmartGridView sgvTask;
        private LinearLayout llPending, llPreparing, llCompleted, llCancelled, llAll, llYear;
        private SmartTextView txtPending, txtPreparing, txtCompleted, txtCancelled, txtAll, txtAverageValue;
        private GridView gvYearTag;
        private SmartImageView imgNull;
        private FloatingActionButton btnAdd;
        /// <summary>
        /// Set only when the intent carries a "DirectorTask" extra; while non-null the screen stays
        /// in director mode for that task's employee and the add button is shown.
        /// </summary>
        private DirectorTaskModel directorTask;
        /// <summary>
        /// The task last long-pressed; BtnSave_Click changes and saves this instance.
        /// </summary>
        private DirectorTask selectedTask;
        private List<DirectorTask> employeeTasks;
        /// <summary>
        /// yearTagModel backs the year grid, and positions in that grid index into it; statusCount
        /// holds per-status totals for the selected year.
        /// </summary>
        private List<TagModel> yearTagModel, statusCount;
        private EmployeeTaskListAdapter employeeTaskAdapter;
        /// <summary>
        /// Zero in own-task mode and the current user's PkId in director mode; passed to every tag
        /// and task query.
        /// </summary>
        private long directorEmployeePkId;
        /// <summary>
        /// Zero means no year has been chosen yet, so LoadTagData picks a default; otherwise it is
        /// the year used for counts and tasks.
        /// </summary>
        private short year;
        private Dialog dialogPerformance;
        private Button btnClose;
        private SmartButton btnSave;
        private SfComboBox cmbStatus;
        private SmartEditText txtPerformance, txtDesc;
        private CodeEdit cdeEmployee;
        /// <summary>
        /// Reads the picker's selection and falls back to 0 when nothing is filled, which
        /// LoadTagData treats as "nothing to load".
        /// </summary>
        private long EmployeePkId
        {
            get { return cdeEmployee.GetPkId() ?? 0; }
            set { cdeEmployee.PkId = value; }
        }
        /// <summary>
        /// Starts as "Pending" to match the Pending tile highlighted in InitControls; an empty
        /// string means all statuses.
        /// </summary>
        private string taskStatus = "Pending";
        /// <summary>
        /// A "Y"/"N" string flag that goes to GetEmployeeTasks and onto every loaded task, and that
        /// decides the click and long-press behaviour.
        /// </summary>
        private string isDirector = "N";
        private CardView llFilter, footerView;


        public EmployeeTaskListActivity()
        {
            LayoutName = "employee_task_list";
        }

        public override void InitControls()
        {
            base.InitControls();
            sgvTask = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvTask");
            llYear = ResourcesUtils.FindViewById<LinearLayout>(this, "llYear");
            llPending = ResourcesUtils.FindViewById<LinearLayout>(this, "llPending");
            llPreparing = ResourcesUtils.FindViewById<LinearLayout>(this, "llPreparing");
            llCompleted = ResourcesUtils.FindViewById<LinearLayout>(this, "llCompleted");
            llCancelled = ResourcesUtils.FindViewById<LinearLayout>(this, "llCancelled");
            txtPending = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPending");
            txtPreparing = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPreparing");
            txtCompleted = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCompleted");
            txtCancelled = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCancelled");
            txtAverageValue = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAverageValue");
            txtAll = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAll");
            llAll = ResourcesUtils.FindViewById<LinearLayout>(this, "llAll");
            gvYearTag = ResourcesUtils.FindViewById<GridView>(this, "gvYearTag");
            btnAdd = ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnAdd");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");
            footerView = ResourcesUtils.FindViewById<CardView>(this, "footerView");

            // Keeps the keyboard from opening on entry even though the employee picker is an
            // input.
            this.Window.SetSoftInputMode(SoftInput.StateHidden);
            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            // In director mode the current user becomes the director and the picker is filled with
            // the task's employee. The year comes from the intent, so LoadTagData keeps it rather
            // than choosing a default.
            directorTask = IntentExtension.GetObject<DirectorTaskModel>(Intent, "DirectorTask");
            if (directorTask != null)
            {
                directorEmployeePkId = ApplicationController.CurrentUser.PkId;
                isDirector = "Y";
                cdeEmployee.FillByPkId((long)directorTask.EmployeePkId);
                Title = directorTask.EmployeeName;
                btnAdd.Visibility = ViewStates.Visible;
                year = IntentExtension.GetObject<short>(Intent, "Year");
            }
            else
            {
                // In own-task mode there is no add button and the picker starts on the current
                // user.
                btnAdd.Visibility = ViewStates.Gone;
                cdeEmployee.FillByPkId(ApplicationController.CurrentUser.PkId);
            }

            // Matches the default "Pending" status so the highlighted tile agrees with what the
            // first load queries.
            llPending.SetBackgroundResource(Resource.Drawable.shadow_primary);

            // Each status tile sets taskStatus, moves the highlight and reloads only the list; the
            // counts stay as they are because they do not depend on status.
            llAll.Click += (a, b) =>
            {
                taskStatus = "";
                OnStatusItemSelected();
                LoadTaskData();
            };

            llPending.Click += (a, b) =>
            {
                taskStatus = "Pending";
                OnStatusItemSelected();
                LoadTaskData();
            };

            llCompleted.Click += (a, b) =>
            {
                taskStatus = "Completed";
                OnStatusItemSelected();
                LoadTaskData();
            };

            llCancelled.Click += (a, b) =>
            {
                taskStatus = "Cancelled";
                OnStatusItemSelected();
                LoadTaskData();
            };

            llPreparing.Click += (a, b) =>
            {
                taskStatus = "Preparing";
                OnStatusItemSelected();
                LoadTaskData();
            };

            cdeEmployee.Filled += CdeEmployee_Filled;
            cdeEmployee.Cleared += CdeEmployee_Cleared;
            gvYearTag.ItemClick += GvYearTag_ItemClick;
            sgvTask.ItemClick += SgvTask_ItemClick;
            sgvTask.ItemLongClick += SgvTask_ItemLongClick;

            btnAdd.Click += BtnAdd_Click;

            // Runs after the handlers are attached; it only sets the picker's search criteria and
            // loads no tasks.
            LoadDirectorData();
        }

        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                // Refreshes on every return to the screen, so tasks added or edited in
                // TaskLineActivity show up here.
                LoadTagData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Builds the picker's filter from the departments the user directs. If there are none, the
        /// picker can only find the user's own record.
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                List<Department> directorDepartments = new List<Department>();
                Employee employee = new Employee();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    var returnEmployee = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
                    employee = returnEmployee as Employee;
                }

                string departmentPkId = string.Empty;
                // Joins the department ids into a quoted, comma-separated list; for ids 5 and 7
                // the result is "'5', '7'".
                if (directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach (var item in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(departmentPkId))
                        {
                            departmentPkId = $"{departmentPkId}, '{item.PkId}'";
                        }
                        else
                        {
                            departmentPkId = $"'{item.PkId.ToString()}'";
                        }
                    }
                    // The filter card appears only for a user who directs departments and did not
                    // arrive from a director task.
                    if (directorTask == null)
                    {
                        llFilter.Visibility = ViewStates.Visible;
                    }
                }

                // Three cases: no departments gives the user alone; departments not listing the
                // user's own department give those departments' non-Reclusion employees OR the
                // user; otherwise just those employees. AND binds tighter than OR, so in the
                // second case the user is added regardless of state.
                string criteria = string.Empty;
                if (string.IsNullOrEmpty(departmentPkId))
                {
                    criteria = $"PkId ={employee.PkId}";
                }
                else if (!departmentPkId.Contains(employee.DepartmentPkId.ToString()))
                {
                    criteria = $"EmployeeState <> 'Reclusion' AND DepartmentPkId IN ({departmentPkId}) OR PkId = {employee.PkId.ToString()}";
                }
                else
                {
                    criteria = $"EmployeeState <> 'Reclusion' AND DepartmentPkId IN ({departmentPkId})";
                }
                cdeEmployee.SolmeVik.Criteria = criteria;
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
        /// Loads the year tags and status counts, then the task list. Returns early with nothing
        /// loaded until the picker holds an employee.
        /// </summary>
        private async void LoadTagData()
        {
            if (EmployeePkId == 0)
            {
                return;
            }

            try
            {
                yearTagModel = new List<TagModel>();
                statusCount = new List<TagModel>();
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The "Y" request returns one tag per year that has tasks, with TagId holding
                    // the year as text.
                    yearTagModel = await businessLogic.GetDirectorTaskTags("Y", EmployeePkId, "N", "N", 0, directorEmployeePkId, 0);


                    if (yearTagModel != null && yearTagModel.Count > 0)
                    {
                        llYear.Visibility = ViewStates.Visible;

                        // Choosing the default year: the current year if it has tasks, else the
                        // highest TagId. With tags 2022 and 2023 in 2024, 2023 is chosen.
                        if (year == 0)
                        {
                            int result = yearTagModel.Where(a => Convert.ToInt32(a.TagId) == DateTime.Now.Year).Count();

                            if (result > 0)
                            {
                                year = Convert.ToInt16(DateTime.Now.Year);
                            }
                            else
                            {
                                year = Convert.ToInt16(yearTagModel.OrderByDescending(a => a.TagId).FirstOrDefault().TagId);
                            }
                        }

                        // The "S" request returns per-status counts limited to the chosen year.
                        statusCount = await businessLogic.GetDirectorTaskTags("S", EmployeePkId, "N", "N", year, directorEmployeePkId, 0);
                        int columnWidth = yearTagModel.Count;
                        // Gives each year column 320 px and lets the grid scroll sideways; three
                        // years make the grid 960 px wide.
                        int width = 160 * columnWidth * 2;


                        LinearLayout.LayoutParams layoutParams1 = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.WrapContent);
                        gvYearTag.LayoutParameters = layoutParams1;
                        gvYearTag.NumColumns = columnWidth;

                        TagModelAdapter yearAdapter = new TagModelAdapter(this, yearTagModel);
                        gvYearTag.Adapter = yearAdapter;
                        yearAdapter.NotifyDataSetChanged();

                        if (year == 0)
                        {
                            gvYearTag.SetItemChecked(columnWidth - 1, true);
                        }

                        // "All" is the sum over every status tag; each tile sums only its own
                        // TagId, so a status not returned shows 0.
                        txtAll.Text = statusCount.Sum(a => a.TagCount).ToString();
                        txtPending.Text = statusCount.Where(a => a.TagId == "Pending").Sum(b => b.TagCount).ToString();
                        txtCompleted.Text = statusCount.Where(a => a.TagId == "Completed").Sum(b => b.TagCount).ToString();
                        txtCancelled.Text = statusCount.Where(a => a.TagId == "Cancelled").Sum(b => b.TagCount).ToString();
                        txtPreparing.Text = statusCount.Where(a => a.TagId == "Preparing").Sum(b => b.TagCount).ToString();
                    }
                    else
                    {
                        txtAll.Text = "0";
                        txtPending.Text = "0";
                        txtCompleted.Text = "0";
                        txtCancelled.Text = "0";
                        txtPreparing.Text = "0";

                        // Without year tags the counts are zeroed and the year row hidden, but
                        // LoadTaskData still runs below and shows an empty list.
                        llYear.Visibility = ViewStates.Gone;
                    }
                }
                LoadTaskData();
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
        /// Fetches tasks for the current employee, year and status, rebuilds the adapter and
        /// toggles between the list and the empty image.
        /// </summary>
        private async void LoadTaskData()
        {
            try
            {
                employeeTasks = new List<DirectorTask>();
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeTasks = await businessLogic.GetEmployeeTasks(year, taskStatus, isDirector, EmployeePkId, directorEmployeePkId);
                }

                // Copies the screen's mode onto each task so the adapter can render it.
                employeeTasks.ForEach(a => { a.IsDirector = isDirector; });

                employeeTaskAdapter = new EmployeeTaskListAdapter(this, employeeTasks, false);
                sgvTask.Adapter = employeeTaskAdapter;

                if (employeeTasks != null && employeeTasks.Count > 0)
                {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvTask.Visibility = ViewStates.Visible;
                    footerView.Visibility = ViewStates.Visible;

                    // The footer shows the mean TaskPerformance; tasks rated 80, 90 and 70 give
                    // 240 / 3 = 80, shown as "80%". This only runs when the list is non-empty, so
                    // there is no division by zero.
                    txtAverageValue.Text = $"Дундаж гүйцэтгэл: {Conversion.ToCurrencyString((decimal)(employeeTasks.Sum(a => a.TaskPerformance) / employeeTasks.Count), 0)}%";
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvTask.Visibility = ViewStates.Gone;
                    footerView.Visibility = ViewStates.Gone;
                }

                // Re-checks the selected year in the grid after loading. FindIndex gives -1 when
                // the year is not among the tags.
                if (year != 0)
                {
                    var yearSelected = yearTagModel.FindIndex(a => a.TagId == year.ToString());
                    gvYearTag.SetItemChecked(yearSelected, true);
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
        /// Gives the tile for taskStatus the primary background and all other tiles the white one.
        /// An unknown status leaves every background unchanged.
        /// </summary>
        private void OnStatusItemSelected()
        {
            if (taskStatus == "")
            {
                llAll.SetBackgroundResource(Resource.Drawable.shadow_primary);
                llCompleted.SetBackgroundResource(Resource.Drawable.shadow_white);
                llCancelled.SetBackgroundResource(Resource.Drawable.shadow_white);
                llPending.SetBackgroundResource(Resource.Drawable.shadow_white);
                llPreparing.SetBackgroundResource(Resource.Drawable.shadow_white);
            }
            else if (taskStatus == "Pending")
            {
                llPending.SetBackgroundResource(Resource.Drawable.shadow_primary);
                llAll.SetBackgroundResource(Resource.Drawable.shadow_white);
                llCompleted.SetBackgroundResource(Resource.Drawable.shadow_white);
                llCancelled.SetBackgroundResource(Resource.Drawable.shadow_white);
                llPreparing.SetBackgroundResource(Resource.Drawable.shadow_white);
            }
            else if (taskStatus == "Completed")
            {
                llCompleted.SetBackgroundResource(Resource.Drawable.shadow_primary);
                llPending.SetBackgroundResource(Resource.Drawable.shadow_white);
                llAll.SetBackgroundResource(Resource.Drawable.shadow_white);
                llCancelled.SetBackgroundResource(Resource.Drawable.shadow_white);
                llPreparing.SetBackgroundResource(Resource.Drawable.shadow_white);
            }
            else if (taskStatus == "Cancelled")
            {
                llCancelled.SetBackgroundResource(Resource.Drawable.shadow_primary);
                llPending.SetBackgroundResource(Resource.Drawable.shadow_white);
                llAll.SetBackgroundResource(Resource.Drawable.shadow_white);
                llCompleted.SetBackgroundResource(Resource.Drawable.shadow_white);
                llPreparing.SetBackgroundResource(Resource.Drawable.shadow_white);
            }
            else if (taskStatus == "Preparing")
            {
                llPreparing.SetBackgroundResource(Resource.Drawable.shadow_primary);
                llPending.SetBackgroundResource(Resource.Drawable.shadow_white);
                llAll.SetBackgroundResource(Resource.Drawable.shadow_white);
                llCancelled.SetBackgroundResource(Resource.Drawable.shadow_white);
                llCompleted.SetBackgroundResource(Resource.Drawable.shadow_white);
            }
        }

        /// <summary>
        /// A year tap sets year from the tag at that position and reloads both counts and tasks for
        /// it; taskStatus is kept.
        /// </summary>
        private void GvYearTag_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            year = Convert.ToInt16(yearTagModel[e.Position].TagId);
            LoadTagData();
        }

        /// <summary>
        /// In director mode the new task is preset to the viewed employee; otherwise
        /// TaskLineActivity gets no employee.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (directorTask != null)
            {
                ActivityUtils.StartActivity<TaskLineActivity>(this, new Dictionary<string, object>()
                {
                    { "isEditable", true },
                    { "employeePkId", directorTask.EmployeePkId }
                });
            }
            else
            {
                ActivityUtils.StartActivity<TaskLineActivity>(this, new Dictionary<string, object>()
                {
                    { "isEditable", true }
                });
            }
        }

        private void SgvTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var task = employeeTaskAdapter[e.Position];
                Dictionary<string, object> arguments = new Dictionary<string, object>();

                // A director can edit only tasks they assigned themselves. An employee opens the
                // task read-only as a non-director, with its assigning director passed along.
                if (isDirector == "Y")
                {
                    arguments.Add("isEditable", task.DirectorEmployeePkId == ApplicationController.CurrentUser.PkId);
                }
                else
                {
                    arguments.Add("directorEmployeePkId", task.DirectorEmployeePkId);
                    arguments.Add("isNotDirector", true);
                }


                arguments.Add("PkId", task.DocumentPkId);

                ActivityUtils.StartActivity(typeof(TaskLineActivity), this, arguments);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the rating dialog for an employee's own task. Director mode and cancelled tasks
        /// ignore the long press.
        /// </summary>
        private void SgvTask_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            try
            {
                selectedTask = new DirectorTask();
                selectedTask = employeeTaskAdapter[e.Position];

                if (isDirector == "Y" || selectedTask.TaskStatus == "Cancelled")
                {
                    return;
                }

                // Builds a fresh dialog each time, so the Save handler attached below goes onto a
                // new button and is not stacked.
                GetDialog();

                var statusList = ApplicationUtils.GetConstant("DirectorTaskStatus");
                cmbStatus.DropDownItemHeight = 30;
                cmbStatus.Watermark = "Сонгоно уу.";
                cmbStatus.DisplayMemberPath = "Name";
                cmbStatus.SelectedValuePath = "Value";
                // Leaves out the constant entry whose Id is "Cancelled", so an employee cannot
                // cancel a task from this dialog.
                cmbStatus.DataSource = statusList.Where(a => a.Id != "Cancelled");
                cmbStatus.SelectedValue = selectedTask.TaskStatus;
                txtPerformance.Text = selectedTask.TaskPerformance.ToString();
                txtDesc.Text = selectedTask.EmployeeDescription;
                btnSave.Click += BtnSave_Click;
                dialogPerformance.Show();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Accepts only whole numbers from 0 to 100; "105", "-1" and "abc" are rejected with a
        /// warning before anything is saved.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(txtPerformance.Text, out int performance) || performance > 100 || performance < 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "0-с 100-ийн хооронд үнэлгээ өгнө үү.", "Анхааруулга");
                return;
            }

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Stamps the rating time, marks the entity MODIFIED so Update persists it,
                    // then saves.
                    selectedTask.TaskPerformance = Convert.ToInt16(txtPerformance.Text);
                    selectedTask.TaskPerformanceDate = DateTime.Now;
                    selectedTask.TaskStatus = cmbStatus.SelectedValue.ToString();
                    selectedTask.EmployeeDescription = txtDesc.Text;
                    selectedTask.Status = EntityStatus.MODIFIED;

                    await businessLogic.Update("DirectorTask", selectedTask);

                    // Notifies only the task's assigning director; the last two arguments name the
                    // iOS controller and Android activity for the notification to open.
                    string message = $"{selectedTask.EmployeeName} - ажилтны үүрэг даалгавар {selectedTask.TaskStatusName} төлөвт орлоо";
                    List<long> users = new List<long>();
                    users.Add(selectedTask.DirectorEmployeePkId);
                    await businessLogic.SendNotification(users, "Ажилчдын үүрэг даалгавар", message, $"SolmeVik.HREmployeeMobile.iOS;DirectorTaskListViewController", $"SolmeVik.HREmployeeMobile;Activities.DirectorTaskListActivity");
                }
                UserInterfaceUtils.ShowNotificationInfo(this, $"Амжилттай хадгалалаа", "Амжилттай.");
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }

            // Runs after both success and failure: the dialog closes and the counts and list
            // reload from the server.
            dialogPerformance.Dismiss();
            LoadTagData();
        }

        private void GetDialog()
        {
            dialogPerformance = new Dialog(this);
            dialogPerformance.SetContentView(Resource.Layout.dialog_performance);
            cmbStatus = (SfComboBox)dialogPerformance.FindViewById(Resource.Id.cmbStatus);
            txtPerformance = (SmartEditText)dialogPerformance.FindViewById(Resource.Id.txtPerformance);
            txtDesc = (SmartEditText)dialogPerformance.FindViewById(Resource.Id.txtDesc);
            btnSave = (SmartButton)dialogPerformance.FindViewById(Resource.Id.btnSave);
            btnClose = (Button)dialogPerformance.FindViewById(Resource.Id.btnClose);

            btnClose.Click += delegate
            {
                dialogPerformance.Dismiss();
            };

            dialogPerformance.Window.SetSoftInputMode(SoftInput.AdjustResize);
            // -1 and -2 are MatchParent width and WrapContent height. The transparent window
            // background lets the layout's own shape show.
            dialogPerformance.Window.SetLayout(-1, -2);
            dialogPerformance.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
        }

        /// <summary>
        /// Picking the current user without a director task switches to own-task mode; any other
        /// employee switches to director mode with the current user as director.
        /// </summary>
        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            if (EmployeePkId == ApplicationController.CurrentUser.PkId && directorTask == null)
            {
                Title = "Миний үүрэг даалгавар";
                isDirector = "N";
                directorEmployeePkId = 0;
            }
            else
            {
                Title = cdeEmployee.SolmeVik.Name;
                isDirector = "Y";
                directorEmployeePkId = ApplicationController.CurrentUser.PkId;
            }

            // Outside a director task, a new employee resets the year so LoadTagData chooses that
            // employee's default year.
            if (directorTask == null)
            {
                year = 0;
            }

            LoadTagData();
        }

        /// <summary>
        /// Clearing the picker zeroes the counts, removes the list adapter and hides the year row;
        /// year and taskStatus keep their values for the next pick.
        /// </summary>
        private void CdeEmployee_Cleared(object sender, EventArgs e)
        {
            txtAll.Text = "0";
            txtPending.Text = "0";
            txtCompleted.Text = "0";
            txtCancelled.Text = "0";
            txtPreparing.Text = "0";
            sgvTask.Adapter = null;

            llYear.Visibility = ViewStates.Gone;
        }
    }
}
