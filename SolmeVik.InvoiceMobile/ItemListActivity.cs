/*
 * Shows the items of the current organization as a list and opens ItemActivity to add or edit an
 * item. The constructor fixes the model names, layout, entry form and a filter on the
 * organization's key. OnResume refills the list every time the screen returns to the foreground.
 * ItemListViewAdapter fills each row with the item's id, name, sale price and barcode.
 */
using System;

using Android.App;
using Android.Widget;
using Android.Content.PM;

using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.Droid.Controls;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// Зорилго: Барааны жагсаалт
    /// </summary>
    [Activity(Label = "Барааны жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class ItemListActivity : SolmeVik.Droid.UI.BaseInfoListViewActivity<SolmeVik.InvoiceMobile.Entity.ItemView>
    {
        /// <summary>
        /// ItemList activity constructors
        /// </summary>
        public ItemListActivity()
        {
            // These ids and model names are read by the base list activity to know which list and
            // entry model it works with.
            ActivityId = "ItemList";
            ListModelName = "ItemView";
            ModelName = "ItemView";
            LayoutName = "infolist";
            // Tapping an existing row is handled by the base class, which opens this form type.
            this.EntryFormType = typeof(ItemActivity);
            // The filter is built once, when the activity is created. For example, organization
            // PkId 7 gives "OrganizationPkId = 7". Switching organization later does not change it
            // for this instance.
            this.Criteria = string.Format("OrganizationPkId = {0}", InvoiceUtils.CurrentOrganization.PkId);
        }

        #region Activity Базын үйлдлүүд

        protected override void OnResume()
        {
            base.OnResume();
            // The list is refilled after base.OnResume, so items added or edited in ItemActivity
            // show up when the user comes back.
            FillControls();
        }

        /// <summary>
        /// Build the activity controls and bind data.
        /// </summary>
        public override void InitControls()
        {
            try
            {
                base.InitControls();
                // The floating add button comes from the layout that the base InitControls
                // inflated, so this lookup must run after it.
                Android.Support.Design.Widget.FloatingActionButton btnAdd = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.btnAdd);

                // Keeps the soft keyboard closed when the list first appears.
                Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

                btnAdd.Click += btnAdd_Click;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// event handler for add button
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // ItemActivity is started without a selected row, which means a new item is being
                // created.
                SolmeVik.Droid.Core.ActivityUtils.StartActivity(typeof(ItemActivity), this);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        #endregion

        #region Helper Methods

        protected override Droid.UI.Adapters.InfoListViewAdapter<SolmeVik.InvoiceMobile.Entity.ItemView> GetInfoListViewAdapter(System.Collections.Generic.List<SolmeVik.InvoiceMobile.Entity.ItemView> list)
        {
            // The adapter is given no dismiss action.
            return new ItemListViewAdapter(this, list, null);
        }

        #endregion
    }
    /// <summary>
    /// ListView row list
    /// </summary>
    public class ItemListViewAdapter : SolmeVik.Droid.UI.Adapters.InfoListViewAdapter<SolmeVik.InvoiceMobile.Entity.ItemView>
    {
        public ItemListViewAdapter(Android.Content.Context context, System.Collections.Generic.List<SolmeVik.InvoiceMobile.Entity.ItemView> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {
        }

        /// <summary>
        /// The base adapter inflates each row from this layout name.
        /// </summary>
        public override string LayoutName { get { return "item_list_row"; } }

        /// <summary>
        /// Assign view controls' value with provided position.
        /// </summary>
        public override void InitilizeControls(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            // The base call runs first so the row view is ready before its child controls are
            // looked up.
            base.InitilizeControls(position, convertView, parent);
            SmartTextView txtItemId = Droid.Core.ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemId");
            SmartTextView txtItemName = Droid.Core.ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemName");
            SmartTextView txtPrice = Droid.Core.ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtSalePrice");
            SmartTextView txtBarcode = Droid.Core.ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBarcode");

            var model = Datasource[position];
            // The sale price is shown as a currency string with two decimals. Unlike the three
            // fields below, it has no null check on its control.
            txtPrice.Text = string.Format("{0}", FENVOTRO.Utils.Conversion.ToCurrencyString(model.SalePrice,2));

            // The id, name and barcode controls are optional in the row layout and are only filled
            // when present.
            if (txtItemId != null)
                txtItemId.Text = model.Id;

            if (txtItemName != null)
                txtItemName.Text = model.Name;

            if (txtBarcode != null)
                txtBarcode.Text = model.Barcode;

        }
    }
}
