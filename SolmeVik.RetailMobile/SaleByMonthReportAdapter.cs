/*
 * Fills one list row from a SaleReportModel, showing the sale month, quantity and total amount in
 * the layout "salebymonthreport_row". The base adapter keeps the rows in Datasource and calls
 * InitilizeControls with each row's position. Views are found by their id names in the row view,
 * and Tools formats quantity and amount.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    public class SaleByMonthReportAdapter : BaseListRowAdapter<SaleReportModel>
    {
        public override string LayoutName => "salebymonthreport_row";

        public SaleByMonthReportAdapter(Context context, List<SaleReportModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);

                SmartTextView txtSaleMonth = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtSaleMonth");
                SmartTextView txtQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtQty");
                SmartTextView txtTotalAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtTotalAmount");

                SaleReportModel model = Datasource[position];

                // The month is displayed using its default ToString text.
                txtSaleMonth.Text = model.SaleMonth.ToString() + string.Empty;
                txtQty.Text = Tools.QtyToText(model.Qty);
                txtTotalAmount.Text = Tools.AmountToText(model.Amount);
            }
            catch (Exception ex)
            {
                // Errors while binding this row are shown through the adapter's Context.
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
