/*
 * Lets the cashier set a discount on sale lines as a percentage or as an amount, and keeps the two
 * fields and the resulting total in step. The constructor's flag chooses whether every line in the
 * list is discounted or only the first one. InitilizeControls builds the view and fills the fields
 * from the lines' current values, then subscribes the two AfterTextChanged handlers. Each handler
 * recalculates the lines through BillUtils.FillSaleLineDiscount and rewrites the opposite field,
 * and the shared ActionInProgress flag stops that rewrite from re-entering the other handler. The
 * confirm button only sets isConfirmed and closes.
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
	[Activity(Label = "Барааны хөнгөлөлт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ItemDiscountDialog : BaseDialog, IAdapterActionButtonListener
	{
		#region properties
		private SmartTextView txtTitle;
		private SmartTextView txtBaseAmount;
		private SmartTextView txtAmount;

		private SmartNumberKeyboard discountKeyboard;

		private SmartEditText etDiscountPercent;
		private SmartEditText etDiscountAmount;

		public List<SalePaymentLine> bankPaymentLines;
        public List<SaleLine> saleLines;
        /// <summary>
        /// True spreads the discount over every line in saleLines; false discounts only
        /// saleLines[0]. The constructor always overwrites the initializer.
        /// </summary>
        public bool isAllItemDiscount = true;

		/// <summary>
		/// Set only by the confirm button; closing through close or cancel leaves it false.
		/// </summary>
		public bool isConfirmed;
		#endregion

		public ItemDiscountDialog(Activity activity, bool discountType, List<SaleLine> lines) : base(activity)
		{
            isAllItemDiscount = discountType;
            saleLines = lines;
		}

		#region override
		protected override void InitilizeControls()
		{
			try
			{
				base.InitilizeControls();
				this.RequestWindowFeature((int)WindowFeatures.NoTitle);
				this.SetContentView(Resource.Layout.DialogItemDiscount);

				this.SetCancelable(false);
				this.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

				txtTitle = (SmartTextView)FindViewById(Resource.Id.txtDiscountTitle);
				txtTitle.Text = "Хөнгөлөлт";

				discountKeyboard = (SmartNumberKeyboard)FindViewById(Resource.Id.decimalKeyboard);

				txtBaseAmount = (SmartTextView)FindViewById(Resource.Id.txtDiscountBaseAmount);
				txtAmount = (SmartTextView)FindViewById(Resource.Id.txtDiscountAmount);

				etDiscountAmount = (SmartEditText)FindViewById(Resource.Id.etDiscountByAmount);
				etDiscountPercent = (SmartEditText)FindViewById(Resource.Id.etDiscountByPercent);

				discountKeyboard.AddEditText(etDiscountPercent, true);
				discountKeyboard.AddEditText(etDiscountAmount, true);

				Button btnClose = (Button)FindViewById(Resource.Id.btnDiscountClose);
				Button btnCancel = (Button)FindViewById(Resource.Id.btnDiscountCancel);
				Button btnConfirm = (Button)FindViewById(Resource.Id.btnDiscountConfirm);

				SetFocusedEdit(etDiscountPercent);

				FillControl();

				btnClose.Click += (a, e) => { Dismiss(); };
				btnCancel.Click += (a, e) => { Dismiss(); };
				// The text handlers are attached after FillControl, so writing the initial values
				// does not trigger a recalculation.
				etDiscountAmount.AfterTextChanged += EtDiscountAmount_AfterTextChanged;
				etDiscountPercent.AfterTextChanged += EtDiscountPercent_AfterTextChanged;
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
                // Tapping the amount field hides the system soft keyboard again, as was done for
                // the percent field at start.
                etDiscountAmount.Click += (a, e) => { SetFocusedEdit(etDiscountAmount, true); };
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}
		#endregion

        #region private
        private void EtDiscountPercent_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			// Writing etDiscountAmount.Text below fires EtDiscountAmount_AfterTextChanged at once.
			// While the flag is set, that call returns here instead of recomputing back and forth.
			if (ActionInProgress)
			{
				return;
			}

			try
			{
				ActionInProgress = true;

				decimal discount = 0;
				// Empty or unparsable text leaves discount at 0, so it is applied as 0 percent.
				Decimal.TryParse(etDiscountPercent.Text + "", out discount);

				// Only the upper end is capped: 150 becomes 100, while a negative entry passes
				// through unchanged.
				if (discount > 100)
				{
					discount = 100;
				}

                if (isAllItemDiscount)
                {
                    // Бүгдэд хөнгөлөлт тооцоолох
                    saleLines.ForEach(x => BillUtils.FillSaleLineDiscount(discount, 0, x, false));
                    // After recalculation, the amount field shows the sum of the lines'
                    // ItemDiscount values and txtAmount shows the sum of their Amount values.
                    etDiscountAmount.Text = saleLines.Sum(x => x.ItemDiscount) + "";
                    txtAmount.Text = saleLines.Sum(x => x.Amount) + "";
                }
                else
                {
                    // Сонгосон бараанд Хөнгөлөлт тооцоолох
                    BillUtils.FillSaleLineDiscount(discount, 0, saleLines[0], false);
                    etDiscountAmount.Text = saleLines[0].ItemDiscount + "";
                    txtAmount.Text = saleLines[0].Amount +"";
                }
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
		private void EtDiscountAmount_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			if (ActionInProgress)
			{
				return;
			}

			try
			{
				ActionInProgress = true;

				decimal discount = 0;
				// Empty or unparsable text gives 0.
				Decimal.TryParse(etDiscountAmount.Text + "", out discount);

				if (isAllItemDiscount)
				{
					// Бүгдэд хөнгөлөлт тооцоолох
					decimal baseTotal = saleLines.Sum(x => x.BaseAmount);
					saleLines.ForEach(x => BillUtils.FillSaleLineDiscount(0, baseTotal == 0 ? 0 : discount * x.BaseAmount / baseTotal, x, false));
					// Only the first line's DiscountPercent is echoed into the percent field.
					etDiscountPercent.Text = saleLines[0].DiscountPercent + "";
					txtAmount.Text = saleLines.Sum(x => x.Amount) + "";
				}
				else
				{
					// Сонгосон бараанд Хөнгөлөлт тооцоолох
					BillUtils.FillSaleLineDiscount(0, discount, saleLines[0], false);
					etDiscountPercent.Text = saleLines[0].DiscountPercent + "";
					txtAmount.Text = saleLines[0].Amount + "";
				}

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

		private void FillControl()
		{
			try
			{
				// The flag makes OnButtonClickListener and both text handlers return early while
				// the fields are written.
				ActionInProgress = true;

                txtBaseAmount.Text = saleLines.Sum(x => x.BaseAmount) + "";
                // The percent field shows the highest line percent, while the amount and total
                // show sums. Max throws on an empty list, and the catch then shows the error with
                // the later fields left unwritten.
                etDiscountPercent.Text = Tools.AmountToTextWithoutZero(saleLines.Max(x => x.DiscountPercent));
                etDiscountAmount.Text = Tools.AmountToTextWithoutZero(saleLines.Sum(x => x.ItemDiscount));
                txtAmount.Text = Tools.AmountToTextWithoutZero(saleLines.Sum(x => x.Amount));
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

		/// <summary>
		/// Stores editText in the percent or amount field according to isDiscountAmount. It then
		/// hides the system soft keyboard for that field's window and sets the window's soft input
		/// state to hidden.
		/// </summary>
		private void SetFocusedEdit(SmartEditText editText, bool isDiscountAmount = false)
        {
            try
            {
                if (isDiscountAmount)
                {
                    etDiscountAmount = editText;
                }
                else {
                    etDiscountPercent = editText;
                }

				InputMethodManager imm = (InputMethodManager)CurrentContext.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(isDiscountAmount ? etDiscountAmount.WindowToken : etDiscountPercent.WindowToken,HideSoftInputFlags.None);
                Window.SetSoftInputMode(SoftInput.StateHidden);
			}
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}
		#endregion

		/// <summary>
		/// For a "TextChanged" event, parses the sending edit's text (0 if unparsable) and stores
		/// it as Amount on the event's selected BankPaymentModel. Other event types are ignored,
		/// and any exception is swallowed.
		/// </summary>
		public void OnButtonClickListener(ItemClickEventArgs e)
        {
            if (ActionInProgress)
            {
                return;
            }

            try
            {
                switch (e.EventType)
                {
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
