using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 8: the tax-payer lookup by registry number.</summary>
    public class TaxPayerTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public TaxPayerTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ARegistryNumberFindsItsTaxPayerOrIsRefused()
        {
            using var device = fixture.Open("user");
            string chosen = null;
            // SetTaxPayer is static, so it is reset in finally; otherwise it would reach the tests
            // that follow.
            TaxPayerActivity.SetTaxPayer = (isOrganization, id, name) => chosen = isOrganization + " " + id + " " + name;
            try
            {
                device.Start(typeof(TaxPayerActivity));
                // An organization is chosen, so the callback's first argument is True.
                device.Input("check rgbOrganization");

                device.Input("type txtRegNo 2765432");
                Assert.Contains("SmartEditText #txtRegName \"Номин Трейд ХХК\"", device.Input("tap btnSearch"));

                // An unknown number is named in the message, and the dialog has to be closed.
                device.Input("type txtRegNo 1111111");
                Assert.Contains("TextView #tvMessage \"Татвар төлөгч олдсонгүй: 1111111\"", device.Input("tap btnSearch"));
                device.Input("button Хаах");

                // The search is repeated so the found name is on screen; OK then passes kind,
                // number and name.
                device.Input("type txtRegNo 2765432");
                device.Input("tap btnSearch");
                device.Input("tap btnOK");
                Assert.Equal("True 2765432 Номин Трейд ХХК", chosen);
            }
            finally
            {
                TaxPayerActivity.SetTaxPayer = null;
            }
        }
    }
}
