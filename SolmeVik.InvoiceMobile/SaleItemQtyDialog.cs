/*
 * Dialog for changing the quantity of one invoice line. The caller sets CurrentItem before the
 * dialog builds its controls. The dialog shows the item's name, price, quantity and pay amount.
 * Every edit of the quantity text, whether typed on the number keyboard or stepped with plus and
 * minus, is parsed back into CurrentItem.Qty, and the pay amount is redrawn. Quantity changes are
 * written to CurrentItem as they happen, so they stay on it even when the dialog is closed with
 * cancel; OK only parses the field once more and marks the result.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity;
using System;

namespace SolmeVik.InvoiceMobile
{
    public class SaleItemQtyDialog : BaseDialog
    {
        private string DialogResult = string.Empty;
        public IssuedInvoiceLine CurrentItem;
        public int Position;

        private SmartEditText txtItemQty;
        private SmartTextView txtPayAmount;
        private SmartTextView txtDiscountAmount;
        private SmartTextView txtBaseAmount;
        private SmartTextView txtPrice;
        private LinearLayout llBaseAmount;
        private LinearLayout llDiscount;

        public SaleItemQtyDialog(Activity activity) : base(activity)
        {

        }

        protected override void InitilizeControls()
        {
            base.InitilizeControls();

            // Window features must be requested before SetContentView, which is why these two
            // calls come in this order.
            this.RequestWindowFeature(1);
            SetContentView(Resource.Layout.amount_quantity_dialog);
            
            // CurrentItem must be set before the controls are built; without it the dialog closes
            // itself at once.
            if (CurrentItem == null)
            {
                Dismiss();
                return;
            }
                
            try
            {
                ActionInProgress = true;
                llDiscount = FindViewById<LinearLayout>(Resource.Id.llDiscount);
                llBaseAmount = FindViewById<LinearLayout>(Resource.Id.llBaseAmount);
                var txtTitle = FindViewById<SmartTextView>(Resource.Id.txtTitle);
                txtDiscountAmount = FindViewById<SmartTextView>(Resource.Id.txtDiscountAmount);
                txtPayAmount = FindViewById<SmartTextView>(Resource.Id.txtPayAmount);
                txtItemQty = FindViewById<SmartEditText>(Resource.Id.txtItemQty);
                txtBaseAmount = FindViewById<SmartTextView>(Resource.Id.txtBaseAmount);
                txtPrice = FindViewById<SmartTextView>(Resource.Id.txtPrice);
                var btnPlus = FindViewById<ImageButton>(Resource.Id.btnPlus);
                var btnMinus = FindViewById<ImageButton>(Resource.Id.btnMinus);
                var keyboard = FindViewById<SmartNumberKeyboard>(Resource.Id.number_keyboard);
                keyboard.SetEditText(txtItemQty, false, false);
                
                var btnCancel = FindViewById<SmartButton>(Resource.Id.btnCancel);
                var btnOk = FindViewById<SmartButton>(Resource.Id.btnOk);

                btnCancel.SetBackgroundTint("@color/light_yellow");
                btnOk.SetBackgroundTint("@color/light_green");

                txtTitle.Text = CurrentItem.ItemName;

                // These fields are filled before the text listener below is attached, so setting
                // the quantity text here triggers no recalculation.
                txtPrice.Text = Tools.AmountToText(CurrentItem.Price);
                txtItemQty.Text = Tools.AmountToText(CurrentItem.Qty);
                txtPayAmount.Text = Tools.AmountToText(CurrentItem.PayAmount);

                btnPlus.Click += (a, e) =>
                {
                    // Qty is bumped directly, and then the text update triggers AfterTextChanged.
                    // That handler reparses the text and overwrites Qty, so after the change Qty
                    // matches the field.
                    CurrentItem.Qty += 1;
                    txtItemQty.Text = Tools.AddNumberAndToTextEdit(txtItemQty.Text, 1);
                };

                btnMinus.Click += (a, e) =>
                {
                    CurrentItem.Qty -= 1;
                    txtItemQty.Text = Tools.AddNumberAndToTextEdit(txtItemQty.Text, -1);
                };
                
                btnCancel.Click += (a, e) =>
                {
                    Dismiss();
                };

                btnOk.Click += btnOk_Click;

                txtItemQty.AfterTextChanged += (s, e) =>
                {
                    // Any exception in this handler is swallowed, so a bad keystroke never
                    // interrupts typing.
                    try
                    {
                        var quantity = decimal.Zero;
                        // TryParse uses the current culture and yields 0 on failure, so empty or
                        // unparsable text, such as a lone minus sign, sets Qty to 0.
                        decimal.TryParse(txtItemQty.Text, out quantity);

                        CurrentItem.Qty = quantity;

                        CalcTotal();
                    }
                    catch { }
                };
            }
            catch (Exception ex)
            {
                ex.ShowError(CurrentContext);
            }
        }

        private void CalcTotal()
        {
            try
            {
                if (CurrentItem == null)
                    return;

                // Only PayAmount is redisplayed. The dialog reads it from CurrentItem after Qty
                // has changed and does not compute it itself.
                txtPayAmount.Text = Tools.AmountToText(CurrentItem.PayAmount);
            }
            catch (Exception ex)
            {
                ex.ShowError(CurrentContext);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                var quantity = decimal.Zero;
                // Parses the field again rather than relying on Qty, so OK stores exactly what is
                // shown, or 0 for unparsable text.
                decimal.TryParse(txtItemQty.Text, out quantity);

                CurrentItem.Qty = quantity;
                // Marks the dialog as confirmed before it closes.
                DialogResult = "Ok";
                this.Dismiss();
            }
            catch (Exception ex)
            {
                ex.ShowError(CurrentContext);
            }
        }
    }
}
