/*
 * Renders dashboard summary rows: a name and a currency value with two decimals, plus an optional
 * footer whose layout depends on which extra fields the model carries. The constructor switches
 * off the base adapter's row background option. Binding is not wrapped in a try/catch here, so
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.InvoiceMobile
{
	public class InvoiceDashboardAdapter : BaseListRowAdapter<InvoiceDashboardModel>
	{
		public InvoiceDashboardAdapter(Context context, List<InvoiceDashboardModel> listModels, Action dismiss) : base(context, listModels, dismiss)
		{
			// Clears the base flag UseRowBackGroundColor for every row this adapter binds.
			UseRowBackGroundColor = false;
		}

		public override string LayoutName => "invoicedashboard_row";

		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
			base.InitilizeControls(position, convertView, parent);
			SmartTextView txtValueName = convertView.FindViewById<SmartTextView>("txtValueName");
			SmartTextView txtValue = convertView.FindViewById<SmartTextView>("txtValue");
			LinearLayout llFooter = convertView.FindViewById<LinearLayout>("llFooter");

			LinearLayout llFooter_left = convertView.FindViewById<LinearLayout>("llFooterLeft");
			LinearLayout llFooter_right = convertView.FindViewById<LinearLayout>("llFooterRight");

			SmartTextView txtFooterLeft= convertView.FindViewById<SmartTextView>("txtFooterLeft");
			SmartTextView txtFooterValueLeft= convertView.FindViewById<SmartTextView>("txtFooterValueLeft");
			
			SmartTextView txtFooterRight= convertView.FindViewById<SmartTextView>("txtFooterRight");
			SmartTextView txtFooterValueRight= convertView.FindViewById<SmartTextView>("txtFooterValueRight");

			var data = Datasource[position];
			// A null model leaves the row's controls as they were from any earlier bind.
			if (data != null)
			{
				txtValueName.Text = data.ValueName;
				// A null Value is formatted as 0 with two decimal places.
				txtValue.Text = Conversion.ToCurrencyString(data.Value ?? 0, 2);

				// Hidden by default on each bind, and only the two branches below show it, so a
				// row with neither PercentSecond nor ValueNameThird has no footer.
				llFooter.Visibility = ViewStates.Gone;

				// PercentSecond only selects this case and is not displayed: the right half shows
				// ValueNameSecond and ValueSecond, and the left half is hidden.
				if (data.PercentSecond != null)
				{
					llFooter.Visibility = ViewStates.Visible;

					llFooter_left.Visibility = ViewStates.Gone;
					llFooter_right.Visibility = ViewStates.Visible;

					txtFooterRight.Text = data.ValueNameSecond;
					txtFooterValueRight.Text = Conversion.ToCurrencyString(data.ValueSecond ?? 0, 2);
				}
				else if(data.ValueNameThird!=null)
				{
					// Reached only when PercentSecond is null. Both halves are shown, with the
					// second value on the left and the third on the right, and a null value is
					// formatted as 0.
					llFooter.Visibility = ViewStates.Visible;

					llFooter_left.Visibility = ViewStates.Visible;
					llFooter_right.Visibility = ViewStates.Visible;

					txtFooterLeft.Text = data.ValueNameSecond;
					txtFooterValueLeft.Text = Conversion.ToCurrencyString(data.ValueSecond ?? 0, 2);

					txtFooterRight.Text = data.ValueNameThird;
					txtFooterValueRight.Text = Conversion.ToCurrencyString(data.ValueThird ?? 0, 2);
				}
			}
		}
	}
}
