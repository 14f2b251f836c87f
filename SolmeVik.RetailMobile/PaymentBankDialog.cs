/*
 * Lets the cashier split a payment across banks by editing one amount per bank in a list, using an
 * on-screen number keyboard. FillControl seeds each BankPaymentModel from the SalePaymentLine with
 * the same BankPkId. It then binds the models to a BankPaymentAdapter, which reports row edits
 * back through OnButtonClickListener. Edited amounts are written straight into the objects in
 * bankPaymentLines. The confirm button only sets isConfirmed before closing, while close and
 * cancel leave the flag false without undoing the edits.
 */
#region usage

using System;
using System.Collections.Generic;
using System.Linq;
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
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Common;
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
using Android.Hardware.Fingerprints;

#endregion

namespace SolmeVik.RetailMobile
{
	[Activity(Label = "БАНКААР", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PaymentBankDialog : BaseDialog, IAdapterActionButtonListener
	{
		#region properties
		private SmartTextView txtTitle;

		private SmartNumberKeyboard bankKeyboard;

		private SmartListView lvBankPayment;
		private List<SalePaymentLine> listSalePaymentLine;

		public List<BankPaymentModel> bankPaymentLines;

		private BankPaymentAdapter bankAdapter;

		private Activity saleActivity;
		public bool isConfirmed;
		/// <summary>
		/// The amount prefilled when there is a single bank with nothing paid to it yet.
		/// </summary>
		private decimal TotalAmount;
		#endregion

		public PaymentBankDialog(Activity activity, List<SalePaymentLine> salePaymentLine, List<BankPaymentModel> bankPaymentList, decimal totalAmount) : base(activity)
		{
			listSalePaymentLine = salePaymentLine;
			bankPaymentLines = bankPaymentList;
			saleActivity = activity;
            TotalAmount = totalAmount;
		}

		#region override
		protected override void InitilizeControls()
		{
			try
			{
				base.InitilizeControls();
				this.RequestWindowFeature((int)WindowFeatures.NoTitle);
				this.SetContentView(Resource.Layout.DialogPaymentBank);

				this.SetCancelable(false);
				this.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

				txtTitle = (SmartTextView)FindViewById(Resource.Id.txtPaymentTitle);
				txtTitle.Text = "БАНКААР";

				bankKeyboard = (SmartNumberKeyboard)FindViewById(Resource.Id.kwBankPayment);

				lvBankPayment = (SmartListView)FindViewById(Resource.Id.lvBankPayment);

				Button btnClose = (Button)FindViewById(Resource.Id.btnDiscountClose);
				Button btnCancel = (Button)FindViewById(Resource.Id.btnDiscountCancel);
				Button btnConfirm = (Button)FindViewById(Resource.Id.btnDiscountConfirm);

				FillControl();

				btnClose.Click += (a, e) => { Dismiss(); };
				btnCancel.Click += (a, e) => { Dismiss(); };
				btnConfirm.Click += (a, e) =>
				{
					try
					{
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

		#region private
		private void FillControl()
		{
			try
			{
				ActionInProgress = true;

				// Each bank's Amount is reset to its sale payment line's amount, or to 0 when no
				// line has that BankPkId. If two lines share a BankPkId, SingleOrDefault throws,
				// the catch shows the error, and the list is never bound.
				bankPaymentLines.ForEach(line => line.Amount = listSalePaymentLine.SingleOrDefault(x => x.BankPkId == line.BankPkId)?.Amount ?? 0);

				// With exactly one bank and a zero amount, the whole total goes to it: one bank
				// with no prior payment and a total of 50000 gives 50000. With several banks,
				// nothing is prefilled.
				if(bankPaymentLines.Count == 1)
                {
					if(bankPaymentLines.Sum(x=>x.Amount) == 0)
                    {
						bankPaymentLines[0].Amount = TotalAmount;
					}
                }

				// The adapter receives the number keyboard. Registering this dialog as the action
				// listener routes row edits to OnButtonClickListener.
				bankAdapter = new BankPaymentAdapter(CurrentContext, bankPaymentLines, bankKeyboard, null);

				lvBankPayment.Adapter = bankAdapter;
				bankAdapter.NotifyDataSetChanged();
				bankAdapter.SetActionButtonListener(this);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
			finally
			{
				ActionInProgress = false;
			}
		}
		#endregion

		public void OnButtonClickListener(ItemClickEventArgs e)
		{
			// Returns early while ActionInProgress is set, such as during FillControl.
			if (ActionInProgress)
			{
				return;
			}

			try
			{
				switch (e.EventType)
				{
					// Parses the edited row's text (0 if unparsable) into that row's
					// BankPaymentModel.Amount. Other event types do nothing, and exceptions are
					// swallowed.
					case "TextChanged":
						SmartEditText ctr = e.View as SmartEditText;

						decimal value;
						Decimal.TryParse(ctr.Text, out value);

						(e.SelectedObject as BankPaymentModel).Amount = value;
						break;
				}
			}
			catch { }
		}
	}
}
