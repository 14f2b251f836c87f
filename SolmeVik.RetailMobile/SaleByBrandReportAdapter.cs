/*
 * Binds each SaleReportModel to the "salebybrandreport_row" layout, showing its brand name, its
 * quantity formatted by QtyToText and its amount formatted by AmountToText. Controls are found by
 * resource name on the row view.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    public class SaleByBrandReportAdapter : BaseListRowAdapter<SaleReportModel>
    {
        public override string LayoutName => "salebybrandreport_row";

        public SaleByBrandReportAdapter(Context context, List<SaleReportModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                var txtBrandName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBrandName");
                var txtQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtQty");
                var txtTotalAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtTotalAmount");

                // Datasource is indexed by the position of the row being drawn.
                var model = Datasource[position];

                txtBrandName.Text = model.BrandName;
                txtQty.Text = model.Qty.QtyToText();
                txtTotalAmount.Text = model.Amount.AmountToText();
            }
            catch (Exception ex)
            {
                // A failure while binding a row is shown to the user instead of being thrown out
                // of list drawing.
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
