/*
 * Computes the money fields of point-of-sale lines and their totals. A line's price is rebuilt
 * from its base price minus item, card, voucher, other and promotion discounts, and SaleRowChanged
 * then derives the line amount, VAT, city tax and pay amount from that price. The discount,
 * promotion and card-bonus methods normally finish by calling SaleRowChanged, and FillHeader or
 * RefreshTotals then sum the lines into a header or a view. Tax behaviour depends on static
 * settings that every caller shares. The last line passed to SaleRowChanged is kept in a static
 * field that the city-tax calculation reads later.
 */
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS.Enums;
using SolmeVik.FENVOTRO.POS.Interfaces;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SolmeVik.FENVOTRO.POS
{
    public class BillUtils
    {
        /// <summary>
        /// Named decimal constants keep the percent and zero arithmetic in decimal, so no integer
        /// or double conversion happens in the money formulas.
        /// </summary>
        private const decimal ZERO = 0m;
        private const decimal HUNDRED = 100m;

        /// <summary>
        /// When true, the card and item discount paths round the computed unit price up after
        /// rounding it normally.
        /// </summary>
        public static bool IsPriceRoundUp = false;
        public static bool IsConfigLoaded { get; set; }
        public static bool IsCityTaxPayer { get; set; }
        public static bool IsVatPayer { get; set; }
        /// <summary>
        /// Compared with the ItemTaxMethod constants. Any value that matches neither NOTVAT nor
        /// WITHCITYTAX falls to the default branches: VAT is treated as included in the amount, and
        /// city tax is charged on the amount minus VAT.
        /// </summary>
        public static string ItemTaxCalcMethod { get; set; }
        public static decimal CityTaxPercent { get; set; }
        public static decimal VatPercent { get; set; }
        /// <summary>
        /// When true, promotion and card-added bonus are kept out of the unit price and are
        /// subtracted from the amounts in SaleRowChanged and FillTax instead.
        /// </summary>
        public static bool IsNonPromotionAmount { get; set; }
        /// <summary>
        /// Set by every SaleRowChanged call and read by GetCityTaxAmount in WITHCITYTAX mode, so a
        /// direct city-tax call uses the HasVat flag of whichever line was processed last.
        /// </summary>
        private static ISaleLine lastSaleLine;
        /// <summary>
        /// Matches digits only. It also matches an empty string, but IsValidGtin rejects empty
        /// input before this test.
        /// </summary>
        private static Regex TDigit = new Regex("^[0-9]*$");

        #region Utility
        public static void SaleRowChanged(ISaleLine saleLine)
        {
            // Payment round 0 selects the RoundUp branch below instead of rounding to a digit
            // count.
            SaleRowChanged(saleLine, 0);
        }
        public static void SaleRowChanged(ISaleLine saleLine, int paymentRound)
        {
            lastSaleLine = saleLine;
            // Free units are never charged. With Qty 3 and FreeQty 1, only 2 units count toward
            // Amount and BaseAmount.
            decimal baseQty = saleLine.Qty - saleLine.FreeQty;
            if (paymentRound == 0)
            {
                // Amount is net of the card-added bonus, and BaseAmount uses the undiscounted base
                // price. For example, Price 10 and 2 charged units give Amount 20 when the bonus
                // is zero.
                saleLine.Amount = ApplicationUtils.RoundUp(saleLine.Price * baseQty - saleLine.CardAddedBonus);
                saleLine.BaseAmount = ApplicationUtils.RoundUp(saleLine.BasePrice * baseQty);
            }
            else
            {
                saleLine.Amount = ApplicationUtils.Round(saleLine.Price * baseQty - saleLine.CardAddedBonus, paymentRound);
                saleLine.BaseAmount = ApplicationUtils.Round(saleLine.BasePrice * baseQty, paymentRound);
            }

            decimal promotion = saleLine.PromotionAmount;
            // The bonus is read by reflection only when the runtime type exposes a public property
            // with that name. Otherwise the promotion is PromotionAmount alone.
            if (saleLine.GetType().GetProperties().Any(p => p.Name == nameof(IPOSLoyaltyLine.CardAddedBonus)))
                promotion += Convert.ToDecimal(ReflectionUtils.GetPropertyValue(saleLine, nameof(IPOSLoyaltyLine.CardAddedBonus)));

            // Passing the DiscountAmount kind makes GetDiscount include voucher and other
            // discounts on top of card, item and promotion.
            saleLine.DiscountAmount = GetDiscount(saleLine, nameof(IPOSLoyaltyLine.DiscountAmount));

            // Taxes must be filled before the pay amount is built, because the NOTVAT and city-tax
            // terms below read VatAmount and CityTaxAmount.
            FillTax(saleLine);

            // Tax is added here only when it is not already inside Amount: VAT under NOTVAT, and
            // city tax unless WITHCITYTAX. The card bonus subtracted from Amount is added back, so
            // the bonus lowers Amount but not the pay amount.
            decimal props = saleLine.Amount 
                          - (IsNonPromotionAmount ? promotion : ZERO)
                          + ((ItemTaxCalcMethod == ItemTaxMethod.NOTVAT) ? saleLine.VatAmount : ZERO) 
                          + ((ItemTaxCalcMethod == ItemTaxMethod.WITHCITYTAX) ? ZERO : saleLine.CityTaxAmount)
                          + saleLine.CardAddedBonus;

            saleLine.PayAmount = ApplicationUtils.Round(props, paymentRound);

            // If rounding changed the pay amount in WITHCITYTAX mode, the taxes are recomputed
            // from the rounded PayAmount so that they split the amount the customer actually pays.
            if (ApplicationUtils.Round(props, paymentRound) != props)
            {
                if (ItemTaxCalcMethod == ItemTaxMethod.WITHCITYTAX)
                    FillTax(saleLine, true);
            }

            // The net amount removes whatever tax is inside Amount: VAT unless NOTVAT, and city
            // tax under WITHCITYTAX. It is kept to 6 decimals.
            saleLine.AmountNonVat = ApplicationUtils.Round(saleLine.Amount
                                                          - (IsNonPromotionAmount ? promotion : ZERO)
                                                          - ((ItemTaxCalcMethod == ItemTaxMethod.NOTVAT) ? ZERO : saleLine.VatAmount)
                                                          - ((ItemTaxCalcMethod == ItemTaxMethod.WITHCITYTAX) ? saleLine.CityTaxAmount : ZERO), 6);

            // Under NOTVAT, the VAT-inclusive figure adds the separately computed VAT back, while
            // other modes leave Amount as already VAT-inclusive. City tax is removed in
            // WITHCITYTAX mode.
            saleLine.AmountVat = ApplicationUtils.Round(saleLine.Amount
                                                        - (IsNonPromotionAmount ? promotion : ZERO)
                                                       + ((ItemTaxCalcMethod == ItemTaxMethod.NOTVAT) ? saleLine.VatAmount : ZERO)
                                                       - ((ItemTaxCalcMethod == ItemTaxMethod.WITHCITYTAX) ? saleLine.CityTaxAmount : ZERO), 6);
        }

        public static void FillTax(ISaleLine line, bool calcByPayAmount = false)
        {
            // In pay-amount mode the bonus is taken off PayAmount, because SaleRowChanged added it
            // back into the pay amount.
            decimal baseAmount = calcByPayAmount ? line.PayAmount - line.CardAddedBonus : line.Amount;

            bool isPromotion = IsNonPromotionAmount; 

            // With IsNonPromotionAmount on, promotion and bonus were not priced into Price, so
            // they are removed from the taxable base here.
            if (isPromotion)
            {
                decimal promotion = line.PromotionAmount;
                if (line.GetType().GetProperties().Any(p => p.Name == nameof(IPOSLoyaltyLine.CardAddedBonus)))
                    promotion += Convert.ToDecimal(ReflectionUtils.GetPropertyValue(line, nameof(IPOSLoyaltyLine.CardAddedBonus)));

                baseAmount -= promotion;
            }

            if (calcByPayAmount)
            {
                // Pay-amount mode always uses the WITHCITYTAX formulas, whatever ItemTaxCalcMethod
                // is. SaleRowChanged calls this mode only when that setting is already
                // WITHCITYTAX.
                line.VatAmount = GetVatAmount(baseAmount, line.HasVat, line.HasCityTax, ItemTaxMethod.WITHCITYTAX);

                line.CityTaxAmount = GetCityTaxAmount(baseAmount, line.VatAmount, line.HasCityTax, ItemTaxMethod.WITHCITYTAX);
                return;
            }

            line.VatAmount = GetVatAmount(baseAmount, line.HasVat, line.HasCityTax);

            // City tax needs the VAT just computed, because the default formula taxes the amount
            // net of VAT. This call must therefore follow the VAT line.
            line.CityTaxAmount = GetCityTaxAmount(baseAmount, line.VatAmount, line.HasCityTax);
        }

        public static decimal GetCityTaxAmount(decimal amount, decimal vatAmount, string hasCityTax, int roundDigit = 6)
        {
            return GetCityTaxAmount(amount, vatAmount, hasCityTax, ItemTaxCalcMethod, roundDigit);
        }

        public static decimal GetVatAmount(decimal amount, string hasVat, string hasCityTax, int roundDigit = 6)
        {
            return GetVatAmount(amount, hasVat, hasCityTax, ItemTaxCalcMethod, roundDigit);
        }

        /// <summary>
        /// Returns zero unless the business pays city tax and the line is flagged for it. Amounts
        /// are rounded to roundDigit places, 6 by default.
        /// </summary>
        public static decimal GetCityTaxAmount(decimal amount, decimal vatAmount, string hasCityTax, string itemTaxCalcMethod, int roundDigit = 6)
        {
            if (IsCityTaxPayer && hasCityTax == EntityValue.YES)
            {
                if (itemTaxCalcMethod == ItemTaxMethod.NOTVAT)
                    return ApplicationUtils.Round(amount * CityTaxPercent / HUNDRED, roundDigit);

                if (itemTaxCalcMethod == ItemTaxMethod.WITHCITYTAX)
                {
                    var line = lastSaleLine;
                    // VAT joins the divisor only when some VAT was computed and the last processed
                    // line, if any, has VAT. With no last line, a non-zero vatAmount alone
                    // decides.
                    var withVat = vatAmount != ZERO && (line == null || line.HasVat == EntityValue.YES);
                    var vat = withVat ? VatPercent : ZERO;
                    // Extracts city tax from an amount that already contains both taxes. For
                    // example, 114 with 2 percent city tax and 12 percent VAT gives 114 × 2 / 114
                    // = 2.
                    return ApplicationUtils.Round(amount * CityTaxPercent / (HUNDRED + CityTaxPercent + vat), roundDigit);
                }

                // Default mode charges city tax on the amount net of VAT. For example, amount 114
                // and VAT 12 give 102 × 2 / 100 = 2.04.
                return ApplicationUtils.Round((amount - vatAmount) * CityTaxPercent / HUNDRED, roundDigit);
            }
            else
                return ZERO; 
        }

        /// <summary>
        /// Returns zero unless the line has VAT and the business is a VAT payer.
        /// </summary>
        public static decimal GetVatAmount(decimal amount, string hasVat, string hasCityTax, string itemTaxCalcMethod, int roundDigit = 6)
        {
            if (hasVat == EntityValue.YES)
            {
                if (IsVatPayer)
                {
                    if (itemTaxCalcMethod == ItemTaxMethod.NOTVAT)
                        return ApplicationUtils.Round(amount * VatPercent / HUNDRED, roundDigit);

                    if (itemTaxCalcMethod == ItemTaxMethod.WITHCITYTAX && hasCityTax == EntityValue.YES)
                    {
                        // Takes the city-tax share out of an amount that contains both taxes
                        // before extracting VAT. For example, 114 with 2 and 12 percent gives city
                        // tax 2, then VAT (114 - 2) × 12 / 112 = 12.
                        decimal cityTaxAmount = ApplicationUtils.Round(amount * CityTaxPercent / (HUNDRED + CityTaxPercent + VatPercent), roundDigit);

                        return ApplicationUtils.Round((amount - cityTaxAmount) * VatPercent / (HUNDRED + VatPercent), roundDigit);
                    }

                    // Extracts VAT already included in the amount. For example, 112 at 12 percent
                    // gives 12.
                    return ApplicationUtils.Round(amount * VatPercent / (HUNDRED + VatPercent), roundDigit);
                }
                else
                    return ZERO;
            }
            else
                return ZERO;
        }


        /// <summary>
        /// Sums the lines and payment lines into the header. It reads the line fields as they are
        /// and recomputes nothing per line, so each line should already have gone through
        /// SaleRowChanged.
        /// </summary>
        public static void FillHeader<T, T1, T2>(T saleHeader, List<T1> saleLines, List<T2> salePaymentLines)
            where T : ISaleHeader
            where T1 : ISaleLine
            where T2 : ISalePaymentLine
        {
            // The pay total is rounded to 2 places, while the other totals use
            // ApplicationUtils.Round with its default digits.
            saleHeader.TotalPayAmount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.PayAmount), 2);
            saleHeader.TotalAmount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.Amount));
            saleHeader.TotalBaseAmount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.BaseAmount));
            // Each payment type gets its own total. Payment lines whose type matches none of these
            // four are counted in no total here.
            saleHeader.CashAmount = ApplicationUtils.Round(salePaymentLines.Where(t1 => t1.PaymentType == POSPaymentType.CASH).Sum(t1 => t1.Amount));
            saleHeader.BankAmount = ApplicationUtils.Round(salePaymentLines.Where(t1 => t1.PaymentType == POSPaymentType.BANK).Sum(t1 => t1.Amount));
            saleHeader.LoanAmount = ApplicationUtils.Round(salePaymentLines.Where(t1 => t1.PaymentType == POSPaymentType.LOAN).Sum(t1 => t1.Amount));
            saleHeader.VoucherAmount = ApplicationUtils.Round(salePaymentLines.Where(t1 => t1.PaymentType == POSPaymentType.VOUCHER).Sum(t1 => t1.Amount));
            saleHeader.CityTaxAmount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.CityTaxAmount));
            saleHeader.VatAmount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.VatAmount));
            // The net total is derived from the header totals instead of summing line
            // AmountNonVat. For example, pay total 114, VAT 12 and city tax 2 give 100.
            saleHeader.TotalAmountNonVat = saleHeader.TotalPayAmount - saleHeader.VatAmount - saleHeader.CityTaxAmount;
            saleHeader.TotalAmountVat = ApplicationUtils.Round(saleLines.Sum(t1 => t1.AmountVat));

            saleHeader.TotalCardDiscount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.CardDiscount));
            saleHeader.TotalItemDiscount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.ItemDiscount));

            saleHeader.TotalCardAddedBonus = ApplicationUtils.Round(saleLines.Sum(t1 => t1.CardAddedBonus));
            saleHeader.TotalCardUserBonus = ApplicationUtils.Round(saleLines.Sum(t1 => t1.CardUsedBonus));
            saleHeader.TotalItemAddedBonus = ApplicationUtils.Round(saleLines.Sum(t1 => t1.ItemAddedBonus));
            saleHeader.TotalItemUsedBonus = ApplicationUtils.Round(saleLines.Sum(t1 => t1.ItemUsedBonus));

            saleHeader.TotalVoucherDiscount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.VoucherDiscount));

            saleHeader.TotalDiscountAmount = ApplicationUtils.Round(saleLines.Sum(t1 => t1.DiscountAmount));
            // The quantity total includes free units, and the count is the number of lines, not
            // units.
            saleHeader.TotalItemQty = saleLines.Sum(t1 => t1.Qty);
            saleHeader.TotalItemCount = saleLines.Count;
        }

        /// <summary>
        /// Totals are taken from the lines without recomputing them. TotalAmount uses BaseAmount,
        /// so it shows the value before any discount.
        /// </summary>
        public static void RefreshTotals<T, T1>(T saleView, List<T1> saleLines)
            where T : IPOSSaleView
            where T1 : ISaleLine
        {
            saleView.TotalAmount = ApplicationUtils.Round(saleLines.Sum(t => t.BaseAmount), 2);
            saleView.CityTaxAmount = ApplicationUtils.Round(saleLines.Sum(t => t.CityTaxAmount));
            saleView.VatAmount = ApplicationUtils.Round(saleLines.Sum(t => t.VatAmount));
            saleView.VoucherAmount = ApplicationUtils.Round(saleLines.Sum(t => t.UsedVoucher));

            // Each line's DiscountAmount is overwritten with the sum of its four stored discounts,
            // replacing the value SaleRowChanged set through GetDiscount. The loop must run before
            // the discount total below.
            for (int i = 0; i < saleLines.Count; i++)
            {
                saleLines[i].DiscountAmount = 
                          saleLines[i].ItemDiscount 
                        + saleLines[i].CardDiscount 
                        + saleLines[i].VoucherDiscount 
                        + saleLines[i].OtherDiscount;
            }

            saleView.DiscountAmount = ApplicationUtils.Round(saleLines.Sum(t => t.DiscountAmount), 2);

            saleView.PayAmount = ApplicationUtils.Round(saleLines.Sum(t => t.PayAmount), 2);
        }
        #endregion

        #region Discount
        /// <summary>
        /// Sets a line discount by percent or by amount and then recomputes the line. A percent
        /// above 100 throws a warning exception.
        /// </summary>
        public static void FillSaleLineDiscount<T>(decimal discountPercent, decimal discountAmount, T saleLine, bool lineDiscoundChanged = false)
            where T : ISaleLine
        {
            if (saleLine == null) return;
            if (discountPercent > HUNDRED) throw ExceptionUtils.GetWarningException("MaxDiscountPercent");
            saleLine.DiscountPercent = discountPercent;

            decimal baseQty = saleLine.Qty - saleLine.FreeQty;
            // The percent path applies unless the percent is zero or the caller says the discount
            // amount itself changed. In those two cases the amount path below is used.
            if (saleLine.DiscountPercent != ZERO && !lineDiscoundChanged)
            {
                // For example, base price 1000 at 15 percent gives unit price 850. With 2 charged
                // units, ItemDiscount is RoundDown(1000 × 2 × 15 / 100) = 300.
                saleLine.Price = ApplicationUtils.RoundUp(GetSalePrice(saleLine.BasePrice * (HUNDRED - saleLine.DiscountPercent) / HUNDRED));
                saleLine.ItemDiscount = ApplicationUtils.RoundDown(saleLine.BasePrice * baseQty * saleLine.DiscountPercent / HUNDRED);
            }
            else
            {
                var unitSalePrice = GetSalePrice(saleLine.BasePrice);
                // The discount amount is spread over the charged units. Zero charged units give a
                // zero unit discount instead of dividing by zero.
                var unitDiscount = baseQty == ZERO ? ZERO : discountAmount / baseQty;
                // For example, 300 over 2 units gives 150 off a base price of 1000, so the price
                // is 850. GetSalePrice throws if the discount exceeds the unit price.
                saleLine.Price = ApplicationUtils.RoundUp(GetSalePrice(unitSalePrice - ApplicationUtils.Round(unitDiscount)));
                saleLine.ItemDiscount = discountAmount;
            }

            SaleRowChanged(saleLine);
        }

        public static void FillSaleVoucherDiscount<T>(T saleLine)
            where T : ISaleLine
        {
            if (saleLine == null) return;

            decimal baseQty = saleLine.Qty - saleLine.FreeQty;
            // The price is what remains of BaseAmount after the four stored discounts, spread over
            // charged units and rounded up. Zero charged units give price zero.
            saleLine.Price = baseQty != ZERO ? ApplicationUtils.RoundUp((saleLine.BaseAmount 
                - saleLine.ItemDiscount 
                - saleLine.CardDiscount 
                - saleLine.VoucherDiscount 
                - saleLine.OtherDiscount) / baseQty) : ZERO;
            SaleRowChanged(saleLine);
        }

        private static void FillSaleLineItemDiscount<T>(decimal discountPercent, decimal discountAmount, T saleLine, bool isWholeItemDiscount = false)
            where T : ISaleLine
        {
            // Lines not using discount, whole-price lines (unless whole-item discount was
            // requested) and zero-quantity lines are left untouched and are not recomputed.
            if (saleLine == null
                || saleLine.IsUseDiscount != EntityValue.YES
                || (saleLine.WholePrice > ZERO && !isWholeItemDiscount)
                || saleLine.Qty == ZERO) return;

            saleLine.ItemDiscount = discountAmount;
            // This path divides by the full Qty, including free units, unlike the baseQty used in
            // FillSaleLineDiscount.
            decimal unitDiscount = saleLine.Qty == ZERO ? ZERO : ApplicationUtils.Round(discountAmount / saleLine.Qty);
            saleLine.DiscountPercent = discountPercent;
            // A non-zero percent overrides the amount passed in: ItemDiscount is recomputed from
            // the percent, and the earlier assignment is replaced.
            if (saleLine.DiscountPercent != ZERO)
            {
                saleLine.Price = ApplicationUtils.Round(saleLine.BasePrice * (HUNDRED - saleLine.DiscountPercent) / HUNDRED);
                saleLine.ItemDiscount = ApplicationUtils.RoundDown(saleLine.BasePrice * saleLine.Qty * saleLine.DiscountPercent / HUNDRED);
            }
            else
                saleLine.Price = ApplicationUtils.Round(saleLine.BasePrice - unitDiscount);

            if (IsPriceRoundUp)
                saleLine.Price = ApplicationUtils.RoundUp(saleLine.Price);

            SaleRowChanged(saleLine);
        }
        #endregion

        #region GetPrice

        public static decimal GetSalePriceNonVat(decimal salePrice, string hasVat, string hasCityTax)
        {
            // Under NOTVAT the sale price already excludes VAT, so it is returned unchanged.
            if (ItemTaxCalcMethod == ItemTaxMethod.NOTVAT)
                return salePrice;
            // Otherwise the included VAT is stripped. The flags are forced to NO for a non-payer,
            // so for example 112 at 12 percent becomes 100 only for a VAT payer.
            return salePrice - GetVatAmount(salePrice,
                    IsVatPayer ? hasVat : EntityValue.NO,
                    IsCityTaxPayer ? hasCityTax : EntityValue.NO);
        }

        public static decimal GetSalePrice(decimal salePrice)
        {
            // Acts as a guard on computed prices: a negative price throws a warning exception, and
            // any other value passes through unchanged.
            if (salePrice < ZERO)
                throw ExceptionUtils.GetWarningException("NegativeSalePrice");
            return salePrice;
        }
        #endregion

        #region SalePromotion
        public static void FillSalePromotion<T>(T saleLine, bool priceWithPromotion = true)
            where T : ISaleLine
        {
            decimal baseQty = saleLine.Qty - saleLine.FreeQty;
            // Lines that do not use discount keep their price, and no promotion is applied.
            if (saleLine.IsUseDiscount != EntityStatus.YES) return;
            // Caps the promotion at the line value at the current price. For example, price 50
            // with 2 charged units limits a promotion of 150 to 100.
            if (saleLine.PromotionAmount > ZERO && saleLine.PromotionAmount > (saleLine.Price * baseQty))
                saleLine.PromotionAmount = saleLine.Price * baseQty;

            SetLineBaseAmount(saleLine, priceWithPromotion);

            SaleRowChanged(saleLine);
        }

        /// <summary>
        /// Rebuilds the unit price from the base price minus every stored discount, and optionally
        /// the promotion. It does not recompute the line, so callers run SaleRowChanged afterwards.
        /// </summary>
        private static void SetLineBaseAmount<T>(T saleLine, bool priceWithPromotion = true)
            where T : ISaleLine
        {
            if (saleLine == null || saleLine.IsUseDiscount != EntityStatus.YES) return;
            decimal promotion = saleLine.PromotionAmount;
            if (saleLine.GetType().GetProperties().Any(p => p.Name == nameof(IPOSLoyaltyLine.CardAddedBonus))) promotion += Convert.ToDecimal(ReflectionUtils.GetPropertyValue(saleLine, nameof(IPOSLoyaltyLine.CardAddedBonus)));
            // In non-promotion mode the promotion is never priced in, because SaleRowChanged and
            // FillTax subtract it from the amounts instead.
            if (IsNonPromotionAmount) priceWithPromotion = false;

            decimal baseQty = saleLine.Qty - saleLine.FreeQty;
            // For example, base price 100, 2 charged units, item discount 20 and promotion 10 give
            // RoundUp((200 - 20 - 10) / 2) = 85. Zero charged units give price zero.
            saleLine.Price = baseQty != ZERO ?
                ApplicationUtils.RoundUp((saleLine.BasePrice * baseQty
                - saleLine.ItemDiscount
                - saleLine.CardDiscount
                - saleLine.VoucherDiscount
                - saleLine.OtherDiscount
                - (priceWithPromotion ? saleLine.PromotionAmount : ZERO)) / baseQty) : ZERO;
        }
        #endregion
        #region FillCardDiscount
        public static void FillSaleLineCardDiscount(decimal discountPercent, ISaleLine saleLine, bool refreshTotal = false)
        {
            if (saleLine == null || saleLine.IsUseDiscount != EntityStatus.YES)
                return;
            // The per-unit share of the other discounts is removed first, and the card percent is
            // then applied to the remainder. The CardDiscount kind keeps the old card discount
            // out, so reapplying a percent does not compound.
            saleLine.Price = ApplicationUtils.Round(
                                  (saleLine.BasePrice
                                     - (saleLine.Qty == ZERO ? ZERO : GetDiscount(saleLine, nameof(IPOSLoyaltyLine.CardDiscount)) / saleLine.Qty))
                                      * (HUNDRED - discountPercent) / HUNDRED);
            if (IsPriceRoundUp)
                saleLine.Price = ApplicationUtils.RoundUp(saleLine.Price);

            // For example, base price 100, Qty 2 and item discount 20 leave 90 per unit. A 5
            // percent card gives price 85.5 and CardDiscount RoundDown(90 × 5 / 100 × 2) = 9.
            if (discountPercent != ZERO && saleLine.Qty != ZERO)
                saleLine.CardDiscount = ApplicationUtils.RoundDown((saleLine.BasePrice - (saleLine.Qty == ZERO ? ZERO : GetDiscount(saleLine, nameof(IPOSLoyaltyLine.CardDiscount)) / saleLine.Qty)) * discountPercent / HUNDRED * saleLine.Qty);
            else saleLine.CardDiscount = ZERO;

            SaleRowChanged(saleLine);
        }

        public static void FillSaleLineCardDiscountAmount(decimal discountAmount, ISaleLine saleLine, bool refreshTotal = false)
        {
            if (saleLine == null || saleLine.IsUseDiscount != EntityStatus.YES)
                return;
            // The card discount amount is rounded down before it is stored and spread over Qty
            // together with the item discount and promotion.
            discountAmount = ApplicationUtils.RoundDown(discountAmount);
            saleLine.CardDiscount = discountAmount;
            saleLine.Price = ApplicationUtils.Round(saleLine.BasePrice
               - (saleLine.Qty == ZERO ? ZERO : (saleLine.ItemDiscount + saleLine.PromotionAmount + discountAmount) / saleLine.Qty));
            if (IsPriceRoundUp)
                saleLine.Price = ApplicationUtils.RoundUp(saleLine.Price);

            SaleRowChanged(saleLine);
        }
        #endregion
        /// <summary>
        /// The kind selects what is summed. The default gives card, item and promotion;
        /// CardDiscount leaves out the card discount; DiscountAmount adds voucher and other
        /// discounts.
        /// </summary>
        private static decimal GetDiscount(ISaleLine line, string kind = "")
        {
            decimal discount = ZERO;
            if (kind != nameof(IPOSLoyaltyLine.CardDiscount)) discount += line.CardDiscount;
            discount += line.ItemDiscount;
            discount += line.PromotionAmount;
            if (kind == nameof(IPOSLoyaltyLine.DiscountAmount))
            {
                discount += line.VoucherDiscount;
                discount += line.OtherDiscount;
                // When promotion is not kept apart from the price, the DiscountAmount kind also
                // adds the promotion and, if exposed by reflection, the card-added bonus.
                if (!IsNonPromotionAmount)
                {
                    decimal promotion = line.PromotionAmount;
                    if (line.GetType().GetProperties().Any(p => p.Name == nameof(IPOSLoyaltyLine.CardAddedBonus)))
                        promotion += Convert.ToDecimal(ReflectionUtils.GetPropertyValue(line, nameof(IPOSLoyaltyLine.CardAddedBonus)));
                    discount += promotion;
                }
            }
            return discount;
        }

        public static void FillDiscountPolicy<T, T1>(
            decimal cardDiscountPercent,
            string loyaltyType,
            List<T> discountPolicyCalcs,
            List<T1> saleLines,
            bool isAddWholePriceBonus = true,
            bool notAddBonus = false)
            where T : IDiscountPolicyCalc
            where T1 : ISaleLine
        {
            // Resets the calc fields from each policy line before lines are processed. The
            // per-line writes below would otherwise carry over from an earlier call.
            SetDiscountPolicyCalcLineValues(discountPolicyCalcs);
            foreach (T1 saleLine in saleLines)
            {
                // Lines whose runtime type has an ISGOODSITEM property equal to YES are skipped
                // and get no card discount or bonus.
                if (saleLine.GetType().GetProperty("ISGOODSITEM")?.GetValue(saleLine) + string.Empty == EntityValue.YES) continue;
                decimal lineCardDiscountPercnet = cardDiscountPercent;
                if (discountPolicyCalcs != null)
                {
                    // Keeps policy lines for this item plus generic ones with no item. Ordering by
                    // ItemId descending puts an item-specific match before empty or null ids, so
                    // index 0 is the most specific line.
                    var discountPolicyCalc = discountPolicyCalcs
                                            .Where(a => a.DiscountPolicyLine.ItemId == saleLine.ItemId || string.IsNullOrEmpty(a.DiscountPolicyLine.ItemId))
                                            .OrderByDescending(a => a.DiscountPolicyLine.ItemId).ToList();
                    if (saleLine is IPOSLoyaltyLine loyaltyLine)
                    {
                        if (discountPolicyCalc.Count > 0)
                        {
                            // The card percent is written into N10 for bonus loyalty and into N9
                            // otherwise, with the other cleared to zero.
                            discountPolicyCalc[0].N9 = ZERO; discountPolicyCalc[0].N10 = ZERO;

                            if (loyaltyType == LoyaltyType.BONUS) discountPolicyCalc[0].N10 = cardDiscountPercent;
                            else discountPolicyCalc[0].N9 = cardDiscountPercent;

                            discountPolicyCalc[0].N3 = saleLine.ItemId;
                            discountPolicyCalc[0].N7 = saleLine.ItemDiscount;
                            discountPolicyCalc[0].N8 = saleLine.DiscountPercent;
                            ((IPOSLoyaltyLine)loyaltyLine).CardDiscountPercent = discountPolicyCalc[0].DiscountPolicyLine.ResultDiscountCardPercent = Convert.ToDecimal(discountPolicyCalc[0].N20);
                            ((IPOSLoyaltyLine)loyaltyLine).BonusCardPercent = discountPolicyCalc[0].DiscountPolicyLine.ResultBonusCardPercent = Convert.ToDecimal(discountPolicyCalc[0].N21);
                            lineCardDiscountPercnet = loyaltyType == LoyaltyType.BONUS ? discountPolicyCalc[0].DiscountPolicyLine.ResultBonusCardPercent : discountPolicyCalc[0].DiscountPolicyLine.ResultDiscountCardPercent;
                            ((IPOSLoyaltyLine)loyaltyLine).LoyaltyDiscountPolicyLinePkId = discountPolicyCalc[0].DiscountPolicyLine.PkId;
                        }
                    }
                }

                // Lines that are not loyalty lines, or that have no matching policy, keep the
                // caller's card percent.
                if (loyaltyType != LoyaltyType.BONUS)
                    FillSaleLineCardDiscount(lineCardDiscountPercnet, saleLine, false);
                else
                {
                    if (saleLine == null || saleLine.HasBonus != EntityValue.YES) continue;
                    // Bonus is added only when not suppressed, and for whole-price lines only when
                    // isAddWholePriceBonus allows it. Lines not flagged YES for bonus are skipped.
                    FillSaleLineCardBonus(lineCardDiscountPercnet, saleLine, !notAddBonus && (isAddWholePriceBonus || saleLine.WholePrice == ZERO));
                }
            }
        }

        public static void FillItemDiscountPolicy<T, T1>(
            List<T> discountPolicyCalcs,
            List<T1> saleLines, bool isWholeItemDiscount = false)
            where T : IDiscountPolicyCalc
            where T1 : ISaleLine
        {
            SetDiscountPolicyCalcLineValues(discountPolicyCalcs);
            foreach (T1 saleLine in saleLines)
            {
                if (discountPolicyCalcs != null)
                {
                    var discountPolicyCalc = discountPolicyCalcs
                                            .Where(a => a.DiscountPolicyLine.ItemId == saleLine.ItemId || string.IsNullOrEmpty(a.DiscountPolicyLine.ItemId))
                                            .OrderByDescending(a => a.DiscountPolicyLine.ItemId).ToList();
                    if (saleLine is IPOSLoyaltyLine loyaltyLine)
                    {
                        if (discountPolicyCalc.Count > 0)
                        {
                            // The line's current card and bonus percents go into N9 and N10, and
                            // the item result is then read back from N22 and N23.
                            discountPolicyCalc[0].N9 = ((IPOSLoyaltyLine)saleLine).CardDiscountPercent;
                            discountPolicyCalc[0].N10 = ((IPOSLoyaltyLine)saleLine).BonusCardPercent;
                            discountPolicyCalc[0].N3 = saleLine.ItemId;
                            discountPolicyCalc[0].N7 = saleLine.ItemDiscount;
                            discountPolicyCalc[0].N8 = saleLine.DiscountPercent;
                            discountPolicyCalc[0].DiscountPolicyLine.ResultItemDiscountPercent = Convert.ToDecimal(discountPolicyCalc[0].N22);
                            discountPolicyCalc[0].DiscountPolicyLine.ResultItemDiscountAmount = Convert.ToDecimal(discountPolicyCalc[0].N23);
                            ((IPOSLoyaltyLine)saleLine).LoyaltyDiscountPolicyLinePkId = discountPolicyCalc[0].DiscountPolicyLine.PkId;

                            decimal discountPercent = discountPolicyCalc[0].DiscountPolicyLine.ResultItemDiscountPercent;
                            var disAmount = discountPolicyCalc[0].DiscountPolicyLine.ResultItemDiscountAmount;
                            // FillSaleLineItemDiscount may skip the line when it does not use
                            // discount, has a whole price without whole-item mode, or has zero
                            // quantity.
                            FillSaleLineItemDiscount(discountPercent, disAmount, saleLine, isWholeItemDiscount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each policy line's ids, amounts, percents and expressions into the calc's
        /// numbered fields. A null list is ignored.
        /// </summary>
        private static void SetDiscountPolicyCalcLineValues<T>(List<T> discountPolicyCalcs) where T : IDiscountPolicyCalc
        {
            if (discountPolicyCalcs == null) return;
            discountPolicyCalcs.ForEach(a =>
            {
                a.N1 = a.DiscountPolicyLine.CardId;
                a.N2 = a.DiscountPolicyLine.CardTemplateId;
                a.N3 = a.DiscountPolicyLine.ItemId;
                a.N4 = a.DiscountPolicyLine.ItemGroupId;
                a.N5 = a.DiscountPolicyLine.ItemBrandId;
                a.N6 = a.DiscountPolicyLine.InsuranceDicountAmount;
                a.N7 = a.DiscountPolicyLine.ItemDiscountAmount;
                a.N8 = a.DiscountPolicyLine.ItemDiscountPercent;
                a.N9 = a.DiscountPolicyLine.DiscountCardPercent;
                a.N10 = a.DiscountPolicyLine.BonusCardPercent;
                a.D1 = a.DiscountPolicyLine.DiscountCardPercentExpression;
                a.D2 = a.DiscountPolicyLine.BonusCardPercentExpression;
                a.D3 = a.DiscountPolicyLine.ItemDiscountPercentExpression;
                a.D4 = a.DiscountPolicyLine.ItemDiscountAmountExpression;
            });
        }

        #region Fill Card Bonus
        public static void FillSaleLineCardBonus<T>(decimal bonusPercent, T saleLine, bool isAddBonus = true)
            where T : ISaleLine
        {
            // Returns without recomputing when the line's bonus flag is NO or adding is disabled.
            // Any other flag value, including empty, proceeds.
            if (saleLine == null || saleLine.HasBonus == EntityValue.NO || !isAddBonus) return;

            // The price is first rebuilt with promotion priced in, unless non-promotion mode
            // overrides it, so the bonus is computed on the discounted price.
            SetLineBaseAmount(saleLine, true);

            decimal baseQty = saleLine.Qty - saleLine.FreeQty;
            // The bonus base is the line value minus bonus already used, floored at zero. For
            // example, price 100, 3 charged units and 50 used give 250, and 4 percent gives bonus
            // 10.
            decimal saleAmount = saleLine.Price * baseQty - saleLine.CardUsedBonus > ZERO ? saleLine.Price * baseQty - saleLine.CardUsedBonus : ZERO;
            decimal bonusAmount = ApplicationUtils.RoundDown(saleAmount * bonusPercent / HUNDRED);
            saleLine.CardAddedBonus = bonusAmount;
            SaleRowChanged(saleLine);
        }
        #endregion

        #region Card

        public static bool IsValidGtin(string code)
        {
            var barcode = code;
            // Null, empty or non-digit input is rejected before padding.
            if (string.IsNullOrEmpty(barcode) || !TDigit.IsMatch(barcode))
                return false;
            // Shorter codes are left-padded to 14 digits. Digits at even positions from the left
            // get weight 3 and the rest weight 1, and the last digit is the check digit. For
            // example, "17" pads to 00000000000017, the weighted sum is 3, and (10 - 3) % 10 = 7
            // matches.
            barcode = barcode.PadLeft(14, '0');
            int[] newArray = Enumerable.Range(0, 13).Select(i => (barcode[i] - '0') * (i % 2 == 0 ? 3 : 1)).ToArray();
            var sum = newArray.Sum();
            return ((10 - (sum % 10)) % 10) == int.Parse(barcode[13].ToString());
        }

        public static bool IsValidGtin<T>(T saleLine) where T : IPOSSaleLine
        {
            // The VAT-category rules apply only when the barcode fails the check digit and the
            // quantity is positive. Otherwise the line passes.
            if (!IsValidGtin(saleLine.Barcode) && saleLine.Qty > decimal.Zero)
            {
                var Barcode = saleLine.Barcode;
                var ItemId = saleLine.ItemId;
                var HasVat = saleLine.HasVat;
                var VatpsCategoryId = saleLine.VatpsCategoryId;
                // Lines with no VAT, an error flag or an empty VAT flag need a 7-character
                // category id. FREE and IMPEXEMP lines need a 3-character one.
                if (!IsValidGtin(Barcode) && (HasVat == "NO" || HasVat == "ERR" || string.IsNullOrEmpty(HasVat)) && ((VatpsCategoryId + string.Empty).Length != 7))
                    return false;
                if (HasVat == "FREE" && (VatpsCategoryId + string.Empty).Length != 3)
                    return false;
                if (HasVat == "IMPEXEMP" && (VatpsCategoryId + string.Empty).Length != 3)
                    return false;
            }
            return true;
        }
        #endregion
    }
}
