/*
 * Fills each row of an employee list with "id - name", the phone number and the registry number,
 * and falls back to "-" when a value is null or empty. Exceptions during binding are caught and
 * shown through UserInterfaceUtils.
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

namespace SolmeVik.InvoiceMobile
{
	public class EmployeeListAdapter : BaseListRowAdapter<Employee>
	{
		public override string LayoutName => "employee_list_row";

		public EmployeeListAdapter(Context context, List<Employee> listModels, Action dismiss) : base(context, listModels, dismiss)
		{
		}

		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
			try
			{
				base.InitilizeControls(position, convertView, parent);

				SmartTextView txtEmployeeName = convertView.FindViewById<SmartTextView>("txtEmployeeName");
				// The phone number is written into the view whose id is "txtEmployeeId", so the
				// row layout must provide that id.
				SmartTextView txtEmployeePhoneNumber = convertView.FindViewById<SmartTextView>("txtEmployeeId");
				SmartTextView txtEmployeeRegistry = convertView.FindViewById<SmartTextView>("txtEmployeeRegistry");
				var data = Datasource[position];
				txtEmployeeName.Text = $"{data.Id} - {data.Name}";
				// A null or empty phone or registry value displays as "-".
				txtEmployeePhoneNumber.Text = !string.IsNullOrEmpty(data.PhoneNumber) ? data.PhoneNumber : "-";
				txtEmployeeRegistry.Text = !string.IsNullOrEmpty(data.RegistryNumber) ? data.RegistryNumber : "-";

			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(Context, ex);
			}
		}
	}
}
