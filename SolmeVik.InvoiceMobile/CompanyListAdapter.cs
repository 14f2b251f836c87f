/*
 * Fills each row of a company list with the organization's id and name, its mobile number and its
 * registry number, and shows "-" when a value is null or empty. Binding errors are reported
 * through UserInterfaceUtils rather than thrown.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.Entity;

namespace SolmeVik.InvoiceMobile
{
	public class CompanyListAdapter : BaseListRowAdapter<Organization>
	{
		public override string LayoutName => "companydetail";

		public CompanyListAdapter(Context context, List<Organization> listModels, Action dismiss) : base(context, listModels, dismiss)
		{
		}

		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{

			try
			{
				base.InitilizeControls(position, convertView, parent);

				SmartTextView txtCompany = convertView.FindViewById<SmartTextView>("txtCompany");
				SmartTextView txtPhoneNumber = convertView.FindViewById<SmartTextView>("txtPhoneNumber");
				SmartTextView txtRegistry = convertView.FindViewById<SmartTextView>("txtRegistryNumber");

				var data = Datasource[position];
				// Shown as "id - name"; for example, Id 12 and Name "Alpha" give "12 - Alpha".
				txtCompany.Text = $"{data.Id} - {data.Name}";
				// string.IsNullOrEmpty covers both null and "", so either one shows a dash instead
				// of an empty cell.
				txtPhoneNumber.Text = !string.IsNullOrEmpty(data.Mobile) ? data.Mobile : "-";
				txtRegistry.Text = !string.IsNullOrEmpty(data.RegistryNumber)  ? data.RegistryNumber : "-";
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(Context, ex);
			}
		}
	}
}
