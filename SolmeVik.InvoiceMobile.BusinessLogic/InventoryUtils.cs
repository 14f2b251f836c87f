/*
 * Recalculates an invoice line's price, discount, VAT and amount totals after one field is edited.
 * CalcItem starts from the item's current values and replaces the edited field with the new value.
 * From there it derives the unit price and discount, then the amount, then the VAT split, and
 * writes every result back to the item. The VAT percent and item tax method are read from
 * GeneralConfiguration on each call. GetTaxAmount extracts the VAT share from a VAT-inclusive
 * amount.
 */
using SolmeVik.InvoiceMobile.Entity.Interfaces;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using System;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public static class InventoryUtils
    {
        public static void CalcItem(ICalculatableItem item, string fieldName, object value)
        {
            decimal priceNonVat, amountNonVat, vatAmount, amount, discountAmount;
            amount = priceNonVat = amountNonVat = vatAmount = default(decimal);
            string hasVat = item.HasVat;
            decimal qty = item.Qty;
            decimal basePrice = item.BasePrice;
            decimal discountPercent = item.DiscountPercent;
            decimal vatPct = GeneralConfiguration.VatPercent;
            string itemTaxMethod = GeneralConfiguration.ItemTaxMethod;

            // fieldName is matched case-insensitively, and an unknown name just recomputes from
            // the current values. For the numeric fields, value must be non-null; text that fails
            // to parse becomes 0, because TryParse zeroes its output.
            switch (fieldName.ToUpper())
            {
                case "HASVAT":
                    hasVat = (string)value;
                    break;
                case "QTY":
                    decimal.TryParse(value.ToString(), out qty);
                    break;
                case "BASEPRICE":
                    decimal.TryParse(value.ToString(), out basePrice);
                    break;
                case "DISCOUNTPERCENT":
                    decimal.TryParse(value.ToString(), out discountPercent);
                    // Discounts are capped at 100 percent; a negative percent is stored but is not
                    // applied to the price below.
                    if (discountPercent > 100)
                    {
                        discountPercent = 100;
                    }
                    break;
                case "AMOUNT":
                    decimal.TryParse(value.ToString(), out amount);
                    break;
            }
            // An entered amount back-solves the unit price and clears any discount: amount 150
            // with qty 3 gives basePrice 50. With qty 0, the old basePrice is kept.
            if (fieldName.ToUpper() == "AMOUNT")
            {
                basePrice = qty != 0 ? ApplicationUtils.Round(amount / qty, 6) : basePrice;
                discountPercent = 0;
                discountAmount = 0;
            }

            decimal price;
            // Example: basePrice 100 with a 10 percent discount and qty 2 gives a unit discount of
            // 10, price 90 and discountAmount 20.
            if (discountPercent > 0)
            {
                price = basePrice - ApplicationUtils.Round((basePrice * discountPercent / 100), 6);
                discountAmount = ApplicationUtils.Round(qty * ApplicationUtils.Round((basePrice * discountPercent / 100), 6));
            }
            else
            {
                price = basePrice;
                discountAmount = 0;
            }
            decimal priceNonTax;
            // When the price includes VAT, the VAT share is removed at 6 digits: price 90 at 10
            // percent VAT gives 90 - 8.181818 = 81.818182.
            if (hasVat == EntityValue.YES)
            {
                priceNonTax = GetAmountNonTax(price, 6);
            }
            else
            {
                priceNonTax = price;
            }
            // An entered amount is kept as typed. Otherwise, with a discount, the amount is the
            // rounded gross minus the rounded discount, e.g. 200 - 20 = 180.
            if (fieldName.ToUpper() != "AMOUNT")
            {
                amount = discountAmount == 0 ? ApplicationUtils.Round(price * qty) : ApplicationUtils.Round(basePrice * qty) - discountAmount;
            }
            if (hasVat == EntityValue.YES)
            {
                // VAT is extracted from the VAT-inclusive amount: 180 at 10 percent is 180*10/110,
                // about 16.36 before rounding. When the item tax method is NotWithVat, the net
                // amount stays equal to the amount.
                vatAmount = ApplicationUtils.Round((amount * vatPct / (vatPct + 100)));
                amountNonVat = amount - (itemTaxMethod == "NotWithVat" ? 0 : vatAmount);
            }
            else
            {
                amountNonVat = amount;
                vatAmount = 0;
            }
            item.HasVat = hasVat;
            item.Qty = qty;
            item.BasePrice = basePrice;
            item.Price = price;
            item.PriceNonVat = priceNonTax;
            item.Amount = amount;
            item.AmountNonVat = amountNonVat;
            item.VatAmount = vatAmount;
            item.DiscountPercent = discountPercent;
            item.DiscountAmount = discountAmount;
        }
        public static decimal GetAmountNonTax(decimal amount, int roundDigit = 2)
        {
            return amount - GetTaxAmount(amount, roundDigit);
        }

        /// <summary>
        /// Rounds to roundDigit places, 2 by default, with midpoints rounded away from zero.
        /// </summary>
        public static decimal GetTaxAmount(decimal amount, int roundDigit = 2)
        {
            return Math.Round(amount * GeneralConfiguration.VatPercent / (100 + GeneralConfiguration.VatPercent), roundDigit, MidpointRounding.AwayFromZero);
        }
    }
}
