/*
 * Shows the current user's director tasks in two tabs, one for employee tasks and one for team
 * tasks. Each tab has a strip of year tags, a strip of department tags and a task grid. Picking a
 * tag narrows the grid, and the search box filters it as text is typed. InitControls builds the
 * tabs, wires every handler and checks whether the user may add tasks. OnResume reloads both tabs:
 * each tag loader settles the year, fetches the department tags for it and then calls its task
 * loader, which builds the grid and the department strip. The selection fields live across
 * reloads, so a tab keeps its year and department when the screen resumes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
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
using Syncfusion.Android.TabView;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Locked to portrait. The layout name set in the constructor ties the activity to its view
    /// file, and the base class is expected to inflate it before InitControls looks up views by
    /// name.
    /// </summary>
    [Activity(Label = "Ажилчдын үүрэг даалгавар", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DirectorTaskListActivity : BaseAppCompatActivity
    {
        #region Data
        /// <summary>
        /// Employee-tab tasks from the last load. Replaced wholesale on each reload, never merged.
        /// </summary>
        private List<DirectorTaskModel> directorTasks;
        /// <summary>
        /// Team-tab tasks from the last load, kept apart from the employee list so each tab filters
        /// and reloads on its own.
        /// </summary>
        private List<DirectorTaskModel> directorTeamTasks;
        /// <summary>
        /// Department lines with request type RequestDirector for the current user. Only their
        /// count is used: an empty list hides both add buttons.
        /// </summary>
        private List<DepartmentLine> departmentLines;
        /// <summary>
        /// Department tags for the employee tab. After a task load this list always holds an extra
        /// "all" tag with id "0" in first position.
        /// </summary>
        private List<TagModel> departmentTagModel;
        private List<TagModel> departmentTeamTagModel;
        /// <summary>
        /// Year tags for the employee tab. Their TagId is the year as text and is parsed back with
        /// Convert.ToInt16.
        /// </summary>
        private List<TagModel> yearTagModel;
        private List<TagModel> yearTeamTagModel;
        /// <summary>
        /// Kept as a field because the item click and search handlers index into and filter this
        /// adapter, not the raw list.
        /// </summary>
        private DirectorTaskListAdapter directorTaskAdapter;
        private DirectorTeamTaskListAdapter teamTaskAdapter;
        #endregion

        #region Selection
        /// <summary>
        /// Employee-tab department filter. Zero means the "all" tag, and it is reset to zero
        /// whenever a new year is picked.
        /// </summary>
        private long departmentPkId;
        private long teamDepartmentPkId;
        /// <summary>
        /// Employee-tab year filter. Zero means not yet chosen, and LoadTagData fills in a default
        /// the first time. Once set, it survives resumes.
        /// </summary>
        private short year;
        private short teamYear;
        #endregion

        /// <summary>
        /// Only records the layout name; views are looked up later in InitControls.
        /// </summary>
        public DirectorTaskListActivity()
        {
            LayoutName = "director_tasks";
        }
        #region Views
        private Syncfusion.Android.TabView.SfTabView sfTabView;
        private SmartGridView sgvTask;
        private SmartGridView sgvTeamTask;
        private SearchView svEmployee;
        private SearchView svTeam;
        private LinearLayout llYear;
        private LinearLayout llYearTeam;
        private LinearLayout llEmployee;
        private LinearLayout llTeam;
        private GridView gvDepartmentTag;
        private GridView gvYearTag;
        private GridView gvTeamDepartmentTag;
        private GridView gvTeamYearTag;
        private SmartImageView imgNull;
        private SmartImageView imgNullTeam;
        private FloatingActionButton btnAdd;
        private FloatingActionButton btnTeamAdd;
        #endregion

        #region Methods
        /// <summary>
        /// Looks up every view, builds the two tabs around the employee and team containers, then
        /// attaches the handlers. Handlers are attached only after all lookups, so a missing view
        /// fails here rather than inside an event. Task data is not loaded here, only the
        /// add-button check; the lists arrive through OnResume.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();
            sgvTask = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvTask");
            svEmployee = ResourcesUtils.FindViewById<SearchView>(this, "svEmployee");
            llYear = ResourcesUtils.FindViewById<LinearLayout>(this, "llYear");
            gvDepartmentTag = ResourcesUtils.FindViewById<GridView>(this, "gvDepartmentTag");
            gvYearTag = ResourcesUtils.FindViewById<GridView>(this, "gvYearTag");
            btnAdd = ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnAdd");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            sfTabView = ResourcesUtils.FindViewById<Syncfusion.Android.TabView.SfTabView>(this, "sfTabView");
            
             sgvTeamTask = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvTeamTask");
            svTeam = ResourcesUtils.FindViewById<SearchView>(this, "svTeam");
            llEmployee = ResourcesUtils.FindViewById<LinearLayout>(this, "llEmployee");
            llTeam = ResourcesUtils.FindViewById<LinearLayout>(this, "llTeam");
            llYearTeam = ResourcesUtils.FindViewById<LinearLayout>(this, "llYearTeam");
             gvTeamDepartmentTag = ResourcesUtils.FindViewById<GridView>(this, "gvTeamDepartmentTag");
            gvTeamYearTag = ResourcesUtils.FindViewById<GridView>(this, "gvTeamYearTag");
            btnTeamAdd =  ResourcesUtils.FindViewById<FloatingActionButton>(this, "btnTeamAdd");
            imgNullTeam = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullTeam");
            // Keeps the keyboard from opening for the search boxes when the screen appears.
            Window.SetSoftInputMode(SoftInput.StateHidden);
            // Both containers must be visible before they become tab content, otherwise the
            // selected tab would show an empty page.
            llEmployee.Visibility = llTeam.Visibility = ViewStates.Visible;
            // Two headers shown at once, matching the two items added below, so neither tab
            // scrolls out of view.
            sfTabView.VisibleHeaderCount = 2;
            sfTabView.Items.Add(new Syncfusion.Android.TabView.SfTabItem()
            {
                TitleFontColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                SelectionColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                Title = "Ажилтан",
                Content = llEmployee
            });
            sfTabView.Items.Add(new Syncfusion.Android.TabView.SfTabItem()
            {
                TitleFontColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                SelectionColor = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                Title = "Баг",
                Content = llTeam
            });
            // A one-pixel indicator drawn above the selected header in the brand color.
            sfTabView.SelectionIndicatorSettings = new SelectionIndicatorSettings()
            {
                Color = FENVOTRO.Droid.Utils.ControlUtils.BrandColor,
                Position = SelectionIndicatorPosition.Top,
                StrokeThickness = 1
            };

            svEmployee.SetQueryHint("Ажилтан хайх");
            svTeam.SetQueryHint("Баг хайх");
            // Employee and team handlers are paired one for one. Each pair touches only its own
            // tab's fields, so the two tabs never share selection state.
            svEmployee.QueryTextChange += SvEmployee_QueryTextChange;
            svTeam.QueryTextChange += SvTeam_QueryTextChange;
            gvDepartmentTag.ItemClick += DepartmentTagGrid_ItemClick;
            gvTeamDepartmentTag.ItemClick += GvTeamDepartmentTag_ItemClick;
            gvYearTag.ItemClick += GvYearTag_ItemClick;
            gvTeamYearTag.ItemClick += GvTeamYearTag_ItemClick;
            sgvTask.ItemClick += SgvTask_ItemClick;
            sgvTeamTask.ItemClick += SgvTeamTask_ItemClick;
            btnAdd.Click += BtnAdd_Click;
            btnTeamAdd.Click += BtnTeamAdd_Click;
            // Started without awaiting. It only toggles the add buttons once its query returns,
            // while the rest of InitControls has already finished.
            LoadDirectorData();
        }
        #endregion

        /// <summary>
        /// Android calls this each time the screen returns to the foreground, so the lists are
        /// refreshed after a task is added or opened in a child screen.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                   // Both loaders are async void and run side by side. Each shows and closes the
                   // loading indicator and reports its own errors, so this catch sees only errors
                   // thrown before their first await.
                   LoadTagData();
                   LoadTeamTagData();
               
                
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        #region Data Loader
        /// <summary>
        /// Decides whether the current user may add tasks. Any matching department line keeps the
        /// add buttons; none hides both.
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                departmentLines = new List<DepartmentLine>();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The filter text is built by appending the user's numeric PkId. The empty
                    // second argument passes no further option to GetAll.
                    var departmentLinesTask = businessLogic.GetAll<DepartmentLine>("RequestType = 'RequestDirector' AND EmployeePkId = " + ApplicationController.CurrentUser.PkId.ToString(), "");
                    var departmentLinesResult = await departmentLinesTask;
                    departmentLines = departmentLinesResult.Cast<DepartmentLine>().ToList();
                }
                // A null or empty result hides both the employee and team add buttons. There is no
                // branch that shows them again, so they stay as the layout left them otherwise.
                if (departmentLines == null || departmentLines.Count < 1)
                {
                    btnAdd.Visibility = ViewStates.Gone;
                    btnTeamAdd.Visibility = ViewStates.Gone;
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
        /// First half of the employee-tab refresh. It fetches the year tags, settles the year,
        /// fetches the department tags for that year and fills the year strip, then hands off to
        /// LoadTaskData. The department list is fetched here but drawn in LoadTaskData, after the
        /// "all" tag is added.
        /// </summary>
        private async void LoadTagData()
        {
            try
            {
                departmentTagModel = new List<TagModel>();
                yearTagModel = new List<TagModel>();
                // A shared loading indicator. Every loader closes it in its finally block, so the
                // first loader to finish hides it even if another is still running.
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    
                    // The "Y" first argument requests year tags. The fourth argument "N" marks the
                    // employee tab, where the team loader passes "Y". The zero year asks for no
                    // year filter.
                    yearTagModel = await businessLogic.GetDirectorTaskTags("Y", ApplicationController.CurrentUser.PkId,"Y","N", 0,0,0);
                    if(yearTagModel != null&&yearTagModel.Count>0)
                    {
                        llYear.Visibility = ViewStates.Visible;
                        // A year chosen earlier, by tap or by a previous load, is kept. Only the
                        // first load picks a default.
                        if (year == 0)
                        {
                            // Prefers the current calendar year when it appears among the tags.
                            if (yearTagModel.Where(a => Convert.ToInt32(a.TagId) == DateTime.Now.Year).Count() > 0)
                            {
                                year = Convert.ToInt16(DateTime.Now.Year);
                            }
                            else
                            {
                                // Otherwise takes the greatest TagId. This is a text sort, which
                                // matches numeric order for four-digit years: if the tags hold
                                // only two past years, the later one wins.
                                year = Convert.ToInt16(yearTagModel.OrderByDescending(a => a.TagId).FirstOrDefault().TagId);
                            }
                        }
                        // The "D" first argument requests department tags, limited to the year
                        // just settled.
                        departmentTagModel = await businessLogic.GetDirectorTaskTags("D", ApplicationController.CurrentUser.PkId,"Y","N", year, 0,0);

                        var yearTab = yearTagModel.Count;
                        // Each tag gets 320 pixels in a single row, with one column per tag. For
                        // example, 3 year tags give a width of 960 and 3 columns.
                        var yearWidth = (int)((160 * yearTab) * 2);
                        var yearLayout = new LinearLayout.LayoutParams(yearWidth, LinearLayout.LayoutParams.WrapContent);
                        gvYearTag.LayoutParameters = yearLayout;
                        gvYearTag.NumColumns = yearTab;
                        TagModelAdapter yearTagAdapter = new TagModelAdapter(this, yearTagModel);
                        gvYearTag.Adapter = yearTagAdapter;
                        yearTagAdapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        llYear.Visibility = ViewStates.Gone;
                    }
                    
                }
                // Runs after the using block, so the task query opens its own business-logic
                // instance. It also runs when there are no year tags, in which case year stays 0.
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
        /// Second half of the employee-tab refresh. It queries tasks for the selected department
        /// and year, swaps in a new adapter, switches between the grid and the empty image, adds
        /// the "all" tag, redraws the department strip and restores the checked tags. A department
        /// tap calls it directly, reusing the department tags from the last LoadTagData.
        /// </summary>
        private async void LoadTaskData()
        {
            try
            {
                directorTasks = new List<DirectorTaskModel>();
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // "Employee" selects the employee task set. Department 0 stands for all
                    // departments, matching the "all" tag.
                    directorTasks = await businessLogic.GetDirectorTasks("Employee",departmentPkId,year);
                }
                // A new adapter replaces the old one, which also drops any text filter the search
                // box had applied.
                directorTaskAdapter = new DirectorTaskListAdapter(this, directorTasks);
                sgvTask.Adapter = directorTaskAdapter;
                // With no tasks, the placeholder image replaces the grid.
                if (directorTasks != null && directorTasks.Count > 0)
                {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvTask.Visibility = ViewStates.Visible;
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvTask.Visibility = ViewStates.Gone;
                }
                var allCount = directorTasks.Count();
                // Adds the "all" tag only if missing, because a department tap reruns this method
                // on the same list. Its count is the sum of the others: tags 12 with count 3 and 5
                // with count 2 give an "all" tag with count 5.
                if (departmentTagModel.Where(a => a.TagId == "0").Count() < 1)
                {
                    departmentTagModel.Add(new TagModel()
                    {
                        TagName = "Бүх",
                        TagId = "0",
                        TagCount = departmentTagModel.Sum(a => a.TagCount)
                    });
                }
                // Numeric sort puts "0" first: 12, 5 and 0 become 0, 5, 12. That makes position 0
                // the "all" tag for the check below.
                departmentTagModel = departmentTagModel.OrderBy(a => Convert.ToInt64(a.TagId)).ToList();
                if (departmentTagModel != null && departmentTagModel.Count > 0)
                {
                    var tabCount = departmentTagModel.Count;
                    var tabWidth = (int)((160 * tabCount) * 2);
                    var layout = new LinearLayout.LayoutParams(tabWidth, LinearLayout.LayoutParams.WrapContent);
                    gvDepartmentTag.LayoutParameters = layout;
                    gvDepartmentTag.NumColumns = tabCount;
                    var tagModelAdapter = new TagModelAdapter(this, departmentTagModel);
                    gvDepartmentTag.Adapter = tagModelAdapter;
                    tagModelAdapter.NotifyDataSetChanged();

                    // No department chosen means the "all" tag at position 0 is checked.
                    if (departmentPkId == 0)
                    {
                        gvDepartmentTag.SetItemChecked(0, true);
                    }
                }
                // Finds the chosen department by comparing its id as text with each TagId, then
                // checks that position.
                if (departmentPkId != 0)
                {
                    int position = departmentTagModel.FindIndex(a => a.TagId == departmentPkId.ToString());
                    gvDepartmentTag.SetItemChecked(position, true);
                }
                // Checks the year tag whose TagId equals the selected year written as text.
                if (year != 0)
                {
                    int position = yearTagModel.FindIndex(a => a.TagId == year.ToString());
                    gvYearTag.SetItemChecked(position, true);
                }
                svEmployee.ClearFocus();
                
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
        /// Team-tab twin of LoadTagData. It uses the team year and department fields, the team
        /// grids and "Y" as the fourth tag argument, then hands off to LoadTeamTaskData.
        /// </summary>
        private async void LoadTeamTagData()
        {
            try
            {
                departmentTeamTagModel = new List<TagModel>();
                yearTeamTagModel = new List<TagModel>();
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Same call as the employee year tags, except the fourth argument is "Y" for
                    // the team set.
                    yearTeamTagModel = await businessLogic.GetDirectorTaskTags("Y", ApplicationController.CurrentUser.PkId,"Y","Y", 0,0,0);
                    if (yearTeamTagModel != null && yearTeamTagModel.Count > 0)
                    {
                        llYearTeam.Visibility = ViewStates.Visible;
                        if (teamYear == 0)
                        {
                            if (yearTeamTagModel.Where(a => Convert.ToInt32(a.TagId) == DateTime.Now.Year).Count() > 0)
                            {
                                teamYear = Convert.ToInt16(DateTime.Now.Year);
                            }
                            else
                            {
                                teamYear = Convert.ToInt16(yearTeamTagModel.OrderByDescending(a => a.TagId).FirstOrDefault().TagId);
                            }
                        }
                        // Team department tags for the settled team year.
                        departmentTeamTagModel = await businessLogic.GetDirectorTaskTags("D", ApplicationController.CurrentUser.PkId,"Y","Y", teamYear, 0,0);

                        var yearTab = yearTeamTagModel.Count;
                        var yearWidth = (int)((160 * yearTab) * 2);
                        var yearLayout = new LinearLayout.LayoutParams(yearWidth, LinearLayout.LayoutParams.WrapContent);
                        gvTeamYearTag.LayoutParameters = yearLayout;
                        gvTeamYearTag.NumColumns = yearTab;
                        TagModelAdapter yearTagAdapter = new TagModelAdapter(this, yearTeamTagModel);
                        gvTeamYearTag.Adapter = yearTagAdapter;
                        yearTagAdapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        llYearTeam.Visibility = ViewStates.Gone;
                    }

                }
                // Runs even when there are no team year tags, with teamYear still 0 on a first
                // load.
                LoadTeamTaskData();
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
        /// Team-tab twin of LoadTaskData. It queries the "Team" task set, builds the team adapter
        /// and redraws the team department strip, with the same "all"-tag rule and the same
        /// restoring of checked tags.
        /// </summary>
        private async void LoadTeamTaskData()
        {
            try
            {
                directorTeamTasks = new List<DirectorTaskModel>();
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Department 0 means all team departments. The year comes from the team tab's
                    // own selection, not the employee tab's.
                    directorTeamTasks = await businessLogic.GetDirectorTasks("Team", teamDepartmentPkId, teamYear);
                }
                teamTaskAdapter = new DirectorTeamTaskListAdapter(this, directorTeamTasks);
                sgvTeamTask.Adapter = teamTaskAdapter;
                if (directorTeamTasks != null && directorTeamTasks.Count > 0)
                {
                    imgNullTeam.Visibility = ViewStates.Gone;
                    sgvTeamTask.Visibility = ViewStates.Visible;
                }
                else
                {
                    imgNullTeam.Visibility = ViewStates.Visible;
                    sgvTeamTask.Visibility = ViewStates.Gone;
                }
                var allCount = directorTeamTasks.Count();
                // Added only once per department list, as in the employee tab. Its count is the
                // sum of the team department counts.
                if (departmentTeamTagModel.Where(a => a.TagId == "0").Count() < 1)
                {
                    departmentTeamTagModel.Add(new TagModel()
                    {
                        TagName = "Бүх",
                        TagId = "0",
                        TagCount = departmentTeamTagModel.Sum(a => a.TagCount)
                    });
                }
                departmentTeamTagModel = departmentTeamTagModel.OrderBy(a => Convert.ToInt64(a.TagId)).ToList();
                if (departmentTeamTagModel != null && departmentTeamTagModel.Count > 0)
                {
                    var tabCount = departmentTeamTagModel.Count;
                    var tabWidth = (int)((160 * tabCount) * 2);
                    var layout = new LinearLayout.LayoutParams(tabWidth, LinearLayout.LayoutParams.WrapContent);
                    gvTeamDepartmentTag.LayoutParameters = layout;
                    gvTeamDepartmentTag.NumColumns = tabCount;
                    var tagModelAdapter = new TagModelAdapter(this, departmentTeamTagModel);
                    gvTeamDepartmentTag.Adapter = tagModelAdapter;
                    tagModelAdapter.NotifyDataSetChanged();

                    // The "all" tag sits at position 0 after the numeric sort, so it is checked
                    // when no team department is chosen.
                    if (teamDepartmentPkId == 0)
                    {
                        gvTeamDepartmentTag.SetItemChecked(0, true);
                    }
                }
                if (teamDepartmentPkId != 0)
                {
                    int position = departmentTeamTagModel.FindIndex(a => a.TagId == teamDepartmentPkId.ToString());
                    gvTeamDepartmentTag.SetItemChecked(position, true);
                }
                if (teamYear != 0)
                {
                    int position = yearTeamTagModel.FindIndex(a => a.TagId == teamYear.ToString());
                    gvTeamYearTag.SetItemChecked(position, true);
                }
                svTeam.ClearFocus();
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
        #region Listeners
        /// <summary>
        /// Opens the employee task list for the tapped task and passes the employee tab's year. The
        /// task is read from the adapter, the same object the grid displays.
        /// </summary>
        private void SgvTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var task = directorTaskAdapter[e.Position];
                Dictionary<string, object> extra = new Dictionary<string, object>();
                extra.Add("DirectorTask", task);
                // Stored as a short, the same type as the year field.
                extra.Add("Year", year);
                ActivityUtils.StartActivity(typeof(EmployeeTaskListActivity), this, extra);

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Keeps the year, changes only the department and reloads the tasks without fetching tags
        /// again.
        /// </summary>
        private void DepartmentTagGrid_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            departmentPkId = Convert.ToInt64(departmentTagModel[e.Position].TagId);
            LoadTaskData();
        }

        /// <summary>
        /// A new year changes which departments exist, so the department resets to "all" and the
        /// full tag load runs again.
        /// </summary>
        private void GvYearTag_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            year = Convert.ToInt16(yearTagModel[e.Position].TagId);
            departmentPkId = 0;
            LoadTagData();
        }

        /// <summary>
        /// The null check covers typing before the first task load has created the adapter.
        /// </summary>
        private void SvEmployee_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            directorTaskAdapter?.Filter.InvokeFilter(e.NewText);
        }
        /// <summary>
        /// Opens the task editor in editable mode with no team flag, that is, for an employee task.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, object> extra = new Dictionary<string, object> { { "isEditable", true} };
                ActivityUtils.StartActivity<TaskLineActivity>(this, extra);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Same editor as the employee add button, with "isTeam" also set.
        /// </summary>
        private void BtnTeamAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Both flags are passed as extras to TaskLineActivity.
                Dictionary<string, object> extra = new Dictionary<string, object> { { "isEditable", true },{ "isTeam", true } };
                ActivityUtils.StartActivity<TaskLineActivity>(this, extra);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the team task list rather than the employee one, passing the team year and the
        /// team flag along with the tapped task.
        /// </summary>
        private void SgvTeamTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var task = teamTaskAdapter[e.Position];
                Dictionary<string, object> extra = new Dictionary<string, object>();
                extra.Add("DirectorTask", task);
                extra.Add("Year", teamYear);
                extra.Add("isTeam", true);
                ActivityUtils.StartActivity(typeof(TeamTaskListActivity), this, extra);

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Team-tab twin of the year tap: it resets the team department to "all" and reruns the
        /// team tag load.
        /// </summary>
        private void GvTeamYearTag_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            teamYear = Convert.ToInt16(yearTeamTagModel[e.Position].TagId);
            teamDepartmentPkId = 0;
            LoadTeamTagData();
        }

        /// <summary>
        /// Reloads only the team tasks, reusing the team department tags from the last tag load.
        /// </summary>
        private void GvTeamDepartmentTag_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            teamDepartmentPkId =  Convert.ToInt64(departmentTeamTagModel[e.Position].TagId);
            LoadTeamTaskData();
        }

        /// <summary>
        /// Filters the team adapter. The null check covers typing before the first team load.
        /// </summary>
        private void SvTeam_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            teamTaskAdapter?.Filter.InvokeFilter(e.NewText);
        }
        #endregion
    }
}
