/*
 * Shows a manager's work plans in two tabs, one for individual employees and one for teams, each
 * with its own period filter, department tags, search box, average footer and list. OnResume calls
 * LoadDirectorData, which joins the manager's department ids into departmentPkIds and then starts
 * LoadEmployeeData and LoadTeamData. Those fetch plans for the range given by the Begin/End date
 * properties, rebuild the department tags and pass the list to RefreshEmployeeData or
 * RefreshTeamData. The plan type read from local config decides which filter controls
 * ChangeFilterType shows and how the date properties build the range. A change to a filter reloads
 * only its own tab, while a change of plan type reloads both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Android.ComboBox;
using Syncfusion.Android.TabView;
using Android.Graphics;

namespace SolmeVik.HREmployeeMobile.Activities
{
    #region Справка

    /// <summary>
    /// 1. Хүний нөөцийн менежерийн ажиллагаа - Төлөвлөгөө, магадалгаа
    /// </summary>

    #endregion Справка

    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "Ажилтнуудын төлөвлөгөө, гүйцэтгэл")]
    public class DirectorWorkPlanListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Comma-separated primary keys of the manager's departments. LoadDirectorData rebuilds it,
        /// and every plan request sends it; it stays empty when no department comes back.
        /// </summary>
        string departmentPkIds = "";
        /// <summary>
        /// Full employee plan list from the last load. Department tag selection filters from this
        /// list, so it is never replaced by a filtered subset.
        /// </summary>
        List<EmployeeWorkPlanModel> directorEmployeeWorkPlans;
        /// <summary>
        /// Full team plan list from the last load, kept whole for the team tab's department tags in
        /// the same way.
        /// </summary>
        List<EmployeeWorkPlanModel> directorTeamWorkPlans;
        /// <summary>
        /// Recreated on every refresh. The search box and item clicks go through whichever instance
        /// is current, and it stays null until the first refresh.
        /// </summary>
        WorkPlanDirectorEmployeeListAdapter employeePlanAdapter = null;
        WorkPlanDirectorTeamListAdapter teamPlanAdapter = null;
        SfTabView sfTabView;
        /// <summary>
        /// Starting point of the employee month picker, changed only when that dialog's choose
        /// button is pressed.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Starting point of the team month picker, kept apart so the two tabs can show different
        /// months.
        /// </summary>
        DateTime dateTeam = DateTime.Now;
        private SmartDateFilter dateFilterEmployee;
        private SmartDateFilter dateFilterTeam;
        private SmartGridView sgvTask;
        private SmartGridView sgvTeamTask;
        private SearchView svEmployee;
        private SearchView svTeam;
        private LinearLayout llEmployee;
        private LinearLayout llTeam;
        private SmartTagCollection stcEmployeeDepartment;
        private SmartTagCollection stcTeamDepartment;
        private SmartImageView imgNull;
        private SmartImageView imgNullTeam;
        private SmartTextView txtAverageTeam;
        private SmartTextView txtAverageValue;
        private SmartTextView txtFilterTitle;
        private SmartTextView txtFilter;
        private SmartTextView txtFilterTeamTitle;
        private SmartTextView txtTeamFilter;
        private SmartComboBox cmbYear;
        private SmartComboBox cmbSeason;
        private SmartComboBox cmbHalfYear;
        private SmartComboBox cmbTeamYear;
        private SmartComboBox cmbTeamSeason;
        private SmartComboBox cmbTeamHalfYear;
        private CardView cardViewDate;
        private CardView cardViewTeamDate;
        private CardView footerViewTeam;
        private CardView footerViewEmployee;
        private SmartDateEdit dteFilterTeamDay;
        private SmartDateEdit dteFilterDay;
        /// <summary>
        /// Year and month behind the employee range in Month mode. They start at the current month
        /// and change only through OnCreateDialog; the team pair below changes only through
        /// OnCreateTeamDialog.
        /// </summary>
        int filterYear = DateTime.Now.Year;
        int filterMonth = DateTime.Now.Month;
        int filterTeamYear = DateTime.Now.Year;
        int filterTeamMonth = DateTime.Now.Month;
        /// <summary>
        /// Toolbar item created in InitToolBar that opens the plan type dialog.
        /// </summary>
        IMenuItem vwSettings;

        public DirectorWorkPlanListActivity()
        {
            LayoutName = "workplan_director_list";
        }

        /// <summary>
        /// Төлөвлөгөөний төрөл
        /// ( Сар, Улирал, Хагас жил, Өдөр, Жил, Долоо хонок )
        /// </summary>
        public string WorkPlanType => ApplicationUtils.GetLocalConfig("DefaultWorkPlanType", ApplicationUtils.GetConfigurationValue("DefaultWorkPlanType"));

        /// <summary>
        /// Start of the employee-tab range, taken from whichever controls the current plan type
        /// uses. For example, Season with index 2 gives July 1 of the year chosen in cmbYear. Types
        /// without their own branch here, such as Week, take the range from dateFilterEmployee.
        /// </summary>
        public DateTime BeginEmployeeDate
        {
            get
            {
                // WorkPlanType reads the config again on each access, so a type saved by the plan
                // type dialog applies on the next read without any other update.
                if (WorkPlanType == "Month")
                    return new DateTime(filterYear, filterMonth, 1);
                else if (WorkPlanType == "Season")
                {
                    // Season indexes 0 to 3 map to quarters that start in January, April, July and
                    // October. Any other index falls to the first quarter.
                    switch (cmbSeason.SelectedIndex)
                    {
                        case 1:
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 4, 1);
                        case 2:
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 7, 1);
                        case 3:
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 10, 1);
                        default:
                            // Covers index 0 and any index not listed above.
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 1, 1);
                    }
                }
                else if (WorkPlanType == "HalfYear")
                {
                    // Index 1 is the second half, which starts July 1; every other index gives the
                    // first half.
                    int selectedIndex = cmbHalfYear.SelectedIndex;
                    if (selectedIndex == 1)
                        return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 7, 1);
                    else
                        return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 1, 1);
                }
                else if (WorkPlanType == "Day")
                    return dteFilterDay.DateTime;
                else if (WorkPlanType == "Year")
                    return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 1, 1);
                else
                    return dateFilterEmployee.BeginDate;
            }
        }

        /// <summary>
        /// Same mapping as BeginEmployeeDate, but read from the team tab's controls so the two tabs
        /// can show different periods.
        /// </summary>
        public DateTime BeginTeamDate
        {
            get
            {
                if (WorkPlanType == "Month")
                    return new DateTime(filterTeamYear, filterTeamMonth, 1);
                else if (WorkPlanType == "Season")
                {
                    switch (cmbTeamSeason.SelectedIndex)
                    {
                        case 1:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 4, 1);
                        case 2:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 7, 1);
                        case 3:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 10, 1);
                        default:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 1, 1);
                    }
                }
                else if (WorkPlanType == "HalfYear")
                {
                    int selectedIndex = cmbTeamHalfYear.SelectedIndex;
                    if (selectedIndex == 1)
                        return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 7, 1);
                    else
                        return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 1, 1);
                }
                else if (WorkPlanType == "Day")
                    return dteFilterTeamDay.DateTime;
                else if (WorkPlanType == "Year")
                    return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 1, 1);
                else
                    return dateFilterTeam.BeginDate;
            }
        }

        /// <summary>
        /// End of the employee range, matching BeginEmployeeDate case by case. Month mode uses
        /// DaysInMonth, so month 2 ends on the 28th, or on the 29th in a leap year. In Day mode
        /// both ends are the same chosen date.
        /// </summary>
        public DateTime EndEmployeeDate
        {
            get
            {
                if (WorkPlanType == "Month")
                    return new DateTime(filterYear, filterMonth, DateTime.DaysInMonth(filterYear, filterMonth));
                else if (WorkPlanType == "Season")
                {
                    // Quarter ends for indexes 0 to 3 are March 31, June 30, September 30 and
                    // December 31. Any other index ends on March 31, to pair with the January 1
                    // start.
                    switch (cmbSeason.SelectedIndex)
                    {
                        case 1:
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 6, 30);
                        case 2:
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 9, 30);
                        case 3:
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 12, 31);
                        default:
                            return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 3, 31);
                    }
                }
                else if (WorkPlanType == "HalfYear")
                {
                    int selectedIndex = cmbHalfYear.SelectedIndex;
                    if (selectedIndex == 1)
                        return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 12, 31);
                    else
                        return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 6, 30);
                }
                else if (WorkPlanType == "Day")
                    return dteFilterDay.DateTime;
                else if (WorkPlanType == "Year")
                    return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 12, 31);
                else
                    return dateFilterEmployee.EndDate;
            }
        }

        /// <summary>
        /// Team counterpart of EndEmployeeDate, pairing with BeginTeamDate and reading the team
        /// controls.
        /// </summary>
        public DateTime EndTeamDate
        {
            get
            {
                if (WorkPlanType == "Month")
                    return new DateTime(filterTeamYear, filterTeamMonth, DateTime.DaysInMonth(filterTeamYear, filterTeamMonth));
                else if (WorkPlanType == "Season")
                {
                    switch (cmbTeamSeason.SelectedIndex)
                    {
                        case 1:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 6, 30);
                        case 2:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 9, 30);
                        case 3:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 12, 31);
                        default:
                            return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 3, 31);
                    }
                }
                else if (WorkPlanType == "HalfYear")
                {
                    int selectedIndex = cmbTeamHalfYear.SelectedIndex;
                    if (selectedIndex == 1)
                        return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 12, 31);
                    else
                        return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 6, 30);
                }
                else if (WorkPlanType == "Day")
                    return dteFilterTeamDay.DateTime;
                else if (WorkPlanType == "Year")
                    return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 12, 31);
                else
                    return dateFilterTeam.EndDate;
            }
        }

        /// <summary>
        /// Adds one toolbar action with id 0, always shown and drawn with a white list icon.
        /// OnOptionsItemSelected matches on that id.
        /// </summary>
        protected override void InitToolBar(IMenu menu)
        {
            vwSettings = menu.Add(0, 0, 0, "Төлөвлөгөөний төрөл");
            vwSettings.SetShowAsAction(ShowAsAction.Always);
            var iconColor = Color.ParseColor("#ffffff");
            vwSettings.SetIcon(ControlUtils.GetAlertDrawable(this, "list_view", 0, 96, 96, iconColor));
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            // Id 0 is the plan type item added in InitToolBar. The method returns false after the
            // base call whichever item was chosen.
            if (item.ItemId == 0)
            {
                OnCreatePlanTypeDialog();
            }
            return false;
        }

        /// <summary>
        /// Finds every view by name, builds the two tabs, fills and preselects the period combos,
        /// sets which filters are visible and then attaches the handlers. No data is loaded here;
        /// OnResume does that.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            // Lookups use string names, so each name must match an id in the
            // workplan_director_list layout.
            sgvTask = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvTask");
            svEmployee = ResourcesUtils.FindViewById<SearchView>(this, "svEmployee");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            dateFilterEmployee = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilterEmployee");
            dateFilterTeam = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilterTeam");
            txtFilterTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFilterTitle");
            txtFilter = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFilter");
            txtFilterTeamTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFilterTeamTitle");
            txtTeamFilter = ResourcesUtils.FindViewById<SmartTextView>(this, "txtTeamFilter");
            cmbYear = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbYear");
            cmbSeason = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbSeason");
            cmbHalfYear = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbHalfYear");
            cmbTeamYear = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbTeamYear");
            cmbTeamSeason = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbTeamSeason");
            cmbTeamHalfYear = ResourcesUtils.FindViewById<SmartComboBox>(this, "cmbTeamHalfYear");
            cardViewDate = ResourcesUtils.FindViewById<CardView>(this, "cardViewDate");
            cardViewTeamDate = ResourcesUtils.FindViewById<CardView>(this, "cardViewTeamDate");
            footerViewTeam = ResourcesUtils.FindViewById<CardView>(this, "footerViewTeam");
            footerViewEmployee = ResourcesUtils.FindViewById<CardView>(this, "footerViewEmployee");
            dteFilterTeamDay = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteFilterTeamDay");
            dteFilterDay = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteFilterDay");
            sfTabView = ResourcesUtils.FindViewById<SfTabView>(this, "sfTabView");
            sgvTeamTask = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvTeamTask");
            svTeam = ResourcesUtils.FindViewById<SearchView>(this, "svTeam");
            llEmployee = ResourcesUtils.FindViewById<LinearLayout>(this, "llEmployee");
            llTeam = ResourcesUtils.FindViewById<LinearLayout>(this, "llTeam");
            imgNullTeam = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullTeam");
            stcEmployeeDepartment = ResourcesUtils.FindViewById<SmartTagCollection>(this, "stcEmployeeDepartment");
            stcTeamDepartment = ResourcesUtils.FindViewById<SmartTagCollection>(this, "stcTeamDepartment");
            txtAverageTeam = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAverageTeam");
            txtAverageValue = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAverageValue");

            // Tags display their Count, which the load methods set to the number of plans in each
            // department.
            stcEmployeeDepartment.ShowCount = true;
            stcTeamDepartment.ShowCount = true;

            // Keeps the soft keyboard hidden when the screen opens, even though both tabs contain
            // search boxes.
            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            // Both tab bodies are made visible before the tab view hosts them, and the tab view
            // then switches between them.
            llEmployee.Visibility = llTeam.Visibility = ViewStates.Visible;
            sfTabView.VisibleHeaderCount = 2;
            // The employee tab is added first and the team tab second, so they appear in that
            // order.
            sfTabView.Items.Add(new SfTabItem()
            {
                TitleFontColor = ControlUtils.BrandColor,
                SelectionColor = ControlUtils.BrandColor,
                Title = "Ажилтан",
                Content = llEmployee
            });
            sfTabView.Items.Add(new SfTabItem()
            {
                TitleFontColor = ControlUtils.BrandColor,
                SelectionColor = ControlUtils.BrandColor,
                Title = "Баг",
                Content = llTeam
            });
            // Swiping is turned off, so the user changes tabs only by tapping the headers.
            sfTabView.EnableSwiping = false;
            sfTabView.SelectionIndicatorSettings = new Syncfusion.Android.TabView.SelectionIndicatorSettings()
            {
                Color = ControlUtils.BrandColor,
                Position = Syncfusion.Android.TabView.SelectionIndicatorPosition.Bottom,
                StrokeThickness = 1,
            };

            // One list backs both half-year combos, so index 0 means the first half on both tabs.
            var halfYearSource = new List<string>();
            halfYearSource.Add("1-р хагас");
            halfYearSource.Add("2-р хагас");

            cmbHalfYear.DataSource = halfYearSource;
            cmbTeamHalfYear.DataSource = halfYearSource;

            // Preselects the half that contains today: months 1 to 6 give index 0 and months 7 to
            // 12 give index 1.
            if (DateTime.Now.Month < 7)
                cmbTeamHalfYear.SelectedIndex = cmbHalfYear.SelectedIndex = 0;
            else
                cmbTeamHalfYear.SelectedIndex = cmbHalfYear.SelectedIndex = 1;

            var seasonSource = new List<string>();
            seasonSource.Add("1-р улирал");
            seasonSource.Add("2-р улирал");
            seasonSource.Add("3-р улирал");
            seasonSource.Add("4-р улирал");

            cmbSeason.DataSource = seasonSource;
            cmbTeamSeason.DataSource = seasonSource;

            // Preselects today's quarter on both tabs. For example, month 8 falls in the 7 to 9
            // branch and gives index 2.
            if (DateTime.Now.Month < 4)
                cmbTeamSeason.SelectedIndex = cmbSeason.SelectedIndex = 0;
            else if (DateTime.Now.Month >= 4 && DateTime.Now.Month <= 6)
                cmbTeamSeason.SelectedIndex = cmbSeason.SelectedIndex = 1;
            else if (DateTime.Now.Month >= 7 && DateTime.Now.Month <= 9)
                cmbTeamSeason.SelectedIndex = cmbSeason.SelectedIndex = 2;
            else if (DateTime.Now.Month > 9)
                cmbTeamSeason.SelectedIndex = cmbSeason.SelectedIndex = 3;

            var comboSource = new List<string>();
            // Years run from 2015 through next year. If the current year is N, the list ends at
            // N+1.
            for (int i = 2015; i <= DateTime.Now.Year + 1; i++)
            {
                comboSource.Add(i.ToString());
            }

            cmbYear.ShowBorder = false;
            cmbYear.DataSource = comboSource;
            cmbTeamYear.ShowBorder = false;
            cmbTeamYear.DataSource = comboSource;
            // The current year is selected before the SelectionChanged handlers below are
            // attached. The same holds for the season and half-year indexes set above.
            cmbTeamYear.SelectedValue = cmbYear.SelectedValue = DateTime.Now.Year.ToString();

            cmbYear.SelectionChanged += delegate
            {
                // Loads only while the year combo is shown, which is in Season, HalfYear and Year
                // modes. It stays quiet in the other modes.
                if (cmbYear.Visibility != ViewStates.Visible)
                    return;
                LoadEmployeeData();
            };
            cmbTeamYear.SelectionChanged += delegate
            {
                if (cmbTeamYear.Visibility != ViewStates.Visible)
                    return;
                LoadTeamData();
            };

            // Each employee-tab control reloads only the employee tab, and each team control
            // reloads only the team tab.
            dteFilterDay.EditValueChanged += delegate
            {
                LoadEmployeeData();
            };
            dteFilterTeamDay.EditValueChanged += delegate
            {
                LoadTeamData();
            };

            cmbSeason.SelectionChanged += delegate
            {
                LoadEmployeeData();
            };

            cmbTeamSeason.SelectionChanged += delegate
            {
                LoadTeamData();
            };
            cmbHalfYear.SelectionChanged += delegate
            {
                LoadEmployeeData();
            };
            cmbTeamHalfYear.SelectionChanged += delegate
            {
                LoadTeamData();
            };

            // Shows year/month matching the starting values of filterYear and filterMonth, so the
            // label and the Month range agree before any dialog choice.
            txtFilter.Text = txtTeamFilter.Text = string.Format("{0}/{1}", DateTime.Now.Year, DateTime.Now.Month);

            // Sets which filter controls are visible for the saved plan type before any data
            // arrives.
            ChangeFilterType();

            svEmployee.SetQueryHint("Ажилтан хайх");
            svTeam.SetQueryHint("Баг хайх");

            // Typing in a search box filters that tab's current adapter.
            svEmployee.QueryTextChange += new EventHandler<SearchView.QueryTextChangeEventArgs>(svEmployee_QueryTextChange);
            svTeam.QueryTextChange += new EventHandler<SearchView.QueryTextChangeEventArgs>(SvTeam_QueryTextChange);
            // Tapping a department tag rebinds that tab's list to the chosen department or to all
            // of them.
            stcEmployeeDepartment.CurrentItemSelected += new EventItemSelector(StcEmployeeDepartment_CurrentItemSelected);
            stcTeamDepartment.CurrentItemSelected += new EventItemSelector(StcTeamDepartment_CurrentItemSelected);

            // The range filter drives the range in Week mode and in any other type not named in
            // the date properties.
            dateFilterEmployee.EditValueChanged += delegate
            {
                LoadEmployeeData();
            };

            dateFilterTeam.EditValueChanged += delegate
            {
                LoadTeamData();
            };

            // Tapping the year/month label opens the month picker for that tab.
            txtFilter.Click += delegate
            {
                OnCreateDialog();
            };
            txtTeamFilter.Click += delegate
            {
                OnCreateTeamDialog();
            };

            // Tapping a row opens the plan detail screen, on either tab.
            sgvTask.ItemClick += SgvTask_ItemClick;
            sgvTeamTask.ItemClick += SgvTeamTask_ItemClick;
        }

        /// <summary>
        /// Reloads the departments and both lists each time the screen comes back to the
        /// foreground, for example after returning from the plan detail screen.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // LoadDirectorData is async void, so this catch only sees exceptions thrown before its
            // first await. Later failures go to that method's own handler.
            try
            {
                LoadDirectorData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Захирлын өгөгдлүүдийг татах
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                // Cleared first so that the ids from an earlier resume are not appended a second
                // time.
                departmentPkIds = "";
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Departments the current user manages. A null or empty result leaves
                    // departmentPkIds empty.
                    List<Department> directorDepartments = await businessLogic.GetDirectorDepartments();
                    if (directorDepartments != null && directorDepartments.Count > 0)
                    {
                        foreach (Department department in directorDepartments)
                        {
                            // Builds "5,9,12" from departments 5, 9 and 12. The first id goes in
                            // without a leading comma.
                            if (!string.IsNullOrEmpty(departmentPkIds))
                                departmentPkIds = string.Format("{0},{1}", departmentPkIds, department.PkId);
                            else
                                departmentPkIds = string.Format("{0}", department.PkId);
                        }
                    }
                }

                // Both loads read departmentPkIds, so they start only after it is built. They are
                // async void and not awaited, so they run side by side, and the finally below runs
                // once each has reached its first await.
                LoadEmployeeData();
                LoadTeamData();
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
        /// Өгөгдлүүдийг татаж авах
        /// </summary>
        private async void LoadEmployeeData()
        {
            try
            {
                // Starts from an empty list so the field is not null while the request is pending.
                directorEmployeeWorkPlans = new List<EmployeeWorkPlanModel>();

                // Each load shows its own loading indicator and closes it in its finally.
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // "DirectorEmployee" asks for the employee view of the plans. The range comes
                    // from the Begin/End properties for the current plan type, and the type itself
                    // is passed along as well.
                    directorEmployeeWorkPlans = await businessLogic.GetEmployeeWorkPlanByDirector("DirectorEmployee", departmentPkIds, BeginEmployeeDate, EndEmployeeDate, WorkPlanType);
                }

                List<SmartTagModel> tagSources = new List<SmartTagModel>();
                // One tag per department with its plan count. For example, plans in departments 3,
                // 3 and 7 give tag 3 with count 2 and tag 7 with count 1.
                var values = directorEmployeeWorkPlans.GroupBy(a => a.DepartmentPkId).Select(b => new SmartTagModel()
                {
                    Id = b.First().DepartmentPkId.ToString(),
                    Name = b.First().DepartmentName,
                    Count = b.Count(),
                }).ToList();
                // The "All" tag goes first with the total, which is 3 in that example. Its Id is
                // the marker that the tag handlers test for.
                tagSources.Add(new SmartTagModel()
                {
                    Id = "All",
                    Name = "Бүх",
                    Count = values.Sum(a => a.Count)
                });
                tagSources.AddRange(values);
                if (directorEmployeeWorkPlans != null && directorEmployeeWorkPlans.Count > 0)
                {
                    footerViewEmployee.Visibility = ViewStates.Visible;
                    // Average of PlanPercent over all loaded plans. For example, 80, 90 and 100
                    // give 270 / 3 = 90, which ToCurrencyString(0) then formats.
                    txtAverageValue.Text = string.Format("Дундаж гүйцэтгэл: {0}%", (directorEmployeeWorkPlans.Sum(a => a.PlanPercent) / directorEmployeeWorkPlans.Count).ToCurrencyString(0));
                }
                else
                    footerViewEmployee.Visibility = ViewStates.Gone;
                // Index 0 is the All tag, so each reload starts with every department shown.
                stcEmployeeDepartment.SelectedItemIndex = 0;
                stcEmployeeDepartment.ListSource = tagSources;
                stcEmployeeDepartment.RefreshData();

                // Binds the full list; RefreshEmployeeData recomputes the same average for it.
                RefreshEmployeeData(directorEmployeeWorkPlans);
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
        /// Team counterpart of LoadEmployeeData. It requests "DirectorTeam" over the team range,
        /// and it builds the tags and footer inside the using block.
        /// </summary>
        private async void LoadTeamData()
        {
            try
            {
                directorTeamWorkPlans = new List<EmployeeWorkPlanModel>();

                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorTeamWorkPlans = await businessLogic.GetEmployeeWorkPlanByDirector("DirectorTeam", departmentPkIds, BeginTeamDate, EndTeamDate, WorkPlanType);
                    List<SmartTagModel> tagSources = new List<SmartTagModel>();
                    var values = directorTeamWorkPlans.GroupBy(a => a.DepartmentPkId).Select(b => new SmartTagModel()
                    {
                        Id = b.First().DepartmentPkId.ToString(),
                        Name = b.First().DepartmentName,
                        Count = b.Count(),
                    }).ToList();
                    tagSources.Add(new SmartTagModel()
                    {
                        Id = "All",
                        Name = "Бүх",
                        Count = values.Sum(a => a.Count)
                    });
                    // Footer visibility follows whether the load returned any plans. Selecting a
                    // department later changes only the average text, not the footer's visibility.
                    if (directorTeamWorkPlans != null && directorTeamWorkPlans.Count > 0)
                    {
                        footerViewTeam.Visibility = ViewStates.Visible;
                        txtAverageTeam.Text = string.Format("Дундаж гүйцэтгэл: {0}%", (directorTeamWorkPlans.Sum(a => a.PlanPercent) / directorTeamWorkPlans.Count).ToCurrencyString(0));
                    }
                    else
                        footerViewTeam.Visibility = ViewStates.Gone;
                    // Department tags follow the All tag, in the same order as on the employee
                    // tab.
                    tagSources.AddRange(values);
                    stcTeamDepartment.SelectedItemIndex = 0;
                    stcTeamDepartment.ListSource = tagSources;
                    stcTeamDepartment.RefreshData();

                    RefreshTeamData(directorTeamWorkPlans);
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
        /// Binds a new adapter over the given list, which is either the full list or one
        /// department's subset. Any text in the search box is not applied again to the new adapter.
        /// </summary>
        private void RefreshEmployeeData(List<EmployeeWorkPlanModel> lstData)
        {
            employeePlanAdapter = new WorkPlanDirectorEmployeeListAdapter(this, lstData);
            sgvTask.Adapter = employeePlanAdapter;
            if (lstData != null && lstData.Count > 0)
            {
                // Recomputed for the list shown, so choosing a department makes the footer show
                // that department's average.
                txtAverageValue.Text = string.Format("Дундаж гүйцэтгэл: {0}%", (lstData.Sum(a => a.PlanPercent) / lstData.Count).ToCurrencyString(0));
                imgNull.Visibility = ViewStates.Gone;
                sgvTask.Visibility = ViewStates.Visible;
            }
            else
            {
                // On a null or empty list, the placeholder image takes the grid's place.
                imgNull.Visibility = ViewStates.Visible;
                sgvTask.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Team counterpart of RefreshEmployeeData, using the team grid, placeholder and average
        /// text.
        /// </summary>
        private void RefreshTeamData(List<EmployeeWorkPlanModel> lstData)
        {
            teamPlanAdapter = new WorkPlanDirectorTeamListAdapter(this, lstData);
            sgvTeamTask.Adapter = teamPlanAdapter;
            if (lstData != null && lstData.Count > 0)
            {
                txtAverageTeam.Text = string.Format("Дундаж гүйцэтгэл: {0}%", (lstData.Sum(a => a.PlanPercent) / lstData.Count).ToCurrencyString(0));
                imgNullTeam.Visibility = ViewStates.Gone;
                sgvTeamTask.Visibility = ViewStates.Visible;
            }
            else
            {
                imgNullTeam.Visibility = ViewStates.Visible;
                sgvTeamTask.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// For both tabs, shows only the controls that feed the date properties for the current
        /// plan type and hides the rest. Any type other than the five named ones, such as Week,
        /// falls to the last branch and uses the date range filters.
        /// </summary>
        void ChangeFilterType()
        {
            if (WorkPlanType == "Month")
            {
                // Month mode uses the tappable year/month label inside its card.
                txtFilterTitle.Text = txtFilterTeamTitle.Text = "Он/сар :";
                txtFilter.Visibility = txtTeamFilter.Visibility = cardViewDate.Visibility = cardViewTeamDate.Visibility = ViewStates.Visible;
                dteFilterDay.Visibility = dteFilterTeamDay.Visibility = cmbYear.Visibility = cmbTeamYear.Visibility = cmbSeason.Visibility = cmbTeamSeason.Visibility = cmbHalfYear.Visibility = cmbTeamHalfYear.Visibility = dateFilterEmployee.Visibility = dateFilterTeam.Visibility = ViewStates.Gone;
            }
            else if (WorkPlanType == "Season")
            {
                // Season mode shows the year and quarter combos and hides the card that holds the
                // month label.
                txtFilterTitle.Text = txtFilterTeamTitle.Text = "Улирал :";
                cmbYear.Visibility = cmbTeamYear.Visibility = cmbSeason.Visibility = cmbTeamSeason.Visibility = ViewStates.Visible;
                dteFilterDay.Visibility = dteFilterTeamDay.Visibility = txtFilter.Visibility = txtTeamFilter.Visibility = cardViewDate.Visibility = cardViewTeamDate.Visibility = cmbHalfYear.Visibility = cmbTeamHalfYear.Visibility = dateFilterEmployee.Visibility = dateFilterTeam.Visibility = ViewStates.Gone;
            }
            else if (WorkPlanType == "HalfYear")
            {
                // HalfYear mode shows the year and half-year combos.
                txtFilterTitle.Text = txtFilterTeamTitle.Text = "Хагас жил :";
                cmbYear.Visibility = cmbTeamYear.Visibility = cmbHalfYear.Visibility = cmbTeamHalfYear.Visibility = ViewStates.Visible;
                dteFilterDay.Visibility = dteFilterTeamDay.Visibility = txtFilter.Visibility = txtTeamFilter.Visibility = cardViewDate.Visibility = cardViewTeamDate.Visibility = cmbSeason.Visibility = cmbTeamSeason.Visibility = dateFilterEmployee.Visibility = dateFilterTeam.Visibility = ViewStates.Gone;
            }
            else if (WorkPlanType == "Day")
            {
                // Day mode shows the single date editors inside the cards.
                txtFilterTitle.Text = txtFilterTeamTitle.Text = "Өдөр :";
                dteFilterDay.Visibility = dteFilterTeamDay.Visibility = cardViewDate.Visibility = cardViewTeamDate.Visibility = ViewStates.Visible;
                txtFilter.Visibility = txtTeamFilter.Visibility = cmbYear.Visibility = cmbTeamYear.Visibility = cmbSeason.Visibility = cmbTeamSeason.Visibility = cmbHalfYear.Visibility = cmbTeamHalfYear.Visibility = dateFilterEmployee.Visibility = dateFilterTeam.Visibility = ViewStates.Gone;
            }
            else if (WorkPlanType == "Year")
            {
                // Year mode shows only the year combos.
                txtFilterTitle.Text = txtFilterTeamTitle.Text = "Он :";
                cmbYear.Visibility = cmbTeamYear.Visibility = ViewStates.Visible;
                dteFilterDay.Visibility = dteFilterTeamDay.Visibility = txtFilter.Visibility = txtTeamFilter.Visibility = cardViewDate.Visibility = cardViewTeamDate.Visibility = cmbSeason.Visibility = cmbTeamSeason.Visibility = cmbHalfYear.Visibility = cmbTeamHalfYear.Visibility = dateFilterEmployee.Visibility = dateFilterTeam.Visibility = ViewStates.Gone;
            }
            else
            {
                // The fallback shows the range filters, which the date properties read in their
                // final else branch.
                txtFilterTitle.Text = txtFilterTeamTitle.Text = "Огноо :";
                dteFilterDay.Visibility = dteFilterTeamDay.Visibility = cmbYear.Visibility = cmbTeamYear.Visibility = cmbSeason.Visibility = cmbTeamSeason.Visibility = cmbHalfYear.Visibility = cmbTeamHalfYear.Visibility = txtFilter.Visibility = txtTeamFilter.Visibility = ViewStates.Gone;
                dateFilterEmployee.Visibility = dateFilterTeam.Visibility = cardViewDate.Visibility = cardViewTeamDate.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Opens EmployeeWorkPlanLineListActivity for the tapped employee plan. The row is taken
        /// from the current adapter by position, and IsDirector is passed as true.
        /// </summary>
        private void SgvTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var item = employeePlanAdapter[e.Position];
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("WorkPlan", item);
                parameters.Add("IsDirector", true);

                ActivityUtils.StartActivity(typeof(EmployeeWorkPlanLineListActivity), this, parameters);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Passes the typed text to the current adapter's filter. Before the first load the adapter
        /// is null and nothing happens.
        /// </summary>
        private void svEmployee_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            employeePlanAdapter?.Filter.InvokeFilter(e.NewText);
        }

        /// <summary>
        /// Same as SgvTask_ItemClick, but takes the row from the team adapter.
        /// </summary>
        private void SgvTeamTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var item = teamPlanAdapter[e.Position];
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("WorkPlan", item);
                parameters.Add("IsDirector", true);
                ActivityUtils.StartActivity(typeof(EmployeeWorkPlanLineListActivity), this, parameters);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Filters the team adapter. Like the employee search, it does nothing until the first
        /// refresh.
        /// </summary>
        private void SvTeam_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            teamPlanAdapter?.Filter.InvokeFilter(e.NewText);
        }

        private void StcTeamDepartment_CurrentItemSelected(object sender, int position)
        {

            // sender is the SmartTagModel that was tapped; position is not used.
            string selectedId = (sender as SmartTagModel).Id;

            if (selectedId == "All")
            {
                RefreshTeamData(directorTeamWorkPlans);
            }
            else
            {
                // The Id is parsed back to a long and matched against DepartmentPkId on the stored
                // full list. Switching from one department to another therefore never narrows an
                // already narrowed list.
                RefreshTeamData(directorTeamWorkPlans.Where(a => a.DepartmentPkId == Convert.ToInt64(selectedId)).ToList());
            }
        }


        private void StcEmployeeDepartment_CurrentItemSelected(object sender, int position)
        {
            // An Id of "All" brings back every employee plan; any other Id selects one department.
            string selectedId = (sender as SmartTagModel).Id;

            if (selectedId == "All")
            {
                RefreshEmployeeData(directorEmployeeWorkPlans);
            }
            else
            {
                RefreshEmployeeData(directorEmployeeWorkPlans.Where(a => a.DepartmentPkId == Convert.ToInt64(selectedId)).ToList());
            }
        }

        /// <summary>
        /// Огноо сонгох Dialog үзүүлэх/// </summary>
        public Dialog OnCreateDialog()
        {
            // Builds a year/month picker for the employee tab in Month mode. Years run from 1990
            // to the current year, and both pickers start at the last choice kept in date.
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            LayoutInflater inflater = this.LayoutInflater;

            // The numberPicker layout supplies the year and month pickers by id.
            View view = inflater.Inflate(Resource.Layout.numberPicker, null);

            NumberPicker pickerYear = (NumberPicker)view.FindViewById(Resource.Id.year);
            NumberPicker pickerMonth = (NumberPicker)view.FindViewById(Resource.Id.month);
            pickerMonth.MinValue = 1;
            pickerMonth.MaxValue = 12;
            pickerMonth.Value = date.Month;
            pickerYear.MinValue = 1990;
            pickerYear.MaxValue = DateTime.Now.Year;
            pickerYear.Value = date.Year;

            builder.SetView(view)
            // Add action buttons
                        .SetPositiveButton("Сонгох", (sender, e) =>
                        {
                            // Choosing updates the label, the year and month that the Month range
                            // reads, and date, then reloads only the employee tab. For example,
                            // year Y with month 2 gives the label "Y/2" and a range from the 1st
                            // to the last day of February.
                            txtFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();
                            filterYear = pickerYear.Value;
                            filterMonth = pickerMonth.Value;
                            date = new DateTime(pickerYear.Value, pickerMonth.Value, 1);
                            LoadEmployeeData();
                        })
                        .SetNegativeButton("Болих", (sender, e) =>
                        {
                            // Cancelling changes no filter and loads nothing.
                            builder.Dispose();
                        });
            // Show builds and displays the dialog, and the method returns that shown dialog.
            builder.Create();
            return builder.Show();
        }

        /// <summary>
        /// Огноо сонгох Dialog үзүүлэх/// </summary>
        public Dialog OnCreateTeamDialog()
        {
            // Team counterpart of OnCreateDialog. It reads and writes dateTeam, filterTeamYear and
            // filterTeamMonth, and it reloads only the team tab.
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            LayoutInflater inflater = this.LayoutInflater;

            View view = inflater.Inflate(Resource.Layout.numberPicker, null);

            NumberPicker pickerYear = (NumberPicker)view.FindViewById(Resource.Id.year);
            NumberPicker pickerMonth = (NumberPicker)view.FindViewById(Resource.Id.month);
            pickerMonth.MinValue = 1;
            pickerMonth.MaxValue = 12;
            pickerMonth.Value = dateTeam.Month;
            pickerYear.MinValue = 1990;
            pickerYear.MaxValue = DateTime.Now.Year;
            pickerYear.Value = dateTeam.Year;

            builder.SetView(view)
            // Add action buttons
                        .SetPositiveButton("Сонгох", (sender, e) =>
                        {
                            txtTeamFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();
                            filterTeamYear = pickerYear.Value;
                            filterTeamMonth = pickerMonth.Value;
                            dateTeam = new DateTime(pickerYear.Value, pickerMonth.Value, 1);
                            LoadTeamData();
                        })
                        .SetNegativeButton("Болих", (sender, e) =>
                        {
                            builder.Dispose();
                        });
            builder.Create();
            return builder.Show();
        }

        /// <summary>
        /// Lets the user pick the plan type. The choice is saved and applied to the filter controls
        /// at once, and both tabs reload only when the dialog closes after a change.
        /// </summary>
        void OnCreatePlanTypeDialog()
        {
            Dialog dialogPlanType = new Dialog(this);
            dialogPlanType.SetContentView(Resource.Layout.planType);
            Button btnClose = dialogPlanType.FindViewById<Button>(Resource.Id.btnClose);
            RadioGroup radioGroupPlanType = dialogPlanType.FindViewById<RadioGroup>(Resource.Id.radioGroupPlanType);
            RadioButton rbMonth = dialogPlanType.FindViewById<RadioButton>(Resource.Id.rbMonth);
            RadioButton rbWeek = dialogPlanType.FindViewById<RadioButton>(Resource.Id.rbWeek);
            RadioButton rbDay = dialogPlanType.FindViewById<RadioButton>(Resource.Id.rbDay);
            RadioButton rbYear = dialogPlanType.FindViewById<RadioButton>(Resource.Id.rbYear);
            RadioButton rbSeason = dialogPlanType.FindViewById<RadioButton>(Resource.Id.rbSeason);
            RadioButton rbHalfYear = dialogPlanType.FindViewById<RadioButton>(Resource.Id.rbHalfYear);
            // Closing by the button goes through the same dismiss handler as any other way of
            // closing.
            btnClose.Click += delegate
            {
                dialogPlanType.Dismiss();
            };
            // Set by the radio handler. It lets a dismiss without any change skip the reload.
            bool isChanged = false;

            // The current type is checked before the change handler is attached, so this does not
            // count as a change. Values not listed show Month as checked.
            if (WorkPlanType == "HalfYear")
                rbHalfYear.Checked = true;
            else if (WorkPlanType == "Week")
                rbWeek.Checked = true;
            else if (WorkPlanType == "Day")
                rbDay.Checked = true;
            else if (WorkPlanType == "Year")
                rbYear.Checked = true;
            else if (WorkPlanType == "Season")
                rbSeason.Checked = true;
            else
                rbMonth.Checked = true;

            // Every change saves the type under DefaultWorkPlanType, which WorkPlanType reads, and
            // then updates which filter controls are visible.
            radioGroupPlanType.CheckedChange += delegate
            {
                isChanged = true;
                if (rbMonth.Checked)
                {
                    ApplicationUtils.SaveLocalConfig("DefaultWorkPlanType", "Month");
                }
                else if (rbWeek.Checked)
                {
                    ApplicationUtils.SaveLocalConfig("DefaultWorkPlanType", "Week");
                }
                else if (rbDay.Checked)
                {
                    ApplicationUtils.SaveLocalConfig("DefaultWorkPlanType", "Day");
                }
                else if (rbYear.Checked)
                {
                    ApplicationUtils.SaveLocalConfig("DefaultWorkPlanType", "Year");
                }
                else if (rbSeason.Checked)
                {
                    ApplicationUtils.SaveLocalConfig("DefaultWorkPlanType", "Season");
                }
                else if (rbHalfYear.Checked)
                {
                    ApplicationUtils.SaveLocalConfig("DefaultWorkPlanType", "HalfYear");
                }
                ChangeFilterType();
            };

            // The dialog wraps its content, sits at the top right near the toolbar item, and has a
            // transparent background.
            dialogPlanType.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            dialogPlanType.Window.SetGravity(GravityFlags.Top | GravityFlags.Right);
            dialogPlanType.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            // Reloads both tabs once when the dialog closes, rather than on every radio change.
            dialogPlanType.DismissEvent += delegate
            {
                if (isChanged)
                {
                    LoadEmployeeData();
                    LoadTeamData();
                }
            };

            dialogPlanType.Show();
        }
    }
}
