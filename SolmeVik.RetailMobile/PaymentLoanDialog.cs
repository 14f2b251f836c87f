/*
 * Asks for a loan payment amount and the customer who owes it. The amount is prefilled from the
 * constructor and typed on an on-screen keyboard. The customer is chosen in a CodeEdit set to
 * "MobileCustomer" and prefilled from the given customer key. Confirming first requires a customer
 * for any positive amount. It then copies the amount, customer key and name into the public fields
 * and sets isConfirmed, while close and cancel leave those fields unchanged.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.RetailMobile.Entity.Interfaces;
using Android.App.Assist;
using Android.Content.Res;
using Android.Telephony;
using Android.Provider;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
	[Activity(Label = "ЗЭЭЛЭЭР", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PaymentLoanDialog : BaseDialog
	{
		#region
		private SmartTextView txtTitle;

		private SmartEditText etLoanAmount;
		private SmartNumberKeyboard loanKeyboard;

		private CodeEdit cdeLoanCustomer;

		/// <summary>
		/// The suggested amount, used only to prefill the field.
		/// </summary>
		private decimal loanPayAmount;
		public decimal LoanAmount;
		/// <summary>
		/// Holds the constructor's customer key for prefilling until confirm, when the CodeEdit's
		/// key overwrites it.
		/// </summary>
		public long? LoanCustomerPkId;
		public string LoanCustomerName;
		public bool isConfirmed;
		#endregion

		public PaymentLoanDialog(Activity activity, decimal payAmount, long? customerPkId) : base(activity)
		{
			loanPayAmount = payAmount;
			LoanCustomerPkId = customerPkId;
		}

		#region override
		protected override void InitilizeControls()
		{
			try
			{
				base.InitilizeControls();
				this.RequestWindowFeature((int)WindowFeatures.NoTitle);
				this.SetContentView(Resource.Layout.DialogPaymentLoan);

				this.SetCancelable(false);
				this.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

				txtTitle = (SmartTextView)FindViewById(Resource.Id.txtPaymentTitle);
				txtTitle.Text = "ЗЭЭЛЭЭР";

				etLoanAmount = (SmartEditText)FindViewById(Resource.Id.etLoanPayment);

				loanKeyboard = (SmartNumberKeyboard)FindViewById(Resource.Id.loanKeyboard);

				loanKeyboard.AddEditText(etLoanAmount, true);

				cdeLoanCustomer = (CodeEdit)FindViewById(Resource.Id.cdeLoanCustomer);
				cdeLoanCustomer.SolmeVik.CodeEditId = "MobileCustomer";

				Button btnClose = (Button)FindViewById(Resource.Id.btnDiscountClose);
				Button btnCancel = (Button)FindViewById(Resource.Id.btnDiscountCancel);
				Button btnConfirm = (Button)FindViewById(Resource.Id.btnDiscountConfirm);

				SetFocusedEdit(etLoanAmount);

				FillControl();

				btnClose.Click += (a, e) => { Dismiss(); };
				btnCancel.Click += (a, e) => { Dismiss(); };
				btnConfirm.Click += (a, e) =>
				{
					try
					{
						// Unparsable text gives 0.
						Decimal.TryParse(etLoanAmount.Text, out decimal loan);
						// A positive amount needs an existing customer; otherwise a warning shows
						// and the dialog stays open. Zero or negative amounts pass without one, so
						// an amount of 0 with no customer confirms with LoanAmount 0.
						if (!cdeLoanCustomer.IsExists && loan > 0) {
							UserInterfaceUtils.ShowWarning(this.Context, "Харилцагч сонгоно уу!", "Анхааруулга");
							return;
						}
							
						LoanAmount = loan;
						LoanCustomerPkId = cdeLoanCustomer.GetPkId();
						LoanCustomerName = cdeLoanCustomer.GetName();
						isConfirmed = true;
						Dismiss();
					}
					catch (Exception ex)
					{
						UserInterfaceUtils.ShowError(CurrentContext, ex);
					}
				};
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}

        /// <summary>
        /// Also clears the customer selection after the base class clears its controls.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();
			cdeLoanCustomer.Clear();
        }
        #endregion

        private void FillControl()
		{
			try
			{
				etLoanAmount.Text = Tools.AmountToText(loanPayAmount);
				// A null customer key becomes 0 through GetValueOrDefault before the lookup.
				cdeLoanCustomer.FillByPkId(LoanCustomerPkId.GetValueOrDefault());
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}

		/// <summary>
		/// Stores the edit in etLoanAmount, hides the system soft keyboard for its window, and
		/// keeps the window's soft input hidden, leaving loanKeyboard for entry.
		/// </summary>
		private void SetFocusedEdit(SmartEditText editText)
		{
			try
			{
				etLoanAmount = editText;
				InputMethodManager imm = (InputMethodManager)CurrentContext.GetSystemService(Context.InputMethodService);
				imm.HideSoftInputFromWindow(etLoanAmount.WindowToken, HideSoftInputFlags.None);
				Window.SetSoftInputMode(SoftInput.StateHidden);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}
	}
}
