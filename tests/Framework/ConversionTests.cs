using SolmeVik.FENVOTRO.Utils;
using Xunit;

namespace SolmeVik.Tests.Framework
{
    public class ConversionTests
    {
        [Theory]
        [InlineData("20", "Хорин төгрөг")]
        [InlineData("1250.5", "Нэг мянга хоёр зуун тавин төгрөг тавин мөнгө")]
        [InlineData("35010.07", "Гучин таван мянга арван төгрөг долоон мөнгө")]
        [InlineData("2000000", "Хоёр сая төгрөг")]
        public void AmountInWords(string amount, string words)
        {
            // The amount is parsed with the invariant culture so "." is the decimal point on any
            // machine. Cents become two-digit мөнгө: .5 reads as fifty and .07 as seven.
            Assert.Equal(words, Conversion.ConvertAmountToString(decimal.Parse(amount, System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void CurrencyFormatGroupsThousandsAndKeepsCents()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The format follows the thread's culture, so it is fixed here and restored in
            // finally. 12.5 with no decimals gives 13: halves round up, not to even.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("1,234,567.89", Conversion.ToCurrencyString(1234567.891m));
                Assert.Equal("1,234", Conversion.ToCurrencyString(1234m));
                Assert.Equal("13", Conversion.ToCurrencyString(12.5m, 0));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
