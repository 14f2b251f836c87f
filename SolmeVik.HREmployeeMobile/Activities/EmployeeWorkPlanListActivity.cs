/*
 * Shows two lists of work plans in separate tabs, one for the employee and one for the team, and
 * each tab keeps its own period filter. A plan type, read from local config with the app
 * configuration as fallback, does two things: ChangeFilterType uses it to pick which filter
 * controls are visible, and the Begin/End date properties use it to turn the selected values into
 * a date range. Each filter control's change handler calls LoadEmployeeData or LoadTeamData. These
 * fetch through the business logic using that range, fill an average-percent footer and rebuild
 * the grid adapter. The toolbar item opens a dialog that saves a new plan type and reloads both
 * tabs when it closes, and tapping a row opens the line list activity for that plan.
 */
using System;
using Android.App;
using Android.Content.PM;
using AndroidX.CardView.Widget;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using SolmeVik.HREmployeeMobile.Entity;
using System.Linq;
using SolmeVik.HREmployeeMobile.Adapters;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.Droid.Core;
using Syncfusion.Android.TabView;
using SolmeVik.FENVOTRO.Droid.Utils;
using Android.Runtime;
using Android.Views.InputMethods;

namespace SolmeVik.HREmployeeMobile.Activities
{
	[Activity(Label = "Миний ажил",
		ScreenOrientation = ScreenOrientation.Portrait)]
	public class EmployeeWorkPlanListActivity : BaseAppCompatActivity
	{
		/// <summary>
		/// Last fetched employee plans. Each load first replaces this with an empty list and then
		/// with the fetch result, which may be null.
		/// </summary>
		private List<EmployeeWorkPlanModel> employeeWorkPlans;
		private List<EmployeeWorkPlanModel> teamWorkPlans;
		/// <summary>
		/// Recreated on every refresh. The row click handler indexes into it by grid position, so
		/// it must be the adapter the grid currently shows.
		/// </summary>
		private EmployeeWorkPlanListAdapter employeePlanAdapter;
		private EmployeeWorkPlanListAdapter teamPlanAdapter;
		private SfTabView sfTabView;
		private SmartDateFilter dateFilterEmployee;
		private SmartDateFilter dateFilterTeam;
		private SmartGridView sgvTask;
		private SmartGridView sgvTeamTask;
		private LinearLayout llEmployee, llTeam;
		private SmartImageView imgNull, imgNullTeam;
		private SmartTextView txtAverageTeam, txtAverageValue, txtFilterTitle, txtFilter, txtFilterTeamTitle, txtTeamFilter;
		private SmartComboBox cmbYear, cmbSeason, cmbHalfYear, cmbTeamYear, cmbTeamSeason, cmbTeamHalfYear;
		private CardView cardViewDate, cardViewTeamDate, footerViewTeam, footerViewEmployee;
		private SmartDateEdit dteFilterTeamDay, dteFilterDay;
		private IMenuItem vwSettings;
		/// <summary>
		/// Year and month that the employee month dialog opens on. Only a confirmed selection
		/// changes it, and always to day 1.
		/// </summary>
		private DateTime date = DateTime.Now;
		private DateTime dateTeam = DateTime.Now;
		/// <summary>
		/// Year and month used by BeginEmployeeDate and EndEmployeeDate when the plan type is
		/// "Month". The employee month dialog sets them, and the team pair below does the same for
		/// the team tab.
		/// </summary>
		private int filterYear = DateTime.Now.Year;
		private int filterMonth = DateTime.Now.Month;
		private int filterTeamYear = DateTime.Now.Year;
		private int filterTeamMonth = DateTime.Now.Month;

		public EmployeeWorkPlanListActivity() { LayoutName = "workplan_employee_list"; }

		/// <summary>
		/// Read fresh on every access, not cached, so a value saved by the plan type dialog applies
		/// on the next read. The stored local setting is used, with the app configuration value
		/// passed as the fallback argument.
		/// </summary>
		public string WorkPlanType
		{
			get
			{
				return ApplicationUtils.GetLocalConfig("DefaultWorkPlanType", ApplicationUtils.GetConfigurationValue("DefaultWorkPlanType"));
			}
		}

