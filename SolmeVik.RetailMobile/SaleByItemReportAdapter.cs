/*
 * Fills one list row from a SaleReportModel, showing item id, item name, quantity and total amount
 * in the layout "salebyitemreport_row". The base adapter holds the rows as Datasource and calls
 * InitilizeControls with each row's position. Each text view is looked up by id name within the
 * row view, and Tools renders the numeric values as text.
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
    public class SaleByItemReportAdapter : BaseListRowAdapter<SaleReportModel>
    {
        public override string LayoutName => "salebyitemreport_row";

        public SaleByItemReportAdapter(Context context, List<SaleReportModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);

                SmartTextView txtItemId = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemId");
                SmartTextView txtItemName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemName");
                SmartTextView txtQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtQty");
                SmartTextView txtTotalAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtTotalAmount");

                SaleReportModel model = Datasource[position];

                // Concatenating string.Empty converts the id to text and turns null into an empty
                // string, as it does for the name.
                txtItemId.Text = model.ItemId + string.Empty;
                txtItemName.Text = model.ItemName + string.Empty;
                txtQty.Text = Tools.QtyToText(model.Qty);
                txtTotalAmount.Text = Tools.AmountToText(model.Amount);
            }
            catch (Exception ex)
            {
                // A failure while filling this row is reported as an error message.
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
