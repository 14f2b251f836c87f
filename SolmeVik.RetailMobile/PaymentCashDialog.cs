/*
 * Asks for a cash payment amount, prefilled with the amount passed in and entered through an
 * on-screen number keyboard. InitilizeControls attaches the edit to the keyboard, hides the system
 * soft keyboard, fills the field, and hooks up the buttons. Only the confirm button copies the
 * parsed field into CashAmount and sets isConfirmed. Close and cancel dismiss the dialog with both
 * left at their defaults of 0 and false.
 */
using System;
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

namespace SolmeVik.RetailMobile
{
	[Activity(Label = "БЭЛНЭЭР", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PaymentCashDialog : BaseDialog
	{
		#region
		private SmartTextView txtTitle;

		private SmartEditText etCashAmount;

		private SmartNumberKeyboard cashKeyboard;

		/// <summary>
		/// The suggested amount, used only to prefill the field.
		/// </summary>
		private decimal cashPayAmount;
		public decimal CashAmount;
		public bool isConfirmed;
		#endregion

		public PaymentCashDialog(Activity activity, decimal payAmount) : base(activity)
		{
			cashPayAmount = payAmount;
		}

		#region override
		protected override void InitilizeControls()
		{
			try
			{
				base.InitilizeControls();
				this.RequestWindowFeature((int)WindowFeatures.NoTitle);
				this.SetContentView(Resource.Layout.DialogPaymentCash);

				this.SetCancelable(false);
				this.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

				txtTitle = (SmartTextView)FindViewById(Resource.Id.txtPaymentTitle);
				txtTitle.Text = "БЭЛНЭЭР";

				etCashAmount = (SmartEditText)FindViewById(Resource.Id.etCashPayment);

				cashKeyboard = (SmartNumberKeyboard)FindViewById(Resource.Id.cashKeyboard);

				cashKeyboard.AddEditText(etCashAmount, true);

				Button btnClose = (Button)FindViewById(Resource.Id.btnDiscountClose);
				Button btnCancel = (Button)FindViewById(Resource.Id.btnDiscountCancel);
				Button btnConfirm = (Button)FindViewById(Resource.Id.btnDiscountConfirm);

				SetFocusedEdit(etCashAmount);

				FillControl();

				btnClose.Click += (a, e) => { Dismiss(); };
				btnCancel.Click += (a, e) => { Dismiss(); };
				btnConfirm.Click += (a, e) =>
				{
					try
					{
						// Text that is not a number confirms with CashAmount 0 rather than being
						// rejected.
						Decimal.TryParse(etCashAmount.Text, out decimal cash);
						CashAmount = cash;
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
		#endregion

		private void FillControl()
		{
			try
			{
				// Prefills the edit with the suggested amount, formatted by Tools.AmountToText.
				etCashAmount.Text = Tools.AmountToText(cashPayAmount);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}

		/// <summary>
		/// Stores the edit in etCashAmount, hides the system soft keyboard for its window, and
		/// keeps the window's soft input hidden, leaving cashKeyboard for entry.
		/// </summary>
		private void SetFocusedEdit(SmartEditText editText)
		{
			try
			{
				etCashAmount = editText;
				InputMethodManager imm = (InputMethodManager)CurrentContext.GetSystemService(Context.InputMethodService);
				imm.HideSoftInputFromWindow(etCashAmount.WindowToken, HideSoftInputFlags.None);
				Window.SetSoftInputMode(SoftInput.StateHidden);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}
	}
}
