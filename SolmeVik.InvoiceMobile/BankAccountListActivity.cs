/*
 * Lists the current organization's bank accounts and opens the entry form to add one. The
 * constructor configures the base list activity with the view model name, the shared infolist
 * layout, BankAccountActivity as the entry form and a criteria string filtering by organization
 * key. The base class asks GetInfoListViewAdapter for an adapter, and BankAccountListViewAdapter
 * writes each row's account number, bank name and company name into the bank_list_row layout. The
 * list is refilled on every resume, so changes made in the form show on return.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "Дансны жагсаалт",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class BankAccountListActivity : BaseInfoListViewActivity<BankAccountView>
    {
        public BankAccountListActivity()
        {
            ActivityId = "BankAccountList";

            ListModelName = "BankAccountView";
            ModelName = "BankAccountView";

            LayoutName = "infolist";

            EntryFormType = typeof(BankAccountActivity);
            // Built once, from the organization current when the activity is constructed; PkId 15
            // gives "OrganizationPkId = 15". Switching the organization later does not change this
            // instance's filter.
            Criteria = $"OrganizationPkId = {InvoiceUtils.CurrentOrganization.PkId}";
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, including the first one after creation and each return from
            // BankAccountActivity.
            this.FillControls();
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                var btnAdd = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fab);

                // Keeps the soft keyboard hidden when the list opens.
                this.Window.SetSoftInputMode(SoftInput.StateHidden);

                btnAdd.Click += btnAdd_Click;
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Starts the form without parameters, as a new entry.
                ActivityUtils.StartActivity(typeof(BankAccountActivity), this);
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        protected override InfoListViewAdapter<BankAccountView> GetInfoListViewAdapter(List<BankAccountView> list)
        {
            // Passes null for the dismiss action.
            return new BankAccountListViewAdapter(this, list, null);
        }
    }

    public class BankAccountListViewAdapter : InfoListViewAdapter<BankAccountView>
    {
        public BankAccountListViewAdapter(Android.Content.Context context, List<BankAccountView> listModels, System.Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override string LayoutName => "bank_list_row";

        /// <summary>
        /// Each control is looked up by name in the row view and set only if it is found, so a row
        /// layout missing one of these views still shows the others. The row's Id is shown as the
        /// account number and its Name as the company name.
        /// </summary>
        public override void InitilizeControls(int position, Android.Views.View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            var txtBankName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBankName");
            var txtCompanyName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCompanyName");
            var txtBankAccountNumber = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBankAccountNumber");

            var row = this.Datasource[position];

            if (txtBankAccountNumber != null)
            {
                txtBankAccountNumber.Text = row.Id;
            }

            if (txtBankName != null)
            {
                txtBankName.Text = row.BankName;
            }

            if (txtCompanyName != null)
            {
                txtCompanyName.Text = row.Name;
            }
        }
    }
}
