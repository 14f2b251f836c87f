/*
 * Builds an invoice dashboard screen that shows a quantity and an amount for each of eight invoice
 * cards, plus a pie chart. The constructor sets the screen's id and layout name, then InitControls
 * looks up every control, places two content layouts into a two-tab view, and hooks each card to a
 * handler that opens a detail activity. LoadData runs eight list queries, four for issued and four
 * for received invoices, plus one chart query. They run one after another against a single
 * business logic instance, and each list result goes to a matching Refresh method that writes its
 * card's texts. A loading indicator covers the whole sequence, and any exception is shown as an
 * error.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Charts;
using Newtonsoft.Json;
using Syncfusion.Android.TabView;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.InvoiceMobile.BusinessLogic;
using ZXing.Mobile;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using static SolmeVik.FENVOTRO.Droid.Utils.ControlUtils;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Common;

#endregion

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// A BaseLayout-based screen. Its state is the looked-up controls and a static action that
    /// points at the reload routine of the most recently initialized instance.
    /// </summary>
    public class InvoiceActivity : BaseLayout
    {
        #region -- Member --
        SfTabView sfTabView;
        private ListView lvIssuedInvoice;
        private ListView lvReceivedInvoice;

        /// <summary>
        /// Each pair below holds the quantity text and the amount text for one card. The plain, OF,
        /// Paid and Cancelled pairs receive issued-invoice results; the New, RPaid, Rof and
        /// RCancelled pairs receive received-invoice results, as routed in LoadData.
        /// </summary>
        private SmartTextView txtTotalQty;
        private SmartTextView txtTotalAmount;

        private SmartTextView txtOFTotalQty;
        private SmartTextView txtOFTotalAmount;


        private SmartTextView txtPaidTotalQty;
        private SmartTextView txtPaidTotalAmount;


        private SmartTextView txtCancelledTotalQty;
        private SmartTextView txtCancelledTotalAmount;

        private SmartTextView txtNewTotalQty;
        private SmartTextView txtNewTotalAmount;

        private SmartTextView txtRPaidTotalQty;
        private SmartTextView txtRPaidTotalAmount;

        private SmartTextView txtRofTotalQty;
        private SmartTextView txtRofTotalAmount;

        private SmartTextView txtRCancelledTotalQty;
        private SmartTextView txtRCancelledTotalAmount;
        public ImageView ivNoData;
        SfChart pieChart;
        public SmartDateFilter dteFilterDate;
        /// <summary>
        /// Assigned in InitControls to this instance's LoadData, so invoking it reruns the queries
        /// for that screen. Because it is static, each newly built instance replaces the previous
        /// target, and it is null until the first instance has initialized.
        /// </summary>
        public static Action LoadDataAction;
        #endregion

        #region -- Constructors --

        /// <summary>
        /// The id and layout name are set before InitControls runs, so they are already in place
        /// for the base class when the controls are looked up.
        /// </summary>
        public InvoiceActivity(Context context) : base(context)
        {
            ActivityId = nameof(InvoiceActivity);
            LayoutName = "invoice_menu";

            InitControls();
        }

        #endregion

        #region -- Private Methods --

        public override void InitControls()
        {
            // Runs the base setup first, so anything it prepares is in place before the lookups
            // below read from View.
            base.InitControls();

            var view = View;

            pieChart = FindViewById<SfChart>(Resource.Id.pieChart);

            txtTotalQty = FindViewById<SmartTextView>(Resource.Id.txtTotalQty);
            txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
            txtOFTotalQty = FindViewById<SmartTextView>(Resource.Id.txtOFTotalQty);
            txtOFTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtOFTotalAmount);
            txtPaidTotalQty = FindViewById<SmartTextView>(Resource.Id.txtPaidTotalQty);
            txtPaidTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtPaidTotalAmount);
            txtCancelledTotalQty = FindViewById<SmartTextView>(Resource.Id.txtCancelledTotalQty);
            txtCancelledTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtCancelledTotalAmount);
            txtNewTotalQty = FindViewById<SmartTextView>(Resource.Id.txtNewTotalQty);
            txtNewTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtNewTotalAmount);
            txtRPaidTotalQty = FindViewById<SmartTextView>(Resource.Id.txtRPaidTotalQty);
            txtRPaidTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtRPaidTotalAmount);
            txtRofTotalQty = FindViewById<SmartTextView>(Resource.Id.txtRofTotalQty);
            txtRofTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtRofTotalAmount);
            txtRCancelledTotalQty = FindViewById<SmartTextView>(Resource.Id.txtRCancelledTotalQty);
            txtRCancelledTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtRCancelledTotalAmount);


            // The content layouts and the eight cards are looked up by resource name rather than
            // by generated id. Each card gets exactly one click handler further down.
            var linearLayout1 = ResourcesUtils.FindViewById<RelativeLayout>(View, "linearLayout1");
            var linearLayout2 = ResourcesUtils.FindViewById<RelativeLayout>(View, "linearLayout2");

            var cvPIssuedInvoice = ResourcesUtils.FindViewById<CardView>(View, "cvPendingIssuedInvoice");
            var cvPView = ResourcesUtils.FindViewById<CardView>(View, "cvPaidIssuedInvoice");
            var cvOverFlow = ResourcesUtils.FindViewById<CardView>(View, "cvOverFlowIssuedInvoice");
            var cvCancelled = ResourcesUtils.FindViewById<CardView>(View, "cvCancelledIssuedInvoice");

            var cvNewReceivedInvoice = ResourcesUtils.FindViewById<CardView>(View, "cvNewReceivedInvoice");
            var cvPaidReceivedInvoice = ResourcesUtils.FindViewById<CardView>(View, "cvPaidReceivedInvoice");
            var cvOverFlowReceivedInvoice = ResourcesUtils.FindViewById<CardView>(View, "cvOverFlowReceivedInvoice");
            var cvCancelledReceivedInvoice = ResourcesUtils.FindViewById<CardView>(View, "cvCancelledReceivedInvoice");

            var btnAdd = FindViewById<FloatingActionButton>(Resource.Id.btnAdd);

            sfTabView = ResourcesUtils.FindViewById<SfTabView>(View, "sfTabView");
            lvIssuedInvoice = ResourcesUtils.FindViewById<ListView>(View, "lvIssuedInvoice");
            lvReceivedInvoice = ResourcesUtils.FindViewById<ListView>(View, "lvReceivedInvoice");


            // Both content layouts are forced visible before they become tab contents, whatever
            // visibility the layout file gives them.
            linearLayout1.Visibility = linearLayout2.Visibility = ViewStates.Visible;

            // Two matches the two tab items added next, so both headers are shown together.
            sfTabView.VisibleHeaderCount = 2;
            sfTabView.Items.Add(new SfTabItem { TitleFontColor = BrandColor, SelectionColor = BrandColor, Title = "Илгээсэн", Content = linearLayout1 });
            sfTabView.Items.Add(new SfTabItem { TitleFontColor = BrandColor, SelectionColor = BrandColor, Title = "Ирсэн", Content = linearLayout2 });
            // The selection indicator uses the brand color, sits at the top of the header, is 2
            // thick, and uses a short animation duration of 10.
            sfTabView.SelectionIndicatorSettings = new SelectionIndicatorSettings() { Color = BrandColor, Position = SelectionIndicatorPosition.Top, StrokeThickness = 2, AnimationDuration = 10 };

            // The first four cards open issued-invoice lists and the next four open
            // received-invoice lists. Each card is wired exactly once, so calling InitControls
            // again on the same views would add duplicate handlers.
            cvPIssuedInvoice.Click += cvPendingIssuedInvoice_Click;
            cvPView.Click += cvPaidIssuedInvoice_Click;
            cvOverFlow.Click += cvOverFlowIssuedInvoice_Click;
            cvCancelled.Click += cvCancelledIssuedInvoice_Click;

            cvNewReceivedInvoice.Click += cvNewReceivedInvoice_Click;
            cvPaidReceivedInvoice.Click += cvPaidReceivedInvoice_Click;
            cvOverFlowReceivedInvoice.Click += cvOverFlowReceivedInvoice_Click;
            cvCancelledReceivedInvoice.Click += cvCancelledReceivedInvoice_Click;

            btnAdd.Click += btnAdd_Click;
            LoadDataAction = this.LoadData;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or observe its failures. Every
        /// exception inside is caught here and reported, and the finally block closes the loading
        /// indicator whether the queries succeed or throw. If one call throws partway, the cards
        /// updated before it keep their new texts and the later cards keep their old ones.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                // All windows are measured back from now. The recent lists use the last 14 days.
                // The overflow lists run from one year ago up to 14 days ago. The paid, cancelled
                // and chart queries cover the whole past year. For example, an invoice dated 20
                // days ago falls inside the overflow window but outside the 14-day window.
                var endDate = DateTime.Now;
                var beginDate = endDate.AddDays(-14);
                var dashboardBeginDate = endDate.AddDays(-14);
                var chartBeginDate = endDate.AddYears(-1);
                UserInterfaceUtils.ShowLoading(ActivityContext);
                // One instance serves all nine calls. It is disposed when the using block ends,
                // after the last await or when a call throws.
                using (var businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // The first argument names the category to fetch, and the last argument is 0
                    // in every call on this screen.
                    var data = await businessLogic.GetAllInvoiceDocumentList("IssuedInvoice", beginDate, DateTime.Now, 0);

                    // When the result is null, the totals are skipped, and the Refresh call below
                    // returns early, so the card keeps whatever it showed before.
                    if (data != null)
                    {
                        txtTotalQty.Text = string.Format("{0}", Tools.QtyToText(data.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                        txtTotalAmount.Text = string.Format("{0}", Tools.AmountToText(data.Sum(a => a.TotalAmount)));
                    }

                    RefreshDataIssued(data); 

                    // This window ends at dashboardBeginDate rather than at now, so it stops
                    // exactly where the 14-day window of the IssuedInvoice query starts.
                    var dataOverFlow = await businessLogic.GetAllInvoiceDocumentList("IssuedInvoiceOverFlow", chartBeginDate, dashboardBeginDate, 0);

                    if (dataOverFlow != null)
                    {
                        txtOFTotalQty.Text = string.Format("{0}", Tools.QtyToText(dataOverFlow.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                        txtOFTotalAmount.Text = string.Format("{0}", Tools.AmountToText(dataOverFlow.Sum(a => a.TotalAmount)));
                    }

                    RefreshDataIssuedOF(dataOverFlow);

                    // The paid and cancelled issued queries reach back a year and end at the
                    // current time, read again at the moment of the call.
                    var dataPaid = await businessLogic.GetAllInvoiceDocumentList("IssuedInvoicePaid", chartBeginDate, DateTime.Now, 0);

                    if (dataPaid != null)
                    {
                        txtPaidTotalQty.Text = string.Format("{0}", Tools.QtyToText(dataPaid.Where(a => a.PaymentStatus == "P").Sum(a => a.TotalQty)));
                        txtPaidTotalAmount.Text = string.Format("{0}", Tools.AmountToText(dataPaid.Sum(a => a.TotalAmount)));
                    }

                    RefreshDataIssuedPaid(dataPaid);

                    var dataCancelled = await businessLogic.GetAllInvoiceDocumentList("IssuedInvoiceCancelled", chartBeginDate, DateTime.Now, 0);

                    if (dataCancelled != null)
                    {
                        txtCancelledTotalQty.Text = string.Format("{0}", Tools.QtyToText(dataCancelled.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                        txtCancelledTotalAmount.Text = string.Format("{0}", Tools.AmountToText(dataCancelled.Sum(a => a.TotalAmount)));
                    }

                    RefreshDataIssuedCancelled(dataCancelled);

                    // Received categories use a separate list method but the same date windows as
                    // their issued counterparts.
                    var dataReceive = await businessLogic.GetAllReceivedInvoiceDocumentList("ReceivedInvoice", beginDate, DateTime.Now, 0);

                    if (dataReceive != null)
                    {
                        txtNewTotalQty.Text = string.Format("{0}", Tools.QtyToText(dataReceive.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                        txtNewTotalAmount.Text = string.Format("{0}", Tools.AmountToText(dataReceive.Sum(a => a.TotalAmount)));
                    }

                    RefreshDataReceived(dataReceive);

                    // Like the issued overflow query, this one stops where the 14-day received
                    // window begins.
                    var dataReceiveOverFlow = await businessLogic.GetAllReceivedInvoiceDocumentList("ReceivedInvoiceOverFlow", chartBeginDate, dashboardBeginDate, 0);
                    if (dataReceiveOverFlow != null)
                    {
                        txtRofTotalQty.Text = string.Format("{0}", Tools.QtyToText(dataReceiveOverFlow.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                        txtRofTotalAmount.Text = string.Format("{0}", Tools.AmountToText(dataReceiveOverFlow.Sum(a => a.TotalAmount)));
                    }
                    RefreshDataReceivedOF(dataReceiveOverFlow);

                    var dataReceivePaid = await businessLogic.GetAllReceivedInvoiceDocumentList("ReceivedInvoicePaid", chartBeginDate, DateTime.Now, 0);
                    if (dataReceivePaid != null)
                    {
                        txtRPaidTotalQty.Text = string.Format("{0}", Tools.QtyToText(dataReceivePaid.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                        txtRPaidTotalAmount.Text = string.Format("{0}", Tools.AmountToText(dataReceivePaid.Sum(a => a.TotalAmount)));
                    }
                    RefreshDataReceivedPaid(dataReceivePaid);

                    var dataReceiveCancelled = await businessLogic.GetAllReceivedInvoiceDocumentList("ReceivedInvoiceCancelled", chartBeginDate, DateTime.Now, 0);
                    if (dataReceiveCancelled != null)
                    {
                        txtRCancelledTotalQty.Text = string.Format("{0}", Tools.QtyToText(dataReceiveCancelled.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                        txtRCancelledTotalAmount.Text = string.Format("{0}", Tools.AmountToText(dataReceiveCancelled.Sum(a => a.TotalAmount)));
                    }
                    RefreshDataReceivedCancelled(dataReceiveCancelled);

                    // The chart query covers the past year. Only rows whose Type is "Invoice"
                    // reach the pie. If there are no such rows, or the result is null, the chart
                    // is left as it was.
                    var chartData = await businessLogic.GetIssuedInvoiceDashBoardMobile(chartBeginDate, DateTime.Now);

                    if(chartData != null)
                    {
                        List<ChartData> lstChart = chartData.FindAll(t => t.Type == "Invoice").ToList();
                        if (lstChart != null && lstChart.Count > 0)
                        {

                            // A new DashboardActivity is created here, and its FillChartQty
                            // receives the two series labels, the pie control, the filtered rows
                            // and the pie chart type.
                            var dashboardActivity = new DashboardActivity();
                            dashboardActivity.FillChartQty("Хугацаандаа байгаа", "Хугацаа хэтэрсэн", 
                                pieChart, lstChart, ChartType.Pie);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from a query, a lookup or the chart step ends up here and is shown
                // with a fixed title. The finally block still runs afterwards.
                UserInterfaceUtils.ShowError(ActivityContext, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Writes the list size as the quantity and the sum of TotalAmount as the amount, both
        /// through Conversion.ToCurrencyString with 2 as the second argument. For example, three
        /// invoices of 100, 250 and 50 give a count of 3 and an amount of 400 before formatting. A
        /// null list returns without touching the texts, and an empty list gives 0 for both.
        /// </summary>
        private void RefreshDataIssued(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        /// <summary>
        /// Same rule as RefreshDataIssued, applied to the issued overflow pair.
        /// </summary>
        private void RefreshDataIssuedOF(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtOFTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtOFTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        /// <summary>
        /// Counts every row in the list, regardless of its payment status, and writes the count and
        /// summed amount to the issued paid pair.
        /// </summary>
        private void RefreshDataIssuedPaid(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtPaidTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtPaidTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        /// <summary>
        /// Writes the count and summed amount of the issued cancelled list. A null list leaves the
        /// pair unchanged.
        /// </summary>
        private void RefreshDataIssuedCancelled(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtCancelledTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtCancelledTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        /// <summary>
        /// Feeds the new received card from the 14-day received query result.
        /// </summary>
        private void RefreshDataReceived(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtNewTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtNewTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        /// <summary>
        /// Feeds the received overflow pair from the result of the window that ends 14 days before
        /// now.
        /// </summary>
        private void RefreshDataReceivedOF(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtRofTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtRofTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        /// <summary>
        /// Writes the count and total of the received paid list, using the same null and empty
        /// rules as the others.
        /// </summary>
        private void RefreshDataReceivedPaid(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtRPaidTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtRPaidTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        /// <summary>
        /// Last of the eight writers. It fills the received cancelled pair and is called after
        /// every other card has been updated.
        /// </summary>
        private void RefreshDataReceivedCancelled(List<InvoiceDocumentListModel> lstData)
        {
            if (lstData == null)
                return;

            txtRCancelledTotalQty.Text = Conversion.ToCurrencyString(lstData.Count, 2);
            txtRCancelledTotalAmount.Text = Conversion.ToCurrencyString(lstData.Sum(t => t.TotalAmount), 2);
        }

        #endregion

        #region -- Event Handlers --

        /// <summary>
        /// Opens MainInvoice with a single-entry dictionary whose AddInvoice value is
        /// EntityValue.YES.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<MainInvoice>(Context, new Dictionary<string, object>
            {
                { "AddInvoice",EntityValue.YES}
            });

        }

        /// <summary>
        /// Each card handler opens its own list activity and passes a one-entry dictionary whose
        /// value is EntityValue.YES. Only the key and the target activity differ between the
        /// handlers.
        /// </summary>
        private void cvPendingIssuedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<IssuedInvoiceListActivity>(Context, new Dictionary<string, object>
            {
                { "PendingInvoice",EntityValue.YES}
            });

        }

        private void cvPaidIssuedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<IssuedInvPaidListActivity>(Context, new Dictionary<string, object>
            {
                { "PaidInvoice",EntityValue.YES}
            });

        }


        private void cvOverFlowIssuedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<IssuedInvOverFlowActivity>(Context, new Dictionary<string, object>
            {
                { "OverFlowInvoice",EntityValue.YES}
            });

        }


        private void cvCancelledIssuedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<IssuedInvCancelledActivity>(Context, new Dictionary<string, object>
            {
                { "CancelledInvoice",EntityValue.YES}
            });

        }

        /// <summary>
        /// The received handlers follow the same pattern, each with its own received-invoice
        /// activity type.
        /// </summary>
        private void cvNewReceivedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<ReceivedInvoiceActivity>(Context, new Dictionary<string, object>
            {
                { "NewInvoice",EntityValue.YES}
            });

        }
        private void cvPaidReceivedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<ReceivedPaidInvActivity>(Context, new Dictionary<string, object>
            {
                { "PaidInvoice",EntityValue.YES}
            });

        }


        /// <summary>
        /// This handler sends the key "PendingInvoice" to the received overflow activity; it is the
        /// same key the issued pending card sends to its own activity.
        /// </summary>
        private void cvOverFlowReceivedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<ReceivedInvOverFlowActivity>(Context, new Dictionary<string, object>
            {
                { "PendingInvoice",EntityValue.YES}
            });

        }


        /// <summary>
        /// Opens the received cancelled list with the CancelledInvoice key, the same key the issued
        /// cancelled card uses.
        /// </summary>
        private void cvCancelledReceivedInvoice_Click(object sender, EventArgs e)
        {
            ActivityUtils.StartActivity<ReceivedInvCancelledActivity>(Context, new Dictionary<string, object>
            {
                { "CancelledInvoice",EntityValue.YES}
            });

        }

        #endregion
    }
}