		/// <summary>
		/// Start of the employee period. Month gives day 1 of filterYear/filterMonth. Season gives
		/// the start of the quarter for the combo index: index 2 with year Y gives July 1 of Y, and
		/// index 0 or any other index gives January 1. HalfYear gives July 1 for index 1 and
		/// January 1 otherwise. Day gives the date editor's value, and Year gives January 1. Any
		/// other type, such as "Week", takes the range filter's begin date. The year combo value is
		/// parsed with Convert.ToInt32, so it must be a numeric string.
		/// </summary>
		public DateTime BeginEmployeeDate
		{
			get
			{
				if (WorkPlanType == "Month")
				{
					return new DateTime(filterYear, filterMonth, 1);
				}
				else if (WorkPlanType == "Season")
				{
					switch (cmbSeason.SelectedIndex)
					{
						case 1:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 4, 1);
						case 2:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 7, 1);
						case 3:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 10, 1);
						default:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 1, 1);
					}
				}
				else if (WorkPlanType == "HalfYear")
				{
					int idx = cmbHalfYear.SelectedIndex;

					switch (idx)
					{
						case 1:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 7, 1);
						default:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 1, 1);
					}
				}
				else if (WorkPlanType == "Day")
				{
					return dteFilterDay.DateTime;
				}
				else if (WorkPlanType == "Year")
				{
					return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 1, 1);
				}
				else
				{
					return dateFilterEmployee.BeginDate;
				}
			}
		}

		/// <summary>
		/// Team counterpart of BeginEmployeeDate. It reads the team combos, team date editor, team
		/// range filter and filterTeamYear/filterTeamMonth, so the two tabs can show different
		/// periods under the same plan type.
		/// </summary>
		public DateTime BeginTeamDate
		{
			get
			{
				if (WorkPlanType == "Month")
				{
					return new DateTime(filterTeamYear, filterTeamMonth, 1);
				}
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
					int idx = cmbTeamHalfYear.SelectedIndex;

					switch (idx)
					{
						case 1:
							return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 7, 1);
						default:
							return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 1, 1);
					}
				}
				else if (WorkPlanType == "Day")
				{
					return dteFilterTeamDay.DateTime;
				}
				else if (WorkPlanType == "Year")
				{
					return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 1, 1);
				}
				else
				{
					return dateFilterTeam.BeginDate;
				}
			}
		}

		/// <summary>
		/// Inclusive last day of the employee period. Month uses DaysInMonth, so month 2 ends on
		/// day 29 in a leap year and day 28 otherwise. Season ends quarters 0 to 3 on March 31,
		/// June 30, September 30 and December 31. HalfYear ends on December 31 for index 1 and June
		/// 30 otherwise. Day returns the same value as the begin date, which makes a one-day range.
		/// </summary>
		public DateTime EndEmployeeDate
		{
			get
			{
				if (WorkPlanType == "Month")
				{
					return new DateTime(filterYear, filterMonth, DateTime.DaysInMonth(filterYear, filterMonth));
				}
				else if (WorkPlanType == "Season")
				{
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
					int idx = cmbHalfYear.SelectedIndex;

					switch (idx)
					{
						case 1:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 12, 31);
						default:
							return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 6, 30);
					}
				}
				else if (WorkPlanType == "Day")
				{
					return dteFilterDay.DateTime;
				}
				else if (WorkPlanType == "Year")
				{
					return new DateTime(Convert.ToInt32(cmbYear.SelectedValue), 12, 31);
				}
				else
				{
					return dateFilterEmployee.EndDate;
				}
			}
		}

		/// <summary>
		/// Team counterpart of EndEmployeeDate, built from the same team controls and fields as
		/// BeginTeamDate.
		/// </summary>
		public DateTime EndTeamDate
		{
			get
			{
				if (WorkPlanType == "Month")
				{
					return new DateTime(filterTeamYear, filterTeamMonth, DateTime.DaysInMonth(filterTeamYear, filterTeamMonth));
				}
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
					int idx = cmbTeamHalfYear.SelectedIndex;

					switch (idx)
					{
						case 1:
							return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 12, 31);
						default:
							return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 6, 30);
					}
				}
				else if (WorkPlanType == "Day")
				{
					return dteFilterTeamDay.DateTime;
				}
				else if (WorkPlanType == "Year")
				{
					return new DateTime(Convert.ToInt32(cmbTeamYear.SelectedValue), 12, 31);
				}
				else
				{
					return dateFilterTeam.EndDate;
				}
			}
		}

		/// <summary>
		/// Adds the single toolbar item with id 0, which OnOptionsItemSelected matches to open the
		/// plan type dialog. Its icon is tinted white.
		/// </summary>
		protected override void InitToolBar(IMenu menu)
		{
			vwSettings = menu.Add(0, 0, 0, "Төлөвлөгөөний төрөл");
			vwSettings.SetShowAsAction(ShowAsAction.IfRoom);
			var color = (int)Color.ParseColor("#ffffff");
			vwSettings.SetIcon(ControlUtils.GetAlertDrawable(this, "list_view", 0, 96, 96, color));
		}

		/// <summary>
		/// The base handler runs first, and only item id 0 is acted on here.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			base.OnOptionsItemSelected(item);

			switch (item.ItemId)
			{
				case 0:
					OnCreatePlanTypeDialog();
					break;
			}
			return false;
		}

		/// <summary>
		/// The combo data sources and initial selections are set before their change handlers are
		/// attached, so filling the controls starts no loads. The loads themselves come from
		/// OnResume.
		/// </summary>
		public override void InitControls()
		{
			base.InitControls();

			this.sgvTask = this.FindViewById<SmartGridView>("sgvTask");
			this.imgNull = this.FindViewById<SmartImageView>("imgNull");
			this.dateFilterEmployee = this.FindViewById<SmartDateFilter>("dateFilterEmployee");
			this.dateFilterTeam = this.FindViewById<SmartDateFilter>("dateFilterTeam");
			this.txtFilterTitle = this.FindViewById<SmartTextView>("txtFilterTitle");
			this.txtFilter = this.FindViewById<SmartTextView>("txtFilter");
			this.txtFilterTeamTitle = this.FindViewById<SmartTextView>("txtFilterTeamTitle");
			this.txtTeamFilter = this.FindViewById<SmartTextView>("txtTeamFilter");
			this.cmbYear = this.FindViewById<SmartComboBox>("cmbYear");
			this.cmbSeason = this.FindViewById<SmartComboBox>("cmbSeason");
			this.cmbHalfYear = this.FindViewById<SmartComboBox>("cmbHalfYear");
			this.cmbTeamYear = this.FindViewById<SmartComboBox>("cmbTeamYear");
			this.cmbTeamSeason = this.FindViewById<SmartComboBox>("cmbTeamSeason");
			this.cmbTeamHalfYear = this.FindViewById<SmartComboBox>("cmbTeamHalfYear");
			this.cardViewDate = this.FindViewById<CardView>("cardViewDate");
			this.cardViewTeamDate = this.FindViewById<CardView>("cardViewTeamDate");
			this.footerViewTeam = this.FindViewById<CardView>("footerViewTeam");
			this.footerViewEmployee = this.FindViewById<CardView>("footerViewEmployee");
			this.dteFilterTeamDay = this.FindViewById<SmartDateEdit>("dteFilterTeamDay");
			this.dteFilterDay = this.FindViewById<SmartDateEdit>("dteFilterDay");
			this.sfTabView = this.FindViewById<SfTabView>("sfTabView");
			this.sgvTeamTask = this.FindViewById<SmartGridView>("sgvTeamTask");
			this.llEmployee = this.FindViewById<LinearLayout>("llEmployee");
			this.llTeam = this.FindViewById<LinearLayout>("llTeam");
			this.imgNullTeam = this.FindViewById<SmartImageView>("imgNullTeam");
			this.txtAverageTeam = this.FindViewById<SmartTextView>("txtAverageTeam");
			this.txtAverageValue = this.FindViewById<SmartTextView>("txtAverageValue");

			// Keeps the soft keyboard hidden when the screen opens.
			Window.SetSoftInputMode(SoftInput.StateHidden);

			// Both layouts stay visible because they become tab contents, and the tab view decides
			// which one shows.
			this.llEmployee.Visibility = this.llTeam.Visibility = ViewStates.Visible;
			sfTabView.VisibleHeaderCount = 2;
			sfTabView.Items.Add(new SfTabItem { TitleFontColor = ControlUtils.BrandColor, SelectionColor = ControlUtils.BrandColor, Title = "Ажилтан", Content = this.llEmployee });
			sfTabView.Items.Add(new SfTabItem { TitleFontColor = ControlUtils.BrandColor, SelectionColor = ControlUtils.BrandColor,  Title = "Баг", Content = this.llTeam });
			// With swiping off, the user can change tabs only by tapping the headers.
			sfTabView.EnableSwiping = false;

			sfTabView.SelectionIndicatorSettings = new SelectionIndicatorSettings()
			{
				Color = ControlUtils.BrandColor,
				Position = SelectionIndicatorPosition.Bottom,
				StrokeThickness = 1
			};

			// Both half-year combos share this list. Index 0 is the first half and index 1 the
			// second, matching the index checks in the date properties.
			var halfYearLst = new List<string>();

			halfYearLst.Add("1-р хагас");
			halfYearLst.Add("2-р хагас");

			cmbHalfYear.DataSource = halfYearLst;
			cmbTeamHalfYear.DataSource = halfYearLst;

			// Preselects the current half: months 1 to 6 give index 0, and months 7 to 12 give
			// index 1.
			if (DateTime.Now.Month < 7)
			{
				cmbHalfYear.SelectedIndex = cmbTeamHalfYear.SelectedIndex = 0;
			}
			else
			{
				cmbHalfYear.SelectedIndex = cmbTeamHalfYear.SelectedIndex = 1;
			}

			// Four quarters at indexes 0 to 3, the same indexes the Begin/End date switches test.
			var seasonLst = new List<string>();

			seasonLst.Add("1-р улирал");
			seasonLst.Add("2-р улирал");
			seasonLst.Add("3-р улирал");
			seasonLst.Add("4-р улирал");

			cmbSeason.DataSource = seasonLst;
			cmbTeamSeason.DataSource = seasonLst;

			// Preselects the current quarter, and each month falls into exactly one branch. For
			// example, month 5 gives index 1 and month 10 gives index 3.
			if (DateTime.Now.Month < 4)
			{
				cmbSeason.SelectedIndex = cmbTeamSeason.SelectedIndex = 0;
			}
			else if (DateTime.Now.Month >= 4 && DateTime.Now.Month <= 6)
			{
				cmbSeason.SelectedIndex = cmbTeamSeason.SelectedIndex = 1;
			}
			else if (DateTime.Now.Month >= 7 && DateTime.Now.Month <= 9)
			{
				cmbSeason.SelectedIndex = cmbTeamSeason.SelectedIndex = 2;
			}
			else if (DateTime.Now.Month > 9)
			{
				cmbSeason.SelectedIndex = cmbTeamSeason.SelectedIndex = 3;
			}

			// Years from 2015 up to next year inclusive, stored as strings. The date properties
			// parse the selected string back to an int.
			var yearLst = new List<string>();

			for (int i = 2015; i <= DateTime.Now.Year + 1; i++)
			{
				yearLst.Add(i.ToString());
			}

			cmbYear.ShowBorder = false;
			cmbYear.DataSource = yearLst;

			cmbTeamYear.ShowBorder = false;
			cmbTeamYear.DataSource = yearLst;

			// Selects the current year in both year combos. Their handlers are not attached yet,
			// so this starts no load.
			cmbTeamYear.SelectedValue = cmbYear.SelectedValue = DateTime.Now.Year.ToString();

			// Season, HalfYear and Year all use the year combo. The visibility check skips the
			// reload while ChangeFilterType has the combo hidden.
			cmbYear.SelectionChanged += (a, b) =>
			{
				if (cmbYear.Visibility == ViewStates.Visible)
				{
					LoadEmployeeData();
				}
			};

			cmbTeamYear.SelectionChanged += (a, b) =>
			{
				if (cmbTeamYear.Visibility == ViewStates.Visible)
				{
					LoadTeamData();
				}
			};

			// Each remaining filter control reloads only its own tab.
			this.dteFilterDay.EditValueChanged += (a, b) =>
			{
				LoadEmployeeData();
			};

			this.dteFilterTeamDay.EditValueChanged += (a, b) =>
			{
				LoadTeamData();
			};

			cmbSeason.SelectionChanged += (a, b) =>
			{
				LoadEmployeeData();
			};

			cmbTeamSeason.SelectionChanged += (a, b) =>
			{
				LoadTeamData();
			};

			cmbHalfYear.SelectionChanged += (a, b) =>
			{
				LoadEmployeeData();
			};

			cmbTeamHalfYear.SelectionChanged += (a, b) =>
			{
				LoadTeamData();
			};

			// The month labels start at the current year and month, matching the initial filter
			// fields, with no zero padding: month 3 shows as "Y/3". ChangeFilterType then shows
			// the controls for the stored plan type.
			this.txtFilter.Text = this.txtTeamFilter.Text = String.Format("{0}/{1}", DateTime.Now.Year, DateTime.Now.Month);
			ChangeFilterType();

			// Attached after ChangeFilterType, so setting up visibility does not trigger a range
			// filter load.
			this.dateFilterEmployee.EditValueChanged += (a, b) =>
			{
				LoadEmployeeData();
			};

			this.dateFilterTeam.EditValueChanged += (a, b) =>
			{
				LoadTeamData();
			};

			// The month label works as a button that opens the year/month picker for its tab.
			this.txtFilter.Click += (a, b) =>
			{
				OnCreateDialog();
			};

			this.txtTeamFilter.Click += (a, b) =>
			{
				OnCreateTeamDialog();
			};

			this.sgvTask.ItemClick += SgvTask_ItemClick;
			this.sgvTeamTask.ItemClick += SgvTeamTask_ItemClick;
		}

		/// <summary>
		/// Reloads both tabs every time the activity resumes, so coming back from the line list
		/// shows fresh data. The catch only sees synchronous failures, because both loads are async
		/// void and report their own errors.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			try
			{
				LoadEmployeeData();
				LoadTeamData();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Async void, so callers cannot await it and each call starts its own fetch. Several
		/// filter changes in a row therefore run in parallel, and their results are applied in the
		/// order they complete.
		/// </summary>
		private async void LoadEmployeeData()
		{
			try
			{
				// Cleared first, so if the fetch throws, the field holds an empty list rather than
				// the previous period's plans.
				this.employeeWorkPlans = new List<EmployeeWorkPlanModel>();

				UserInterfaceUtils.ShowLoading(this);

				using (var businessLogic = new HREmployeeMobileBusinessLogic())
				{
					// The first argument picks the employee scope and the second is an empty
					// string. The range and plan type are computed at this moment from the current
					// controls.
					this.employeeWorkPlans = await businessLogic.GetEmployeeWorkPlanByDirector("Employee", "", BeginEmployeeDate, EndEmployeeDate, WorkPlanType);

					if (this.employeeWorkPlans != null && this.employeeWorkPlans.Count > 0)
					{
						this.footerViewEmployee.Visibility = ViewStates.Visible;
						// The average is the sum of PlanPercent divided by the count, formatted
						// with zero decimals: plans at 80, 90 and 100 give 270 / 3 = 90. It is
						// computed only for a non-empty list, so the division never sees a zero
						// count.
						this.txtAverageValue.Text = String.Format("Дундаж гүйцэтгэл: {0}%", (this.employeeWorkPlans.Sum(a => a.PlanPercent) / this.employeeWorkPlans.Count).ToCurrencyString(0));
					}
					else
					{
						this.footerViewEmployee.Visibility = ViewStates.Gone;
					}

					this.RefreshEmployeeData(this.employeeWorkPlans);
				}
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
			}
			finally
			{
				// Runs on both success and failure, closing the loading indicator opened above.
				UserInterfaceUtils.CloseLoading();
			}
		}

		/// <summary>
		/// Same flow as LoadEmployeeData, but for the team scope, team date range, team footer and
		/// team grid.
		/// </summary>
		private async void LoadTeamData()
		{
			try
			{
				this.teamWorkPlans = new List<EmployeeWorkPlanModel>();

				UserInterfaceUtils.ShowLoading(this);

				using (var businessLogic = new HREmployeeMobileBusinessLogic())
				{
					this.teamWorkPlans = await businessLogic.GetEmployeeWorkPlanByDirector("Team", "", BeginTeamDate, EndTeamDate, WorkPlanType);

					if (this.teamWorkPlans != null && this.teamWorkPlans.Count > 0)
					{
						this.footerViewTeam.Visibility = ViewStates.Visible;
						this.txtAverageTeam.Text = String.Format("Дундаж гүйцэтгэл: {0}%", (this.teamWorkPlans.Sum(a => a.PlanPercent) / this.teamWorkPlans.Count).ToCurrencyString(0));
					}
					else
					{
						this.footerViewTeam.Visibility = ViewStates.Gone;
					}

					this.RefreshTeamData(this.teamWorkPlans);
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
		/// Builds a new adapter over the list so the row click handler indexes the current data. A
		/// null or empty list hides the grid and shows the empty-state image.
		/// </summary>
		private void RefreshEmployeeData(List<EmployeeWorkPlanModel> lstData)
		{
			employeePlanAdapter = new EmployeeWorkPlanListAdapter(this, lstData);
			this.sgvTask.Adapter = employeePlanAdapter;

			if (lstData != null && lstData.Count > 0)
			{
				this.imgNull.Visibility = ViewStates.Gone;
				this.sgvTask.Visibility = ViewStates.Visible;
			}
			else
			{
				this.imgNull.Visibility = ViewStates.Visible;
				this.sgvTask.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Team counterpart of RefreshEmployeeData, switching the team grid and the team
		/// empty-state image.
		/// </summary>
		private void RefreshTeamData(List<EmployeeWorkPlanModel> lstData)
		{
			teamPlanAdapter = new EmployeeWorkPlanListAdapter(this, lstData);
			this.sgvTeamTask.Adapter = teamPlanAdapter;

			if (lstData != null && lstData.Count > 0)
			{
				this.imgNullTeam.Visibility = ViewStates.Gone;
				this.sgvTeamTask.Visibility = ViewStates.Visible;
			}
			else
			{
				this.imgNullTeam.Visibility = ViewStates.Visible;
				this.sgvTeamTask.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Shows the controls for the current plan type on both tabs, hides the rest and sets the
		/// title labels. Month shows the month label in the date card. Season and HalfYear show
		/// their period combo plus the year combo. Day shows the date editor in the card, and Year
		/// shows only the year combo. Any other type shows the range filter in the card. It does
		/// not reload; callers do that.
		/// </summary>
		private void ChangeFilterType()
		{
			if (WorkPlanType == "Month")
			{
				this.txtFilterTitle.Text = this.txtFilterTeamTitle.Text = "Он/сар :";

				this.txtFilter.Visibility = this.txtTeamFilter.Visibility = this.cardViewDate.Visibility = this.cardViewTeamDate.Visibility = ViewStates.Visible;

				this.dteFilterDay.Visibility = this.dteFilterTeamDay.Visibility = this.cmbYear.Visibility = this.cmbTeamYear.Visibility = this.cmbSeason.Visibility = this.cmbTeamSeason.Visibility =
					this.cmbHalfYear.Visibility = this.cmbTeamHalfYear.Visibility = this.dateFilterEmployee.Visibility = this.dateFilterTeam.Visibility = ViewStates.Gone;
			}
			else if (WorkPlanType == "Season")
			{
				this.txtFilterTitle.Text = this.txtFilterTeamTitle.Text = "Улирал :";

				this.cmbSeason.Visibility = this.cmbTeamSeason.Visibility = this.cmbYear.Visibility = this.cmbTeamYear.Visibility = ViewStates.Visible;

				this.dteFilterDay.Visibility = this.dteFilterTeamDay.Visibility = this.txtFilter.Visibility = this.txtTeamFilter.Visibility = this.cardViewDate.Visibility = this.cardViewTeamDate.Visibility =
					this.cmbHalfYear.Visibility = this.cmbTeamHalfYear.Visibility = this.dateFilterEmployee.Visibility = this.dateFilterTeam.Visibility = ViewStates.Gone;
			}
			else if (WorkPlanType == "HalfYear")
			{
				this.txtFilterTitle.Text = this.txtFilterTeamTitle.Text ="Хагас жил :";

				this.cmbHalfYear.Visibility = this.cmbTeamHalfYear.Visibility = this.cmbYear.Visibility = this.cmbTeamYear.Visibility = ViewStates.Visible;

				this.dteFilterDay.Visibility = this.dteFilterTeamDay.Visibility = this.txtFilter.Visibility = this.txtTeamFilter.Visibility = this.cardViewDate.Visibility = this.cardViewTeamDate.Visibility =
					this.cmbSeason.Visibility = this.cmbTeamSeason.Visibility = this.dateFilterEmployee.Visibility = this.dateFilterTeam.Visibility = ViewStates.Gone;
			}
			else if (WorkPlanType == "Day")
			{
				this.txtFilterTitle.Text = this.txtFilterTeamTitle.Text = "Өдөр :";

				this.dteFilterDay.Visibility = this.dteFilterTeamDay.Visibility = this.cardViewDate.Visibility = this.cardViewTeamDate.Visibility = ViewStates.Visible;

				this.txtFilter.Visibility = this.txtTeamFilter.Visibility = this.cmbYear.Visibility = this.cmbTeamYear.Visibility = this.cmbSeason.Visibility = this.cmbTeamSeason.Visibility =
					this.cmbHalfYear.Visibility = this.cmbTeamHalfYear.Visibility = this.dateFilterEmployee.Visibility = this.dateFilterTeam.Visibility = ViewStates.Gone;
			}
			else if (WorkPlanType == "Year")
			{
				this.txtFilterTitle.Text = this.txtFilterTeamTitle.Text = "Он :";

				this.cmbYear.Visibility = this.cmbTeamYear.Visibility = ViewStates.Visible;

				this.cmbHalfYear.Visibility = this.cmbTeamHalfYear.Visibility = this.dteFilterDay.Visibility = this.dteFilterTeamDay.Visibility = this.txtFilter.Visibility = this.txtTeamFilter.Visibility =
					this.cardViewDate.Visibility = this.cardViewTeamDate.Visibility = this.cmbSeason.Visibility = this.cmbTeamSeason.Visibility = this.dateFilterEmployee.Visibility = this.dateFilterTeam.Visibility = ViewStates.Gone;
			}
			else
			{
				this.txtFilterTitle.Text = this.txtFilterTeamTitle.Text = "Огноо :";

				this.dateFilterEmployee.Visibility = this.dateFilterTeam.Visibility = this.cardViewDate.Visibility = this.cardViewTeamDate.Visibility = ViewStates.Visible;

				this.dteFilterDay.Visibility = this.dteFilterTeamDay.Visibility = this.cmbYear.Visibility = this.cmbTeamYear.Visibility = this.cmbSeason.Visibility = this.cmbTeamSeason.Visibility =
					this.cmbHalfYear.Visibility = this.cmbTeamHalfYear.Visibility = this.txtFilter.Visibility = this.txtTeamFilter.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Passes the tapped plan to the line list activity under the key "WorkPlan". The position
		/// matches the adapter because RefreshEmployeeData sets the adapter and the grid together.
		/// </summary>
		private void SgvTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var productionPlanItem = this.employeePlanAdapter[e.Position];
				var parameters = new Dictionary<string, object>();
				parameters.Add("WorkPlan", productionPlanItem);
				ActivityUtils.StartActivity(typeof(EmployeeWorkPlanLineListActivity), this, parameters);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Applies the search text to the current employee adapter's filter. The null-conditional
		/// skips this before the first load has created an adapter.
		/// </summary>
		private void svEmployee_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
		{
			this.employeePlanAdapter?.Filter.InvokeFilter(e.NewText);
		}

		private void SgvTeamTask_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var productionPlanItem = this.teamPlanAdapter[e.Position];
				var parameters = new Dictionary<string, object>();
				parameters.Add("WorkPlan", productionPlanItem);
				ActivityUtils.StartActivity(typeof(EmployeeWorkPlanLineListActivity), this, parameters);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Team counterpart, filtering the current team adapter.
		/// </summary>
		private void SvTeam_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
		{
			this.teamPlanAdapter?.Filter.InvokeFilter(e.NewText);
		}

		/// <summary>
		/// Year/month picker for the employee tab, opening on this.date. Months range from 1 to 12
		/// and years from 1990 to the current year. Confirming updates the label, the month filter
		/// fields and date, then reloads only the employee tab. Cancelling leaves all of them
		/// unchanged.
		/// </summary>
		public Dialog OnCreateDialog()
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(this);

			LayoutInflater inflater = LayoutInflater;

			View dialogView = inflater.Inflate(Resource.Layout.layout_year_month_dialog, null);
			NumberPicker pickerYear = (NumberPicker)dialogView.FindViewById(Resource.Id.pickerYear);
			NumberPicker pickerMonth = (NumberPicker)dialogView.FindViewById(Resource.Id.pickerMonth);
			pickerMonth.MinValue = 1;
			pickerMonth.MaxValue = 12;
			pickerMonth.Value = this.date.Month;
			pickerYear.MinValue = 1990;
			pickerYear.MaxValue = DateTime.Now.Year;
			pickerYear.Value = this.date.Year;

			builder.SetView(dialogView)
				.SetPositiveButton("Сонгох", (sender, e) =>
				{
					this.txtFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();

					this.filterYear = pickerYear.Value;
					this.filterMonth = pickerMonth.Value;
					// Day 1 is valid in every month, so this constructor cannot fail for a picked
					// value.
					this.date = new DateTime(pickerYear.Value, pickerMonth.Value, 1);

					LoadEmployeeData();
				})
				.SetNegativeButton("Болих", (sender, e) =>
				{
					builder.Dispose();
				});

			builder.Create();
			return builder.Show();
		}

		/// <summary>
		/// Same dialog for the team tab. It reads and writes dateTeam and the team filter fields
		/// and reloads only the team tab.
		/// </summary>
		public Dialog OnCreateTeamDialog()
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(this);

			LayoutInflater inflater = LayoutInflater;

			View dialogView = inflater.Inflate(Resource.Layout.layout_year_month_dialog, null);
			NumberPicker pickerYear = (NumberPicker)dialogView.FindViewById(Resource.Id.pickerYear);
			NumberPicker pickerMonth = (NumberPicker)dialogView.FindViewById(Resource.Id.pickerMonth);
			pickerMonth.MinValue = 1;
			pickerMonth.MaxValue = 12;
			pickerMonth.Value = this.dateTeam.Month;
			pickerYear.MinValue = 1990;
			pickerYear.MaxValue = DateTime.Now.Year;
			pickerYear.Value = this.dateTeam.Year;

			builder.SetView(dialogView)
				.SetPositiveButton("Сонгох", (sender, e) =>
				{
					this.txtTeamFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();

					this.filterTeamYear = pickerYear.Value;
					this.filterTeamMonth = pickerMonth.Value;
					this.dateTeam = new DateTime(pickerYear.Value, pickerMonth.Value, 1);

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
		/// Dialog for choosing the plan type. The current type's radio is checked before the
		/// CheckedChange handler is attached, so this preselection neither saves nor marks a
		/// change. Any unlisted type shows Month as checked.
		/// </summary>
		private void OnCreatePlanTypeDialog()
		{
			Dialog dialogPlanType = new Dialog(this);
			dialogPlanType.SetContentView(Resource.Layout.task_plan_type_employee_list);

			Button btnClose = (Button)dialogPlanType.FindViewById(Resource.Id.btnClose);
			RadioGroup rgPlanType = (RadioGroup)dialogPlanType.FindViewById(Resource.Id.rgPlanType);
			RadioButton rbMonth = (RadioButton)dialogPlanType.FindViewById(Resource.Id.rbMonth);
			RadioButton rbWeek = (RadioButton)dialogPlanType.FindViewById(Resource.Id.rbWeek);
			RadioButton rbDay = (RadioButton)dialogPlanType.FindViewById(Resource.Id.rbDay);
			RadioButton rbYear = (RadioButton)dialogPlanType.FindViewById(Resource.Id.rbYear);
			RadioButton rbSeason = (RadioButton)dialogPlanType.FindViewById(Resource.Id.rbSeason);
			RadioButton rbHalfYear = (RadioButton)dialogPlanType.FindViewById(Resource.Id.rbHalfYear);

			btnClose.Click += (a, b) =>
			{
				dialogPlanType.Dismiss();
			};

			bool isChanged = false;

			if (WorkPlanType == "HalfYear")
			{
				rbHalfYear.Checked = true;
			}
			else if (WorkPlanType == "Week")
			{
				rbWeek.Checked = true;
			}
			else if (WorkPlanType == "Day")
			{
				rbDay.Checked = true;
			}
			else if (WorkPlanType == "Year")
			{
				rbYear.Checked = true;
			}
			else if (WorkPlanType == "Season")
			{
				rbSeason.Checked = true;
			}
			else
			{
				rbMonth.Checked = true;
			}

			// Each change saves the type right away and swaps the visible filter controls. The
			// reload waits until the dialog closes, so several changes in a row cause one reload
			// of each tab.
			rgPlanType.CheckedChange += (s, e) =>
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

			// The dialog wraps its content, sits at the top right and has a transparent window
			// background, so only the layout's own shape shows.
			dialogPlanType.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			dialogPlanType.Window.SetGravity(GravityFlags.Top | GravityFlags.Right);
			dialogPlanType.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

			// Fires on any dismissal, whether from the close button or elsewhere, and reloads both
			// tabs only if the type changed while the dialog was open.
			dialogPlanType.DismissEvent += (a, b) =>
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
