/*
 * Shows daily reports of the employees in the departments the current user directs, with filters
 * for date range, department and search text. InitControls wires the views and events and starts
 * LoadDirectorData, which joins the user's department ids into one comma-separated string and then
 * calls LoadReportData. LoadReportData fetches reports for those departments and the date filter's
 * range, builds one tag per department plus an "All" tag, and binds the full list. Selecting a tag
 * rebinds a subset of directorReports, typing in the search view filters the current adapter, and
 * tapping a row opens EmployeeDailyReportListActivity with that row and the current dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ажилчдын өдрийн тайлан", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DirectorDailyReportListActivity : BaseAppCompatActivity
    {
        #region Fields

        /// <summary>
        /// Replaced on every RefreshEmployeeData call, so item clicks and the search filter always
        /// act on the list for the currently selected tag.
        /// </summary>
        private DirectorDailyReportListAdapter reportListAdapter;
        /// <summary>
        /// Full result of the last fetch; tag selection filters from this list, not from the
        /// adapter, so switching tags never narrows an already narrowed list.
        /// </summary>
        private List<DirectorDailyReportModel> directorReports;
        /// <summary>
        /// Comma-separated department ids passed to the report query; stays empty until
        /// LoadDirectorData has finished.
        /// </summary>
        private string departmentPkIds;
        private SmartDateFilter dateFilter;
        private SmartGridView sgvData;
        private SmartImageView imgNull;
        private SearchView svEmployee;
        private SmartTagCollection tagCollection;

        #endregion

        #region Constructor

        public DirectorDailyReportListActivity()
        {
            LayoutName = "director_dailyreport_list";
        }

        #endregion

        #region Methods

        public override void InitControls()
        {
            base.InitControls();

            dateFilter = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilter");
            sgvData = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvData");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            svEmployee = ResourcesUtils.FindViewById<SearchView>(this, "svEmployee");
            tagCollection = ResourcesUtils.FindViewById<SmartTagCollection>(this, "tagCollection");

            // Keeps the soft keyboard hidden when the screen opens, even though the search view is
            // on the layout.
            Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

            svEmployee.SetQueryHint("Ажилтан хайх");

            sgvData.ItemClick += SgvData_ItemClick;
            svEmployee.QueryTextChange += svEmployee_QueryTextChange;
            tagCollection.CurrentItemSelected += TagCollection_CurrentItemSelected;

            // Starts the load chain; reports are fetched only after the department ids have been
            // resolved.
            LoadDirectorData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // Reloads reports with the current department ids and date filter each time the
                // activity returns to the front, for example after the detail screen closes.
                LoadReportData();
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

        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // Reset so that a repeated call builds a fresh id list instead of appending to the
                // old one.
                departmentPkIds = "";

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    var departments = await businessLogic.GetDirectorDepartments();

                    if (departments != null && departments.Count > 0)
                    {
                        foreach (var item in departments)
                        {
                            // Adds a comma only between ids; for ids 3, 7 and 12 the string grows
                            // as "3", then "3,7", then "3,7,12".
                            if (!string.IsNullOrEmpty(departmentPkIds))
                            {
                                departmentPkIds = $"{departmentPkIds},{item.PkId}";
                            }
                            else
                            {
                                departmentPkIds = $"{item.PkId}";
                            }
                        }
                    }
                }

                // Called even when no departments were returned, in which case the id string stays
                // empty.
                LoadReportData();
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

        private async void LoadReportData()
        {
            try
            {
                // Cleared before the fetch, so if the request throws, the tag handler works on an
                // empty list rather than on reports from an earlier range.
                directorReports = new List<DirectorDailyReportModel>();

                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorReports = await businessLogic.GetEmployeeDailyReportByDirector(departmentPkIds, dateFilter.BeginDate, dateFilter.EndDate);

                    List<SmartTagModel> reportTags = new List<SmartTagModel>();
                    // One tag per department, with its id as text so
                    // TagCollection_CurrentItemSelected can parse it back to long. For example, 3
                    // reports in department 5 and 2 in department 9 give tags (5, 3) and (9, 2),
                    // and the "All" tag gets a count of 5.
                    List<SmartTagModel> departmentTags = directorReports
                                                        .GroupBy(a => a.DepartmentPkId)
                                                        .Select(b => new SmartTagModel()
                                                        {
                                                            Id = b.First().DepartmentPkId.ToString(),
                                                            Name = b.First().DepartmentName,
                                                            Count = b.Count()
                                                        }).ToList();

                    reportTags.Add(new SmartTagModel()
                    {
                        Id = "All",
                        Name = "Бүх",
                        Count = departmentTags.Sum(a => a.Count)
                    });
                    reportTags.AddRange(departmentTags);

                    // The selection is reset to the first entry, the "All" tag, before the new
                    // source is set, so that it matches the unfiltered list bound below.
                    tagCollection.SelectedItemIndex = 0;
                    tagCollection.ListSource = reportTags;
                    tagCollection.RefreshData();

                    RefreshEmployeeData(directorReports);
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
        /// A new adapter is created on each call, so any search filter starts again from lstData.
        /// The empty-state image is shown instead of the grid when lstData is null or empty.
        /// </summary>
        private void RefreshEmployeeData(List<DirectorDailyReportModel> lstData)
        {
            reportListAdapter = new DirectorDailyReportListAdapter(this, lstData);
            sgvData.Adapter = reportListAdapter;

            if (lstData != null && lstData.Count > 0)
            {
                imgNull.Visibility = Android.Views.ViewStates.Gone;
                sgvData.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                imgNull.Visibility = Android.Views.ViewStates.Visible;
                sgvData.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        private void TagCollection_CurrentItemSelected(object sender, int position)
        {
            // The handler receives the selected tag as sender. The "All" id restores the full
            // list; any other id is parsed back to the department key and matched against
            // DepartmentPkId.
            var selectedTag = sender as SmartTagModel;
            if (selectedTag.Id == "All")
            {
                RefreshEmployeeData(directorReports);
            }
            else
            {
                var datas = directorReports.Where(a => a.DepartmentPkId == long.Parse(selectedTag.Id)).ToList();
                RefreshEmployeeData(datas);
            }
        }

        private void SgvData_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The position is resolved through the current adapter rather than
                // directorReports, because the adapter may hold only one department's subset.
                DirectorDailyReportModel directorReport = reportListAdapter[e.Position];
                // The filter's date range is copied onto the model so that the next screen uses
                // the same period.
                directorReport.BeginDate = dateFilter.BeginDate;
                directorReport.EndDate = dateFilter.EndDate;

                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("DirectorDailyReport", directorReport);
                ActivityUtils.StartActivity(typeof(EmployeeDailyReportListActivity), this, dic);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void svEmployee_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            // The adapter is null until the first load has finished, so text typed before then
            // filters nothing.
            if (reportListAdapter != null)
            {
                reportListAdapter.Filter.InvokeFilter(e.NewText);
            }
        }

        #endregion
    }
}
