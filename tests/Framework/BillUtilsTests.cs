using System.Collections.Generic;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.POS.Enums;
using SolmeVik.RestaurantPOSMobile.Entity;
using Xunit;

namespace SolmeVik.Tests.Framework
{
    /// <summary>
    /// BillUtils settings are static: the constructor runs before every test and resets the payer
    /// flags, with 10% VAT and 1% city tax. Each test sets ItemTaxCalcMethod itself.
    /// </summary>
    public class BillUtilsTests
    {
        public BillUtilsTests()
        {
            BillUtils.IsVatPayer = true;
            BillUtils.IsCityTaxPayer = true;
            BillUtils.VatPercent = 10;
            BillUtils.CityTaxPercent = 1;
            BillUtils.IsNonPromotionAmount = false;
        }

        private static SaleLine Line(decimal price, decimal qty, string hasCityTax = "Y")
        {
            return new SaleLine { BasePrice = price, Price = price, Qty = qty, HasVat = "Y", HasCityTax = hasCityTax, IsUseDiscount = "Y" };
        }

        [Fact]
        public void PriceWithVatAddsCityTaxOnTop()
        {
            // The price includes VAT only. For 1100 × 2 = 2200, VAT is 2200 / 1.1 × 0.1 = 200 and
            // net is 2000; 1% city tax on 2000 is 20, added on top to pay 2220.
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.WITHVAT;
            var line = Line(1100, 2);

            BillUtils.SaleRowChanged(line);

            Assert.Equal(2200, line.Amount);
            Assert.Equal(200, line.VatAmount);
            Assert.Equal(20, line.CityTaxAmount);
            Assert.Equal(2220, line.PayAmount);
            Assert.Equal(2000, line.AmountNonVat);
        }

        [Fact]
        public void PriceWithCityTaxHoldsBothTaxes()
        {
            // The price includes both taxes: 1110 × 2 = 2220 = 2000 net × 1.11, giving VAT 200 and
            // city tax 20.
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.WITHCITYTAX;
            var line = Line(1110, 2);

            BillUtils.SaleRowChanged(line);

            Assert.Equal(200, line.VatAmount);
            Assert.Equal(20, line.CityTaxAmount);
            Assert.Equal(2220, line.PayAmount);
            Assert.Equal(2000, line.AmountNonVat);
        }

        [Fact]
        public void PriceWithoutVatAddsBothTaxes()
        {
            // The price is net: 2000 + 200 VAT + 20 city tax = 2220.
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.NOTVAT;
            var line = Line(1000, 2);

            BillUtils.SaleRowChanged(line);

            Assert.Equal(200, line.VatAmount);
            Assert.Equal(20, line.CityTaxAmount);
            Assert.Equal(2220, line.PayAmount);
        }

        [Fact]
        public void NoTaxesForAnItemOrPayerWithoutThem()
        {
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.WITHVAT;
            // HasCityTax "N" keeps VAT inside the price but adds no city tax, so pay equals
            // amount.
            var noCityTax = Line(1100, 1, hasCityTax: "N");
            BillUtils.SaleRowChanged(noCityTax);
            Assert.Equal(0, noCityTax.CityTaxAmount);
            Assert.Equal(1100, noCityTax.PayAmount);

            // When neither tax is payable, no tax is computed and the net price equals the price.
            BillUtils.IsVatPayer = false;
            BillUtils.IsCityTaxPayer = false;
            var untaxed = Line(1100, 1);
            BillUtils.SaleRowChanged(untaxed);
            Assert.Equal(0, untaxed.VatAmount);
            Assert.Equal(0, untaxed.CityTaxAmount);
            Assert.Equal(1100, untaxed.PayAmount);
            Assert.Equal(1100, BillUtils.GetSalePriceNonVat(1100, "Y", "Y"));
        }

        [Fact]
        public void PercentDiscountLowersThePriceAndKeepsTheDiscount()
        {
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.WITHVAT;
            var line = Line(1000, 3);

            // 10% off 1000 gives 900 a unit; ItemDiscount is the line's whole discount, 100 × 3 =
            // 300.
            BillUtils.FillSaleLineDiscount(10, 0, line);

            Assert.Equal(900, line.Price);
            Assert.Equal(300, line.ItemDiscount);
            Assert.Equal(2700, line.Amount);
            Assert.Equal(300, line.DiscountAmount);
        }

        [Fact]
        public void AmountDiscountIsSpreadOverTheQuantity()
        {
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.WITHVAT;
            var line = Line(1000, 4);

            // 400 off 4 units is 100 a unit: price 900, amount 3600.
            BillUtils.FillSaleLineDiscount(0, 400, line);

            Assert.Equal(900, line.Price);
            Assert.Equal(400, line.ItemDiscount);
            Assert.Equal(3600, line.Amount);
        }

        [Fact]
        public void FreeUnitsAreNotCharged()
        {
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.WITHVAT;
            var line = Line(1000, 3);
            line.FreeQty = 1;

            // One of three units is free: the price stays 1000 and the amount is 2 × 1000.
            BillUtils.FillSalePromotion(line);

            Assert.Equal(1000, line.Price);
            Assert.Equal(2000, line.Amount);

            var allFree = Line(1000, 1);
            allFree.FreeQty = 1;
            // A line whose every unit is free comes to 0.
            BillUtils.FillSaleVoucherDiscount(allFree);
            Assert.Equal(0, allFree.Amount);
        }

        [Fact]
        public void NegativePriceIsRefusedAsAWarning()
        {
            // The message starts with "\r", which marks it as a warning.
            var ex = Assert.ThrowsAny<System.Exception>(() => BillUtils.GetSalePrice(-1));
            Assert.StartsWith("\r", ex.Message);
        }

        [Fact]
        public void HeaderSumsItsLinesAndPaymentsByType()
        {
            BillUtils.ItemTaxCalcMethod = ItemTaxMethod.WITHVAT;
            // Amount is 2200 + 550 = 2750 and VAT 200 + 50 = 250. City tax is 20, from the first
            // line only, so pay is 2770 and net 2500. Quantity is 2 + 1 = 3 over 2 lines.
            var lines = new List<SaleLine> { Line(1100, 2), Line(550, 1, hasCityTax: "N") };
            lines.ForEach(BillUtils.SaleRowChanged);
            var payments = new List<SalePaymentLine>
            {
                new SalePaymentLine { PaymentType = POSPaymentType.CASH, Amount = 1000 },
                new SalePaymentLine { PaymentType = POSPaymentType.BANK, Amount = 1770 },
            };
            var header = new SaleHeader();

            BillUtils.FillHeader(header, lines, payments);

            Assert.Equal(2770, header.TotalPayAmount);
            Assert.Equal(2750, header.TotalAmount);
            Assert.Equal(250, header.VatAmount);
            Assert.Equal(20, header.CityTaxAmount);
            Assert.Equal(2500, header.TotalAmountNonVat);
            Assert.Equal(1000, header.CashAmount);
            Assert.Equal(1770, header.BankAmount);
            Assert.Equal(3, header.TotalItemQty);
            Assert.Equal(2, header.TotalItemCount);
        }
    }
}
