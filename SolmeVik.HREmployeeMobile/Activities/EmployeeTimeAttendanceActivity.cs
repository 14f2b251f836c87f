/*
 * Shows the current user's time-attendance records for the range picked in the date filter, in a
 * read-only grid. InitControls defines the five columns, and each one binds to a property of
 * EmployeeTimeAttendanceModel by name. It then loads the data once and again on every date change.
 * The request passes only the filter's begin and end dates, with no employee id. When there are no
 * rows, the body is hidden and an empty-state image is shown.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System;
using System.Collections.Generic;


namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// These configuration changes are handled by the activity itself, so rotating the device does
    /// not recreate it or reload the data.
    /// </summary>
    [Activity(Label = "Цаг бүртгэлийн жагсаалт", ConfigurationChanges =  Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class EmployeeTimeAttendanceActivity : BaseAppCompatActivity
    {
        List<EmployeeTimeAttendanceModel> employeeTimesList;
        SmartImageView imgNull;
        GridControl gcTimeInfo;
        SmartDateFilter dateFilter;
        LinearLayout llBody;
        public EmployeeTimeAttendanceActivity()
        {
            LayoutName = "employee_time_info";
        }
        public override void InitControls()
        {
            base.InitControls();

            gcTimeInfo = ResourcesUtils.FindViewById<GridControl>(this, "gcTimeInfo");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            dateFilter = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilter");
            llBody = ResourcesUtils.FindViewById<LinearLayout>(this, "llBody");
            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            #region Initialize gcTimeInfo
            // The first argument of each column is the model property name and the second is the
            // header. Date is the first column, and the frozen-column setting in LoadData keeps it
            // pinned while scrolling sideways.
            GridUtils.AddColumn(gcTimeInfo, "Date", "Огноо", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Date).MinimumWidth = 140;
            GridUtils.AddColumn(gcTimeInfo, "DateName", "Гараг", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader).MinimumWidth = 120;
            GridUtils.AddColumn(gcTimeInfo, "DeviceType", "Төхөөрөмжийн төрөл", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader).MinimumWidth = 120;
            GridUtils.AddColumn(gcTimeInfo, "InOutType", "Оролт", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader).MinimumWidth = 120;
            GridUtils.AddColumn(gcTimeInfo, "Time", "Бүртгүүлсэн цаг", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader).MinimumWidth = 120;
            #endregion

            dateFilter.EditValueChanged += (s, ev) => { LoadData(); };

            this.LoadData();
        }

        protected override async void LoadData()
        {
            // The field is reset before the request, so if the call fails the field holds an empty
            // list, not the previous range's rows.
            employeeTimesList = new List<EmployeeTimeAttendanceModel>();
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeTimesList = await businessLogic.GetEmployeeTimeAttendanceData(dateFilter.BeginDate, dateFilter.EndDate);
                }

                if (employeeTimesList.Count > 0)
                {
                    gcTimeInfo.FrozenColumnsCount = 1;
                    // The source is set to null before the new list is assigned, so the grid drops
                    // the previous rows before binding.
                    gcTimeInfo.ItemsSource = null;
                    gcTimeInfo.ItemsSource = employeeTimesList;
                    gcTimeInfo.ScrollingMode = Syncfusion.SfDataGrid.ScrollingMode.Line;
                    // With an alternation count of 2, every second row is drawn in #F8F8F8.
                    gcTimeInfo.AlternationCount = 2;
                    gcTimeInfo.GridStyle.AlternatingRowColor = Color.ParseColor("#F8F8F8");
                    gcTimeInfo.AllowEditing = false;
                    llBody.Visibility = ViewStates.Visible;
                    imgNull.Visibility = ViewStates.Gone;
                }
                else
                {
                    gcTimeInfo.ItemsSource = null;
                    llBody.Visibility = ViewStates.Gone;
                    imgNull.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex) { UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна."); }
            finally { UserInterfaceUtils.CloseLoading(); }
        }
    }
}
