/*
 * Fills one list row from a SaleReportModel, showing the retail name, quantity and total amount in
 * the layout "salebyretailreport_row". The base adapter supplies the rows as Datasource and calls
 * InitilizeControls with each row's position. Each text view is located by id name in the row
 * view, and Tools turns the numbers into text.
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
    public class SaleByRetailReportAdapter : BaseListRowAdapter<SaleReportModel>
    {
        public override string LayoutName => "salebyretailreport_row";

        public SaleByRetailReportAdapter(Context context, List<SaleReportModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);

                SmartTextView txtRetailName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtRetailName");
                SmartTextView txtQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtQty");
                SmartTextView txtTotalAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtTotalAmount");

                SaleReportModel model = Datasource[position];

                // Adding string.Empty shows a null retail name as empty text.
                txtRetailName.Text = model.RetailName + string.Empty;
                txtQty.Text = Tools.QtyToText(model.Qty);
                txtTotalAmount.Text = Tools.AmountToText(model.Amount);
            }
            catch (Exception ex)
            {
                // A binding failure for this row becomes an error message rather than an
                // exception.
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
