/*
 * Shows a dialog for editing the quantity of one sale line and recalculating that line's amounts
 * while the user types. The caller sets CurrentItem, and optionally Position, before the dialog
 * initializes. InitilizeControls then fills the fields from the line and wires the buttons and the
 * number keyboard. Every change to the quantity text is parsed into CurrentItem.Qty, and CalcTotal
 * then refreshes the pay, discount and base amounts. OK parses the text one last time and records
 * "Ok" in DialogResult. Cancel only dismisses the dialog.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.FENVOTRO.POS;

namespace SolmeVik.RetailMobile
{
    public class SaleItemQtyDialog : BaseDialog
    {
        SmartEditText txtItemQty;
        SmartTextView txtPayAmount;
        SmartTextView txtDiscountAmount;
        SmartTextView txtBaseAmount;
        SmartTextView txtPrice;
        LinearLayout llBaseAmount;
        LinearLayout llDiscount;

        /// <summary>
        /// The line is edited in place while the quantity changes, so closing with Cancel does not
        /// restore its earlier quantity or amounts.
        /// </summary>
        public SaleLine CurrentItem;
        public int Position;
        /// <summary>
        /// Stays empty unless the OK button closes the dialog.
        /// </summary>
        private string DialogResult = string.Empty;

        public SaleItemQtyDialog(Activity activity) : base(activity) { }

        protected override void InitilizeControls()
        {
            base.InitilizeControls();
            RequestWindowFeature((int)WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.item_qty_dialog);

            // Without a line there is nothing to show, so the dialog closes right after its layout
            // is set.
            if (CurrentItem == null) { this.Dismiss(); return; }

            try
            {
                ActionInProgress = true;

                llDiscount = FindViewById<LinearLayout>(Resource.Id.llDiscount);
                llBaseAmount = FindViewById<LinearLayout>(Resource.Id.llBaseAmount);


                SmartTextView txtName = FindViewById<SmartTextView>(Resource.Id.txtName);
                txtDiscountAmount = FindViewById<SmartTextView>(Resource.Id.txtDiscountAmount);
                txtPayAmount = FindViewById<SmartTextView>(Resource.Id.txtPayAmount);
                txtItemQty = FindViewById<SmartEditText>(Resource.Id.txtItemQty);
                txtBaseAmount = FindViewById<SmartTextView>(Resource.Id.txtBaseAmount);
                txtPrice = FindViewById<SmartTextView>(Resource.Id.txtPrice);
                ImageButton btnDecrease = FindViewById<ImageButton>(Resource.Id.btnDecrease);
                ImageButton btnIncrease = FindViewById<ImageButton>(Resource.Id.btnIncrease);

                SmartNumberKeyboard numberKeyboard = FindViewById<SmartNumberKeyboard>(Resource.Id.numberKeyboard);
                numberKeyboard.SetEditText(txtItemQty, false);

                SmartButton btnCancel = FindViewById<SmartButton>(Resource.Id.btnCancel);
                SmartButton btnOk = FindViewById<SmartButton>(Resource.Id.btnOk);
                btnCancel.SetBackgroundTint("@color/light_yellow");
                btnOk.SetBackgroundTint("@color/light_green");

                txtName.Text = CurrentItem.ItemName;
                txtPrice.Text = Tools.AmountToText(CurrentItem.Price);
                txtItemQty.Text = Tools.AmountToText(CurrentItem.Qty);
                txtBaseAmount.Text = Tools.AmountToText(CurrentItem.BaseAmount);
                txtPayAmount.Text = Tools.AmountToText(CurrentItem.PayAmount);
                txtDiscountAmount.Text = Tools.AmountToText(CurrentItem.DiscountAmount);
                // The discount row is shown only for a positive discount. Invisible keeps the
                // row's space, so the layout does not shift.
                llDiscount.Visibility = CurrentItem.DiscountAmount > 0 ? ViewStates.Visible : ViewStates.Invisible;

                btnDecrease.Click += (a, e) =>
                {
                    CurrentItem.Qty += 1;
                    txtItemQty.Text = Tools.AddNumberAndToTextEdit(txtItemQty.Text, -1);
                };

                btnIncrease.Click += (a, e) =>
                {
                    CurrentItem.Qty -= 1;
                    txtItemQty.Text = Tools.AddNumberAndToTextEdit(txtItemQty.Text, 1);
                };

                btnCancel.Click += (a, e) =>
                {
                    Dismiss();
                };

                btnOk.Click += btnOk_Click;

                // This runs on every change to the text, whether it comes from typing, the number
                // keyboard or the +/- buttons. Text that does not parse leaves qty at 0. For
                // example, clearing the field sets Qty to 0, and the amounts are recalculated for
                // 0.
                txtItemQty.AfterTextChanged += (s, e) =>
                {
                    try
                    {
                        decimal qty = 0;
                        decimal.TryParse(txtItemQty.Text, out qty);
                        CurrentItem.Qty = qty;

                        CalcTotal();
                    }
                    catch { }
                };
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(CurrentContext, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Applies the line's stored discount percent and item discount again through
        /// BillUtils.FillSaleLineDiscount for the current Qty. It then reads the line's pay,
        /// discount and base amounts back into the three text fields.
        /// </summary>
        void CalcTotal()
        {
            try
            {
                // Guards against the edit handler firing when no line is set.
                if (CurrentItem == null) return;

                BillUtils.FillSaleLineDiscount<SaleLine>(CurrentItem.DiscountPercent,
                    CurrentItem.ItemDiscount, CurrentItem, false);

                txtPayAmount.Text = Tools.AmountToText(CurrentItem.PayAmount);
                txtDiscountAmount.Text = Tools.AmountToText(CurrentItem.DiscountAmount);
                txtBaseAmount.Text = Tools.AmountToText(CurrentItem.BaseAmount);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(CurrentContext, ex, "Алдаа");
            }
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Parses the text again instead of trusting Qty, so the saved quantity matches
                // what is displayed. Unparsable or empty text is saved as 0.
                decimal qty = 0;
                decimal.TryParse(txtItemQty.Text, out qty);
                CurrentItem.Qty = qty;

                DialogResult = "Ok";
                this.Dismiss();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(CurrentContext, ex, "Алдаа");
            }
        }
    }
}
