/*
 * Draws one customer finance row into a card: name, mobile number, registry number and two end
 * balances formatted as currency. It then tints the card by its selection flag and reports taps on
 * it as ViewClick events with the row position. Each text field is set only when the layout
 * provides that view.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Support.V7.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.Droid.UI;
using Android.Widget;
using Android.Content;
using Android.App;
using System.Collections.Generic;

namespace SolmeVik.HotelMobile
{
    public class InfoCustomerListViewAdapter : InfoListViewAdapter<FinanceCustomerView>
	{
        public InfoCustomerListViewAdapter(Context context, List<FinanceCustomerView> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        public override string LayoutName
        {
            get
            {
                return "info_customer_row";
            }
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);
            CardView cardView = ResourcesUtils.FindViewById<CardView>(convertView, "cardView");
            SmartTextView txtCustomerName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCustomerName");
            SmartTextView txtMobile = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtMobile");
            SmartTextView txtRegister = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtRegister");
            // The receivable balance (ArEndAmt) goes to the view with id txtCreditAmt and the
            // payable balance (ApEndAmt) to txtDebitAmt, so the local names follow the data, not
            // the layout ids.
            SmartTextView txtArAmt = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCreditAmt");
            SmartTextView txtApAmt = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDebitAmt");
            var row = Datasource[position];

            if (txtCustomerName != null) txtCustomerName.Text = row.Name;
            if (txtMobile != null) txtMobile.Text = row.Mobile;
            if (txtRegister != null) txtRegister.Text = row.RegistryNumber;
            // Both amounts are read through Value, so rows given to this adapter must have
            // ArEndAmt and ApEndAmt set.
            if (txtArAmt != null) txtArAmt.Text = row.ArEndAmt.Value.ToCurrencyString();
            if (txtApAmt != null) txtApAmt.Text = row.ApEndAmt.Value.ToCurrencyString();
            if (cardView != null)
            {
                // Background state is taken from IsClicked on the row model, not from the view,
                // and is reapplied on every bind.
                cardView.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, row.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                AddTouchListener(cardView, "ViewClick", position);
            }
        }
    }
}
