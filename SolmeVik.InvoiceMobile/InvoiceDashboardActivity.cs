/*
 * Fills two charts on a dashboard from one server query. The query is filtered by the date
 * filter's range and the current organization. `InitControls` binds the pie and column charts from
 * the layout into fields, and `LoadData` later reads them. `LoadData` sends the query and reads
 * two result tables into `ChartData` lists. The second table feeds the pie chart through its
 * "Invoice" rows, and the first feeds a column chart comparing this year with last year. Any
 * failure is shown as an error, and the loading indicator is closed either way.
 */
using Android.App;
using Android.Content.PM;
using Com.Syncfusion.Charts;
using SolmeVik.Droid.Controls;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "Тайлан", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize))]
    public class InvoiceDashboardActivity : DashboardActivity
    {
        #region Properties

        private SfChart pieChart;

        private SfChart columnChart;
        #endregion

        #region Constructors

        /// <summary>
        /// Both values are set when the object is created, so they hold before any lifecycle method
        /// runs.
        /// </summary>
        public InvoiceDashboardActivity()
        {
            ActivityId = "InvoiceDashboardIM";
            LayoutName = "invoicedashboard_list";
        }

        #endregion

        #region Override Methods

        public override void InitControls()
        {
            base.InitControls();

            // These lookups need the layout to be in place, which is why they follow the base
            // call.
            columnChart = FindViewById<SfChart>(Resource.Id.columnChart);
            pieChart = FindViewById<SfChart>(Resource.Id.pieChart);
        }

        #endregion

        #region Events

        /// <summary>
        /// This is async void, so nothing awaits it; the try block is the only place its exceptions
        /// are caught.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                using (GenericBusinessLogic businessLogic = new GenericBusinessLogic())
                {
                    // These parameter names are what the named query receives. The organization
                    // comes from the current organization's key, so the dashboard only covers that
                    // one organization.
                    List<FENVOTRODbParameter> parameters = new List<FENVOTRODbParameter>()
                    {
                        new FENVOTRODbParameter()
                        {
                            Name = "beginDate",
                            Value = dateFilter.BeginDate
                        },
                        new FENVOTRODbParameter()
                        {
                            Name = "endDate",
                            Value = dateFilter.EndDate
                        },
                        new FENVOTRODbParameter()
                        {
                            Name = "OrganizationPkId",
                            Value = InvoiceUtils.CurrentOrganization.PkId
                        }
                    };

                    var dataSet = await businessLogic.Query("GetIssuedInvoiceDashBoardMobile", parameters.ToArray());
                    // Table index 1 holds the category rows for the pie chart, and index 0 holds
                    // the yearly rows used below.
                    var chartData = DataSetUtils.DataTableToList<ChartData>(dataSet.Tables[1]);
                    if (chartData != null && chartData.Count > 0)
                    {
                        List<ChartData> items = chartData.Where(t => t.Type == "Invoice").ToList();
                        if (items != null && items.Count > 0)
                        {
                            // Only rows typed "Invoice" are charted. When none exist, the pie
                            // chart is left as it was.
                            FillChart("Хугацаандаа байгаа", "Хугацаа хэтэрсэн", pieChart, items, SolmeVik.Droid.Controls.ChartType.Arc);
                        }
                    }

                    var yearData = DataSetUtils.DataTableToList<ChartData>(dataSet.Tables[0]);
                    if (yearData != null && yearData.Count > 0)
                    {
                        // The year data is split by matching `Type` against the year as text. When
                        // `DateTime.Now.Year` is Y, the first list holds rows typed Y and the
                        // second holds rows typed Y−1.
                        var currentYear = DateTime.Now.Year;
                        var year23 = yearData
                            .Where(t => t.Type == currentYear.ToString())
                            .ToList();

                        var year22 = yearData
                            .Where(t => t.Type == (currentYear - 1).ToString())
                            .ToList();

                        // `ToList` returns an empty list rather than null. A year with no rows
                        // therefore still reaches `FillYearChart`, as an empty series.
                        if (year23 != null && year22 != null && yearData.Count > 0)
                        {
                            FillYearChart("Сар", "Дүн", columnChart, year23, year22, "Amount", SolmeVik.Droid.Controls.ChartType.Column);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                // This runs on success and on error alike, so the loading indicator never stays
                // open.
                UserInterfaceUtils.CloseLoading();
            }
        }

        #endregion
    }
}
