/*
 * Fills one list row from a SaleReportModel, showing the seller name, quantity and total amount in
 * the layout "salebysellerreport_row". The base adapter holds the rows as Datasource and calls
 * InitilizeControls with each row's position. Text views are looked up by id name inside the row
 * view, and Tools formats quantity and amount for display.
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
    public class SaleBySellerReportAdapter : BaseListRowAdapter<SaleReportModel>
    {
        public override string LayoutName => "salebysellerreport_row";

        public SaleBySellerReportAdapter(Context context, List<SaleReportModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);

                SmartTextView txtSellerName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtSellerName");
                SmartTextView txtQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtQty");
                SmartTextView txtTotalAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtTotalAmount");

                SaleReportModel model = Datasource[position];

                // Concatenating string.Empty makes a null seller name display as an empty string.
                txtSellerName.Text = model.SellerName + string.Empty;
                txtQty.Text = Tools.QtyToText(model.Qty);
                txtTotalAmount.Text = Tools.AmountToText(model.Amount);
            }
            catch (Exception ex)
            {
                // Errors in filling this row are shown as a message and not rethrown.
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
