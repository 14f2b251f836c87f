/*
 * Fills each row of the issued-invoice list layout from one Customer in the data source.
 * InitilizeControls first lets the base adapter prepare the row. It then finds the text views by
 * their resource names and writes the values of the customer at the given position into them. Any
 * exception while binding is reported through UserInterfaceUtils.ShowError rather than thrown to
 * the list.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.Entity;
using Syncfusion.SfDataGrid;

namespace SolmeVik.InvoiceMobile
{
    public class IssuedInvoiceRowAdapter : BaseListRowAdapter<Customer>
    {
        public override string LayoutName => "issuedinvoice_list_row";

        public IssuedInvoiceRowAdapter(Android.Content.Context context, List<Customer> listModels, Action dismiss)
               : base(context, listModels, dismiss)
        {

        }
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                SmartTextView txtCustomer = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCustomer");
                SmartTextView txtMobile = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtMobile");
                SmartTextView txtRegistryNumber = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtRegistryNumber");

                var item = Datasource[position];

                // Joins Id and Name with a dash, so Id 12 and Name "North" shows as "12 - North".
                txtCustomer.Text = item.Id + " - " + item.Name;
                // A null or empty registry number shows as "-", so the column is never left blank.
                txtRegistryNumber.Text = !string.IsNullOrEmpty(item.RegistryNumber) ? item.RegistryNumber : "-";
            }
            catch (Exception ex)
            {
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
