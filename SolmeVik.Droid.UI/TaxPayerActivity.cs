/*
 * Lets the user choose between a person and an organization as tax payer and, for an organization,
 * enter a registration number and look up its name. When OK is pressed, the choice goes back
 * through the static SetTaxPayer callback if one is set, otherwise through the TaxPayerLoaded
 * event, and the activity then finishes.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.BusinessLogic;
using System;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Татвар төлөгч")]
    public class TaxPayerActivity : BaseAppCompatActivity
    {
        public event EventHandler TaxPayerLoaded;

        /// <summary>
        /// Static, so one value is shared by all instances; when non-null it takes the OK result
        /// instead of TaxPayerLoaded being raised.
        /// </summary>
        public static Action<bool, string, string> SetTaxPayer { get; set; }

        #region Variables

        SmartEditText txtRegNo, txtRegName;
        RadioGroup rgbType;
        RadioButton rgbPerson, rgbOrganization;
        SmartButton btnSearch, btnOK;

        #endregion

        public TaxPayerActivity() : base()
        {
            LayoutName = "ui_taxpayer";
        }

        public bool IsOrganization => rgbOrganization.Checked;

        public string TaxPayerId => txtRegNo.Text;

        public string TaxPayerName => txtRegName.Text;

        public override void InitControls()
        {
            base.InitControls();

            txtRegNo = ResourcesUtils.FindViewById<SmartEditText>(this, "txtRegNo");
            txtRegName = ResourcesUtils.FindViewById<SmartEditText>(this, "txtRegName");
            rgbType = ResourcesUtils.FindViewById<RadioGroup>(this, "rgbType");
            rgbPerson = ResourcesUtils.FindViewById<RadioButton>(this, "rgbPerson");
            // Person is the default, so IsOrganization starts false; this is set before the
            // CheckedChange handler below is attached.
            rgbPerson.Checked = true;
            rgbOrganization = ResourcesUtils.FindViewById<RadioButton>(this, "rgbOrganization");
            btnSearch = ResourcesUtils.FindViewById<SmartButton>(this, "btnSearch");
            btnOK = ResourcesUtils.FindViewById<SmartButton>(this, "btnOK");

            btnOK.Click += (a, b) =>
            {
                try
                {
                    // Finish runs only if the notification returns without throwing; otherwise the
                    // error is shown and the screen stays open.
                    if (SetTaxPayer != null)
                        SetTaxPayer?.Invoke(IsOrganization, TaxPayerId, TaxPayerName);
                    else
                        TaxPayerLoaded?.Invoke(this, new EventArgs());
                    Finish();
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                }
            };

            rgbType.CheckedChange += (a, b) =>
            {
                // Only the organization choice shows the three fields; TaxPayerId still returns
                // any text left in the hidden field.
                txtRegNo.Visibility = txtRegName.Visibility = btnSearch.Visibility = (rgbOrganization.Checked) ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            };

            btnSearch.Click += async (a, b) =>
            {
                try
                {
                    // The name found for the entered number overwrites the name field.
                    using (var _commonBL = new CommonBusinessLogic())
                        txtRegName.Text = await _commonBL.GetTaxPayerName(txtRegNo.Text);
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    return;
                }
            };
        }
    }
}
