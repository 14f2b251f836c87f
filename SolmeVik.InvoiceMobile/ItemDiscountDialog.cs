using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Text;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// Барааны хөнгөлөлт: хувиар эсвэл дүнгээр, бүх бараанд эсвэл сонгосон бараанд
    /// </summary>
    public class ItemDiscountDialog : BaseDialog
    {
        private SmartTextView txtBaseAmount;
        private SmartTextView txtAmount;
        private SmartEditText etDiscountPercent;
        private SmartEditText etDiscountAmount;

        private List<IssuedInvoiceLine> lines;
        private List<decimal> oldAmounts;

        public bool isAllItemDiscount = true;
        public bool isConfirmed;
        public bool isDiscountChanged;

        /// <summary>
        /// When discountType is true, every line is discounted. When false, only the first line of
        /// the list is kept, so the chosen line must come first.
        /// </summary>
        public ItemDiscountDialog(Activity activity, bool discountType, List<IssuedInvoiceLine> listItemLine) : base(activity)
        {
            isAllItemDiscount = discountType;
            lines = discountType ? listItemLine : listItemLine.Take(1).ToList();
            // Amounts are saved before any edit so Cancel can restore them. Lines are changed in
            // place, so the caller's objects update as the user types.
            oldAmounts = lines.Select(x => x.Amount).ToList();
        }

        protected override void InitilizeControls()
        {
            try
            {
                base.InitilizeControls();
                // Feature 1 is Window.FEATURE_NO_TITLE; the layout supplies its own title text.
                this.RequestWindowFeature(1);
                this.SetContentView(Resource.Layout.itemdiscount_dialog);

                var txtTitle = FindViewById<SmartTextView>(Resource.Id.txtTitle);
                txtBaseAmount = FindViewById<SmartTextView>(Resource.Id.txtBaseAmount);
                txtAmount = FindViewById<SmartTextView>(Resource.Id.txtAmount);
                etDiscountPercent = FindViewById<SmartEditText>(Resource.Id.etDiscountPercent);
                etDiscountAmount = FindViewById<SmartEditText>(Resource.Id.etDiscountAmount);
                var btnCancel = FindViewById<SmartButton>(Resource.Id.btnCancel);
                var btnConfirm = FindViewById<SmartButton>(Resource.Id.btnConfirm);

                txtTitle.Text = "Хөнгөлөлт";
                txtBaseAmount.Text = Tools.AmountToText(lines.Sum(x => x.Qty * x.Price));
                txtAmount.Text = Tools.AmountToText(lines.Sum(x => x.Amount));

                etDiscountPercent.AfterTextChanged += EtDiscountPercent_AfterTextChanged;
                etDiscountAmount.AfterTextChanged += EtDiscountAmount_AfterTextChanged;

                btnCancel.Click += (a, e) =>
                {
                    for (int i = 0; i < lines.Count; i++)
                        lines[i].Amount = lines[i].PayAmount = oldAmounts[i];
                    Dismiss();
                };
                btnConfirm.Click += (a, e) =>
                {
                    isConfirmed = true;
                    Dismiss();
                };
            }
            catch (Exception ex)
            {
                ex.ShowError(CurrentContext);
            }
        }

        private void EtDiscountPercent_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Setting the other field's text fires its AfterTextChanged. This flag stops the two
            // handlers from updating each other in a loop.
            if (ActionInProgress)
                return;

            try
            {
                ActionInProgress = true;

                decimal percent = 0;
                // Empty or unparsable text leaves percent at 0, which removes the discount from
                // every line.
                decimal.TryParse(etDiscountPercent.Text + "", out percent);

                SetDiscount(percent);
                etDiscountAmount.Text = Tools.AmountToText(lines.Sum(x => x.Qty * x.Price - x.Amount));
            }
            catch (Exception ex)
            {
                ex.ShowError(CurrentContext);
            }
            finally
            {
                ActionInProgress = false;
            }
        }

        private void EtDiscountAmount_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            if (ActionInProgress)
                return;

            try
            {
                ActionInProgress = true;

                decimal amount = 0;
                decimal.TryParse(etDiscountAmount.Text + "", out amount);

                decimal baseAmount = lines.Sum(x => x.Qty * x.Price);
                // Converts the amount to a percent of the undiscounted base. For example, 150 off
                // a base of 1,000 gives 15%. A zero base gives 0 instead of dividing by zero.
                decimal percent = baseAmount == 0 ? 0 : amount * 100 / baseAmount;

                SetDiscount(percent);
                // Only the displayed percent is rounded to 2 places. The lines were discounted
                // with the unrounded value.
                etDiscountPercent.Text = Tools.AmountToText(Math.Round(percent, 2));
            }
            catch (Exception ex)
            {
                ex.ShowError(CurrentContext);
            }
            finally
            {
                ActionInProgress = false;
            }
        }

        /// <summary>
        /// Мөр бүрийн дүнг хөнгөлөлтийн хувиар бууруулна
        /// </summary>
        private void SetDiscount(decimal percent)
        {
            // Anything above 100% is capped at 100%, so amounts stop at zero. A negative percent
            // is not capped.
            if (percent > 100)
                percent = 100;

            foreach (var line in lines)
            {
                decimal baseAmount = line.Qty * line.Price;
                // Each line's discount is rounded to 2 decimals separately. For example, base
                // 333.33 at 10% gives 333.33 − 33.33 = 300.00. Summed line discounts can therefore
                // differ slightly from percent × total.
                line.Amount = line.PayAmount = baseAmount - Math.Round(baseAmount * percent / 100, 2);
            }

            isDiscountChanged = true;
            txtAmount.Text = Tools.AmountToText(lines.Sum(x => x.Amount));
        }
    }
}
