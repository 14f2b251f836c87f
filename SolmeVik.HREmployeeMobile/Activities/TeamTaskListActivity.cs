/*
 * Shows a team's tasks, filtered by year and by status, in one of two modes. If the intent carries
 * a DirectorTask model, the user acts as that team's director and the add button is shown.
 * Otherwise the user's own tasks are shown, with a team picker offered when the user directs
 * departments. InitControls binds views, wires handlers and builds the picker's criteria. OnResume
 * calls LoadTagData, which loads year tags and status counts and then calls LoadTaskData to fill
 * the grid and the average. The fields year, taskStatus, isDirector, employeePkId,
 * directorEmployeePkId and TeamPkId are shared by every loader; each handler changes some of them
 * and reloads.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;
using Syncfusion.Android.ComboBox;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading.Tasks;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Багийн үүрэг даалгавар", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TeamTaskListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Model read from the intent under "DirectorTask". When it is non-null, InitControls
        /// enters director mode, BtnAdd_Click passes its team, and CdeTeam_Filled keeps the year
        /// instead of resetting it.
        /// </summary>
        private DirectorTaskModel directorTask;
        /// <summary>
        /// Task picked by a long press. BtnSave_Click edits and saves this same instance, which is
        /// also the adapter's row object.
        /// </summary>
        private DirectorTask selectedTask;
        private List<DirectorTask> teamTasks;
        /// <summary>
        /// Year tags from the latest LoadTagData, in the same order as the year grid's adapter.
        /// GvYearTag_ItemClick indexes this list by grid position, and LoadTaskData looks up the
        /// checked position in it.
        /// </summary>
        private List<TagModel> yearTagModel;
        /// <summary>
        /// Per-status task counts for the chosen year, used only to fill the status tiles.
        /// </summary>
        private List<TagModel> statusCount;
        private EmployeeTaskListAdapter taskAdapter;

        /// <summary>
        /// Passed to both the tag query and the task query. employeePkId is the current user in
        /// personal mode and 0 once a team is chosen. directorEmployeePkId is the current user when
        /// acting as director and 0 otherwise.
        /// </summary>
        private long employeePkId, directorEmployeePkId;

        /// <summary>
        /// Key of the team in the picker, or 0 when none is selected. A non-zero value switches
        /// LoadTaskData to the team query and makes LoadTaskData stamp the team name on each row.
        /// </summary>
        private long TeamPkId
        {
            get { return cdeTeam.GetPkId() ?? 0; }
            set { cdeTeam.PkId = value; }
        }
        
        /// <summary>
        /// Selected year, where 0 means not chosen yet. LoadTagData then picks the current year if
        /// a tag matches it, else the highest tag.
        /// </summary>
        private short year;

        /// <summary>
        /// taskStatus is the status filter, where "" means all; it starts at "Pending" to match the
        /// tile highlighted in InitControls. isDirector holds "Y" or "N"; it is copied onto every
        /// loaded task and decides the row actions.
        /// </summary>
        private string taskStatus = "Pending", isDirector = "N";

        private SmartGridView sgvTask;
        private LinearLayout llPending, llPreparing, llCompleted, llCancelled, llAll;
        private LinearLayout llYear;
        private SmartTextView txtPending, txtPreparing, txtCompleted, txtCancelled, txtAll, txtFilterName;
        private SmartTextView txtAverageValue;
        private GridView gvYearTag;
        private SmartImageView imgNull;
        private FloatingActionButton btnAdd;

        /// <summary>
        /// Dialog controls, rebuilt by GetDialog on every long press, so they always point at the
        /// dialog currently shown.
        /// </summary>
        private Dialog dialogPerformance;
        private Button btnClose;
        private SmartButton btnSave;
        private SfComboBox cmbStatus;
        private SmartEditText txtPerformance, txtDesc;

        private CodeEdit cdeEmployee;
        private CodeEdit cdeTeam;

        private AndroidX.CardView.Widget.CardView llFilter;
        private AndroidX.CardView.Widget.CardView footerView;

        public TeamTaskListActivity()
        {
            // Names the layout; InitControls then finds its views by id strings.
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
            txtFilterName = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFilterName");

            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            cdeTeam = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeTeam");

            llFilter = ResourcesUtils.FindViewById<AndroidX.CardView.Widget.CardView>(this, "llFilter");
            footerView = ResourcesUtils.FindViewById<AndroidX.CardView.Widget.CardView>(this, "footerView");

            // Keeps the soft keyboard closed when the screen opens.
            Window.SetSoftInputMode(SoftInput.StateHidden);

            // The layout carries both pickers; only the team picker is used here, and the filter
            // caption is set to match it.
            cdeEmployee.Visibility = ViewStates.Gone;
            cdeTeam.Visibility = ViewStates.Visible;

            cdeTeam.SolmeVik.CodeEditId = "MobileTeam";

            txtFilterName.Text = "Баг";

            // Director mode: the current user acts for the team in the model. employeePkId is 0 so
            // the queries go by team, and the year comes from the intent so LoadTagData does not
            // pick one.
            directorTask = this.Intent.GetObject<DirectorTaskModel>("DirectorTask");
            if (directorTask is not null)
            {
                directorEmployeePkId = ApplicationController.CurrentUser.PkId;

                isDirector = "Y";

                // Prefills the picker so that TeamPkId returns this team before the first load.
                cdeTeam.FillByPkId(directorTask.TeamPkId.Value);
                employeePkId = 0;
                Title = directorTask.TeamName;
                btnAdd.Visibility = ViewStates.Visible;

                year = this.Intent.GetObject<short>("Year");
            }
            else
            {
                // Personal mode: tasks are queried by the current user's key until a team is
                // picked.
                btnAdd.Visibility = ViewStates.Gone;
                employeePkId = ApplicationController.CurrentUser.PkId;
            }

            // Highlights the Pending tile, matching the initial value of taskStatus.
            llPending.SetBackgroundResource(Resource.Drawable.selchilds);

            // Each status tile sets the filter, moves the highlight and reloads only the task
            // list; the counts stay as they are because they depend on the year, not on the
            // status.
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

            gvYearTag.ItemClick += GvYearTag_ItemClick;
            sgvTask.ItemClick += SgvTask_ItemClick;
            sgvTask.ItemLongClick += SgvTask_ItemLongClick;
            btnAdd.Click += BtnAdd_Click;

            // Picking or clearing a team switches the mode and reloads everything.
            cdeTeam.Filled += CdeTeam_Filled;
            cdeTeam.Cleared += CdeTeam_Cleared;

            // Runs asynchronously and is not awaited, so InitControls returns before the picker
            // criteria are set.
            LoadDirectorData();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // LoadTagData is async void and reports its own errors; this catch covers only what
            // throws before its first await.
            try
            {
                LoadTagData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Limits the team picker to teams in the departments the user directs. Example:
        /// departments 12 and 34 give "DepartmentPkId IN ('12', '34')". With no departments the
        /// criteria become "PkId =0".
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<Department> directorDepartment = new List<Department>();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartment = await businessLogic.GetDirectorDepartments();
                }

                var departments = string.Empty;

                if (directorDepartment is not null && directorDepartment.Count > 0)
                {
                    foreach (var f in directorDepartment)
                    {
                        // The first key is written without a leading comma; each later key is
                        // appended after ", ".
                        if (!string.IsNullOrEmpty(departments))
                        {
                            departments = string.Format("{0}, '{1}'", departments, f.PkId);
                        }
                        else
                        {
                            departments = string.Format("'{0}'", f.PkId.ToString());
                        }
                    }

                    // The team filter card is shown only in personal mode and only when the user
                    // directs at least one department.
                    if (directorTask == null)
                        llFilter.Visibility = ViewStates.Visible;
                }

                string criteriaTeam = string.Empty;

                if (string.IsNullOrEmpty(departments))
                {
                    criteriaTeam = string.Format("PkId ={0}", 0);
                }
                else
                {
                    criteriaTeam = "DepartmentPkId IN (" + departments + ")";
                }

                cdeTeam.SolmeVik.Criteria = criteriaTeam;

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
        /// First query with "Y" for year tags. If any exist, a year is chosen, then a second query
        /// with "S" gets status counts for that year. Finally LoadTaskData reloads the list using
        /// the same state.
        /// </summary>
        private async void LoadTagData()
        {
            try
            {
                // Reset before the fetch so that a failed call leaves empty lists instead of the
                // previous results.
                yearTagModel = new List<TagModel>();
                statusCount = new List<TagModel>();

                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    yearTagModel = await businessLogic.GetDirectorTaskTags("Y", employeePkId, "N", "Y", 0, directorEmployeePkId, TeamPkId);

                    if (yearTagModel is not null && yearTagModel.Count > 0)
                    {
                        llYear.Visibility = ViewStates.Visible;

                        if (year == 0)
                        {
                            // Example: with tags "2021" and "2023" and a current year that matches
                            // neither, the descending order picks "2023"; for four-digit years the
                            // text order matches the numeric one.
                            if (yearTagModel.Where(a => Convert.ToInt32(a.TagId) == DateTime.Now.Year).Count() > 0)
                            {
                                year = Convert.ToInt16(DateTime.Now.Year);
                            }
                            else
                            {
                                year = Convert.ToInt16(yearTagModel.OrderByDescending(a => a.TagId).FirstOrDefault().TagId);
                            }
                        }

                        statusCount = await businessLogic.GetDirectorTaskTags("S", employeePkId, "N", "Y", year, directorEmployeePkId, TeamPkId);

                        // Sizes the grid so that each tag gets a 320-pixel column. For example, 3
                        // tags give a width of 960 pixels and 3 columns in a single row.
                        var length = yearTagModel.Count;
                        var spacing = 160;
                        var itemSize = spacing * length * 2;

                        var param = new LinearLayout.LayoutParams(itemSize, LinearLayout.LayoutParams.WrapContent);

                        gvYearTag.LayoutParameters = param;
                        gvYearTag.NumColumns = length;
                        var orderTypeAdapter = new HREmployeeMobile.Adapters.TagModelAdapter(this, yearTagModel);
                        gvYearTag.Adapter = orderTypeAdapter;
                        orderTypeAdapter.NotifyDataSetChanged();
                        if (year == 0)
                        {
                            gvYearTag.SetItemChecked(length - 1, true);
                        }

                        // "All" is the sum of every returned count, including any status that has
                        // no tile of its own.
                        txtAll.Text = statusCount.Sum(a => a.TagCount).ToString();
                        txtPending.Text = statusCount.Where(a => a.TagId == "Pending").Sum(b => b.TagCount).ToString();
                        txtCompleted.Text = statusCount.Where(a => a.TagId == "Completed").Sum(b => b.TagCount).ToString();
                        txtCancelled.Text = statusCount.Where(a => a.TagId == "Cancelled").Sum(b => b.TagCount).ToString();
                        txtPreparing.Text = statusCount.Where(a => a.TagId == "Preparing").Sum(b => b.TagCount).ToString();
                    }
                    else
                    {
                        // With no year tags, all tiles show zero and the year row is hidden; the
                        // task list is still loaded below.
                        txtAll.Text = "0";
                        txtPending.Text = "0";
                        txtCompleted.Text = "0";
                        txtCancelled.Text = "0";
                        txtPreparing.Text = "0";

                        llYear.Visibility = ViewStates.Gone;
                    }
                }

                // Runs after the counts so it uses the year chosen above.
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
        /// Loads tasks for the current year and status. With a team selected, it passes "Y" and the
        /// team key; otherwise it passes "N" and employeePkId. It then fills the grid, toggles the
        /// empty image and the footer, and re-checks the year tag.
        /// </summary>
        private async void LoadTaskData()
        {
            try
            {
                teamTasks = new List<DirectorTask>();

                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    teamTasks = await businessLogic.GetTeamTasks(year, taskStatus, TeamPkId != 0 ? "Y" : "N", TeamPkId == 0 ? employeePkId : TeamPkId, directorEmployeePkId);
                }

                // Stamps the mode and, in team mode, the picker's team name on each row; the save
                // notification text uses TeamName.
                teamTasks.ForEach(a => a.IsDirector = isDirector);

                if (TeamPkId != 0)
                {
                    teamTasks.ForEach(a => a.TeamName = cdeTeam.SolmeVik.Name);
                }

                // The adapter's third argument is false in director mode and true otherwise.
                taskAdapter = new EmployeeTaskListAdapter(this, teamTasks, isDirector == "Y" ? false : true);
                sgvTask.Adapter = taskAdapter;

                if (teamTasks is not null && teamTasks.Count > 0)
                {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvTask.Visibility = ViewStates.Visible;
                    footerView.Visibility = ViewStates.Visible;
                    // Example: performances of 60, 80 and 100 sum to 240, and 240 / 3 gives an
                    // average of 80.
                    txtAverageValue.Text = string.Format("Дундаж гүйцэтгэл: {0}%", Conversion.ToCurrencyString(teamTasks.Sum(a => a.TaskPerformance) / teamTasks.Count, 0));
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvTask.Visibility = ViewStates.Gone;
                    footerView.Visibility = ViewStates.Gone;
                }
                
                // Re-checks the tag for the current year, because LoadTagData may have replaced
                // the grid adapter.
                if (year != 0)
                {
                    var pos = yearTagModel.FindIndex(a => a.TagId == year.ToString());
                    gvYearTag.SetItemChecked(pos, true);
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
        /// Gives the tile matching taskStatus the selected background and resets the other four. A
        /// value outside the five known statuses changes nothing.
        /// </summary>
        private void OnStatusItemSelected()
        {
            if (taskStatus == "")
            {
                llAll.SetBackgroundResource(Resource.Drawable.selchilds);
                llCompleted.SetBackgroundResource(Resource.Drawable.childs);
                llCancelled.SetBackgroundResource(Resource.Drawable.childs);
                llPending.SetBackgroundResource(Resource.Drawable.childs);
                llPreparing.SetBackgroundResource(Resource.Drawable.childs);
            }
            else if (taskStatus == "Pending")
            {
                llPending.SetBackgroundResource(Resource.Drawable.selchilds);
                llAll.SetBackgroundResource(Resource.Drawable.childs);
                llCompleted.SetBackgroundResource(Resource.Drawable.childs);
                llCancelled.SetBackgroundResource(Resource.Drawable.childs);
                llPreparing.SetBackgroundResource(Resource.Drawable.childs);
            }
            else if (taskStatus == "Completed")
            {
                llCompleted.SetBackgroundResource(Resource.Drawable.selchilds);
                llPending.SetBackgroundResource(Resource.Drawable.childs);
                llAll.SetBackgroundResource(Resource.Drawable.childs);
                llCancelled.SetBackgroundResource(Resource.Drawable.childs);
                llPreparing.SetBackgroundResource(Resource.Drawable.childs);
            }
            else if (taskStatus == "Cancelled")
            {
                llCancelled.SetBackgroundResource(Resource.Drawable.selchilds);
                llPending.SetBackgroundResource(Resource.Drawable.childs);
                llAll.SetBackgroundResource(Resource.Drawable.childs);
                llCompleted.SetBackgroundResource(Resource.Drawable.childs);
                llPreparing.SetBackgroundResource(Resource.Drawable.childs);
            }
            else if (taskStatus == "Preparing")
            {
                llPreparing.SetBackgroundResource(Resource.Drawable.selchilds);
                llPending.SetBackgroundResource(Resource.Drawable.childs);
                llAll.SetBackgroundResource(Resource.Drawable.childs);
                llCancelled.SetBackgroundResource(Resource.Drawable.childs);
                llCompleted.SetBackgroundResource(Resource.Drawable.childs);
            }
        }

        private void GvYearTag_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Counts depend on the year, so a year tap triggers the full reload rather than only
            // the task list.
            year = Convert.ToInt16(yearTagModel[e.Position].TagId);
            LoadTagData();
        }

        /// <summary>
        /// Opens an editable TaskLineActivity. In director mode it also passes the team key and the
        /// team flag, so the new task belongs to that team.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (directorTask is not null)
            {
                this.StartActivity<TaskLineActivity>(new Dictionary<string, object>
                 {
                    { "isEditable", true },
                    { "teamPkId", directorTask.TeamPkId },
                    { "isTeam", true },
                });
            }
            else
            {
                this.StartActivity<TaskLineActivity>(new Dictionary<string, object>
                 {
                    { "isEditable", true }
                });
            }
        }

        /// <summary>
        /// Opens the tapped task's document. A director may edit it only if the task names them as
        /// its director. An employee view instead passes the task's director key and the
        /// isNotDirector flag.
        /// </summary>
        private void SgvTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var teamTask = taskAdapter[e.Position];
                var requestData = new Dictionary<string, object>();

                if (isDirector == "Y")
                {
                    requestData.Add("isEditable", teamTask.DirectorEmployeePkId == ApplicationController.CurrentUser.PkId);
                }
                else
                {
                    requestData.Add("directorEmployeePkId", teamTask.DirectorEmployeePkId);
                    requestData.Add("isNotDirector", true);
                }

                requestData.Add("isTeam", true);
                requestData.Add("PkId", teamTask.DocumentPkId);

                ActivityUtils.StartActivity(typeof(TaskLineActivity), this, requestData);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void SgvTask_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            try
            {
                selectedTask = new DirectorTask();
                selectedTask = taskAdapter[e.Position];

                // Updating performance is only for the employee view, and a cancelled task cannot
                // be updated.
                if (isDirector == "Y" || selectedTask.TaskStatus == "Cancelled")
                {
                    return;
                }

                // Builds a fresh dialog, so the controls set below belong to the dialog about to
                // be shown.
                GetDialog();

                var dataSource = ApplicationUtils.GetConstant("DirectorTaskStatus");

                cmbStatus.DropDownItemHeight = 30;

                cmbStatus.Watermark = "Сонгоно уу.";

                cmbStatus.DisplayMemberPath = "Name";
                cmbStatus.SelectedValuePath = "Value";

                // "Cancelled" is left out of the choices, so this dialog cannot cancel a task.
                cmbStatus.DataSource = dataSource.Where(a => a.Id != "Cancelled").ToList();

                // Prefills the dialog with the task's current status, performance and description.
                cmbStatus.SelectedValue = selectedTask.TaskStatus;
                txtPerformance.Text = selectedTask.TaskPerformance.ToString();
                txtDesc.Text = selectedTask.EmployeeDescription;

                // Attached to the save button of the dialog just built.
                btnSave.Click += BtnSave_Click;

                dialogPerformance.Show();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Accepts whole numbers from 0 to 100 inclusive; input such as "101" or "abc" shows a
        /// warning and leaves the dialog open.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(txtPerformance.Text, out var performance) || performance > 100 || performance < 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "0-с 100-ийн хооронд үнэлгээ өгнө үү.", "Анхааруулга");
            }
            else
            {
                try
                {
                    UserInterfaceUtils.ShowLoading(this);

                    using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        // Writes the dialog values and the current time onto the selected task and
                        // marks it MODIFIED before the update.
                        selectedTask.TaskPerformance = Convert.ToInt16(txtPerformance.Text);
                        selectedTask.TaskPerformanceDate = DateTime.Now;
                        selectedTask.TaskStatus = cmbStatus.SelectedValue.ToString();
                        selectedTask.EmployeeDescription = txtDesc.Text;
                        selectedTask.Status = EntityStatus.MODIFIED;

                        await businessLogic.Update("DirectorTask", selectedTask);

                        var message = string.Format("{0} - багын үүрэг даалгавар {1} төлөвт орлоо", selectedTask.TeamName, selectedTask.TaskStatusName);

                        // Only the task's director receives the notification.
                        var employeePkIds = new List<long>();
                        employeePkIds.Add(selectedTask.DirectorEmployeePkId);

                        await businessLogic.SendNotification(employeePkIds, "Багийн үүрэг даалгавар", message, "SolmeVik.HREmployeeMobile.iOS;DirectorTaskListViewController", "SolmeVik.HREmployeeMobile;Activities.DirectorTaskListActivity");
                    }

                    SolmeVik.Droid.Controls.UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгалалаа", "Амжилттай.");
                }
                catch (Exception ex)
                {
                    SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
                }

                // Closes the dialog and reloads counts and list whether or not the save succeeded.
                dialogPerformance.Dismiss();
                LoadTagData();
            }


        }

        /// <summary>
        /// Builds the performance dialog from its layout and binds its controls. The window resizes
        /// for the keyboard, spans the full width, and has a transparent background.
        /// </summary>
        private void GetDialog()
        {
            dialogPerformance = new Dialog(this);
            dialogPerformance.SetContentView(Resource.Layout.dialog_update_performance);

            cmbStatus = (SfComboBox)dialogPerformance.FindViewById(Resource.Id.cmbStatus);
            txtPerformance = (SmartEditText)dialogPerformance.FindViewById(Resource.Id.txtPerformance);
            txtDesc = (SmartEditText)dialogPerformance.FindViewById(Resource.Id.txtDesc);
            btnSave = (SmartButton)dialogPerformance.FindViewById(Resource.Id.btnSave);
            btnClose = (Button)dialogPerformance.FindViewById(Resource.Id.btnClose);
            btnClose.Click += (a, b) =>
            {
                dialogPerformance.Dismiss();
            };

            dialogPerformance.Window.SetSoftInputMode(SoftInput.AdjustResize);
            dialogPerformance.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            dialogPerformance.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
        }

        /// <summary>
        /// Decides the mode for the chosen team. If an EmployeeTeamConfig row links the user to the
        /// team, the user views it as a member; otherwise the user acts as its director. The screen
        /// then reloads by team key.
        /// </summary>
        private async void CdeTeam_Filled(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    var employeeTeamConfig = await businessLogic.GetAll<EmployeeTeamConfig>(string.Format("TeamPkId = {0} AND EmployeePkId = {1}", TeamPkId, ApplicationController.CurrentUser.PkId), "");

                    if (employeeTeamConfig is not null && employeeTeamConfig.Count > 0)
                    {
                        isDirector = "N";
                        directorEmployeePkId = 0;

                        Title = "Багийн үүрэг даалгавар";
                    }
                    else
                    {
                        isDirector = "Y";
                        directorEmployeePkId = ApplicationController.CurrentUser.PkId;

                        Title = cdeTeam.SolmeVik.Name;
                    }
                }

                employeePkId = 0;

                // Director mode keeps the year passed in the intent; personal mode lets
                // LoadTagData choose one again.
                if (directorTask == null)
                    year = 0;

                LoadTagData();
            }
            catch (Exception ex)
            {
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Returns to personal mode: tasks are queried by the user's own key again, and the year is
        /// chosen afresh.
        /// </summary>
        private void CdeTeam_Cleared(object sender, EventArgs e)
        {
            employeePkId = ApplicationController.CurrentUser.PkId;
            year = 0;

            Title = "Багийн үүрэг даалгавар";

            LoadTagData();
        }
    }
}
