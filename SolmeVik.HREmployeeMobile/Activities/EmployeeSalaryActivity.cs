/*
 * Shows one employee's salary card for a chosen year and month as a two-column grid of labels and
 * amounts. InitControls builds the grid and the filter text, then calls LoadData, which fetches
 * rows for filterYear and filterMonth and passes them through ConvertTable into dataTable. Either
 * the grid body or an empty-state image is then shown. Tapping the filter opens a year and month
 * picker. Its confirm button writes the shared filter fields and date, updates the filter text and
 * reloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.SfDataGrid;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Цалин", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeSalaryActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Holds the last fetched result. ConvertTable reads it, so LoadData must assign it first.
        /// </summary>
        List<EmployeeSalaryCardModel> salaryCardModels;
        DataTable dataTable;
        /// <summary>
        /// Seeds the picker's starting year and month. After a pick it holds the first day of the
        /// chosen month, so reopening the dialog preselects that choice.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Sent with filterMonth to GetEmployeeSalary. Both start at the current year and month,
        /// matching the initial filter text.
        /// </summary>
        int filterYear = DateTime.Now.Year;
        int filterMonth = DateTime.Now.Month;
        SmartTextView txtFilter;
        SmartImageView imgNull;
        GridControl gcSalary;
        LinearLayout llBody;
        public EmployeeSalaryActivity()
        {
            LayoutName = "salary_card";
        }

        public override void InitControls()
        {
            base.InitControls();
            gcSalary = FindViewById<GridControl>("gcSalary");
            txtFilter = FindViewById<SmartTextView>("txtFilter");
            imgNull = FindViewById<SmartImageView>("imgNull");
            llBody = FindViewById<LinearLayout>("llBody");
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            gcSalary.Columns.Add(new GridTextColumn() { MappingName = "Property", TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left });
            // The format uses thousands separators and two decimals, so 1234567.5 shows as
            // 1,234,567.50.
            gcSalary.Columns.Add(new GridNumericColumn() { MappingName = "Value", Format = "###,##0.00", TextAlignment = GravityFlags.CenterVertical | GravityFlags.Right });
            // A header height of zero hides the column titles, leaving only label and amount rows.
            gcSalary.HeaderRowHeight = 0;
            gcSalary.ColumnSizer = ColumnSizer.Star;
            gcSalary.AlternationCount = 2;

            gcSalary.GridStyle.AlternatingRowColor = Color.ParseColor("#F8F8F8");
            gcSalary.AllowEditing = false;
            // CustomStyle limits grid lines to horizontal ones between rows.
            gcSalary.GridStyle = new CustomStyle();
            txtFilter.Text = DateTime.Now.ToString("yyyy/MM");
            // Changing the text from now on reloads the data. The initial text is set before
            // subscribing, so startup loads only once, through the explicit call below.
            txtFilter.TextChanged += (a, b) => { LoadData(); };
            txtFilter.Click += TxtFilter_Click;
            LoadData();
        }

        /// <summary>
        /// Errors are caught here because an async void method cannot pass them to its caller. The
        /// finally block closes the loading overlay whether the fetch succeeds or fails.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    salaryCardModels = await businessLogic.GetEmployeeSalary(filterYear, filterMonth);
                }
                // A null result would throw on Count and end in the error message in the catch
                // block.
                if (salaryCardModels.Count > 0)
                {
                    ConvertTable();
                    gcSalary.ItemsSource = dataTable;
                    imgNull.Visibility = ViewStates.Gone;
                    llBody.Visibility = ViewStates.Visible;
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    llBody.Visibility = ViewStates.Gone;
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
        /// Flattens the models in three passes: every A pair, then every B pair, then every C pair.
        /// Rows are therefore grouped by letter, not by model. A pair is kept only when its name is
        /// non-null and its value is non-zero. For example, models {A "x" 100, B "y" 0} and {A "z"
        /// 20, B null} give the rows x 100 and z 20. The pair y is dropped for its zero value and
        /// the second B pair for its null name.
        /// </summary>
        public void ConvertTable()
        {
            dataTable = new DataTable();
            dataTable.Columns.Add("Property", typeof(string));
            dataTable.Columns.Add("Value", typeof(decimal));
            // A new row is created on every iteration, but only rows passed to Rows.Add join the
            // table. The rest are discarded.
            DataRow dataRow = null;

            for (int i = 0; i < salaryCardModels.Count; i++)
            {
                dataRow = dataTable.NewRow();
                if (salaryCardModels[i].AProperty != null)
                {
                    dataRow["Property"] = salaryCardModels[i].AProperty;
                    dataRow["Value"] = salaryCardModels[i].AValue;
                    if (salaryCardModels[i].AValue != 0)
                    {
                        dataTable.Rows.Add(dataRow);
                    }
                }
            }
            for (int i = 0; i < salaryCardModels.Count; i++)
            {
                dataRow = dataTable.NewRow();
                if (salaryCardModels[i].BProperty != null)
                {
                    dataRow["Property"] = salaryCardModels[i].BProperty;
                    dataRow["Value"] = salaryCardModels[i].BValue;
                    if (salaryCardModels[i].BValue != 0)
                    {
                        dataTable.Rows.Add(dataRow);
                    }
                }
            }
            for (int i = 0; i < salaryCardModels.Count; i++)
            {
                dataRow = dataTable.NewRow();
                if (salaryCardModels[i].CProperty != null)
                {
                    dataRow["Property"] = salaryCardModels[i].CProperty;
                    dataRow["Value"] = salaryCardModels[i].CValue;
                    if (salaryCardModels[i].CValue != 0)
                    {
                        dataTable.Rows.Add(dataRow);
                    }
                }
            }
        }

        private void TxtFilter_Click(object sender, EventArgs e)
        {
            OnCreateDialog();
        }

        /// <summary>
        /// Month is limited to 1 through 12 and year to 1990 through the current year.
        /// </summary>
        public Dialog OnCreateDialog()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            LayoutInflater inflater = LayoutInflater;
            View dialogLayout = inflater.Inflate(Resource.Layout.date_picker_layout, null);
            NumberPicker pickerYear = (NumberPicker)dialogLayout.FindViewById(Resource.Id.pickerYear);
            NumberPicker pickerMonth = (NumberPicker)dialogLayout.FindViewById(Resource.Id.pickerMonth);
            pickerMonth.MinValue = 1;
            pickerMonth.MaxValue = 12;
            pickerMonth.Value = date.Month;
            pickerYear.MinValue = 1990;
            pickerYear.MaxValue = DateTime.Now.Year;
            pickerYear.Value = date.Year;

            builder.SetView(dialogLayout)
               .SetPositiveButton("Сонгох", (sender, e) =>
               {
                   filterYear = pickerYear.Value;
                   filterMonth = pickerMonth.Value;
                   date = new DateTime(pickerYear.Value, pickerMonth.Value, 1);
                   // The month is written without zero padding, so March shows as 3 rather than
                   // the 03 of the initial format. Setting the text also raises TextChanged, which
                   // calls LoadData as well as the explicit call below.
                   txtFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();
                   LoadData();
               })
               .SetNegativeButton("Болих", (sender, e) =>
               {
                   builder.Dispose();
               });
            builder.Create();

            return builder.Show();
        }

        public class CustomStyle : DataGridStyle
        {
            /// <summary>
            /// Horizontal draws lines between rows only, with no vertical column separators.
            /// </summary>
            public override GridLinesVisibility GetGridLinesVisibility()
            {
                return GridLinesVisibility.Horizontal;
            }
        }
    }
}
