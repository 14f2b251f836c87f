/*
 * Carries one sale line's item data, quantity and money figures as plain settable properties
 * implementing IPOSSaleLine. It computes nothing itself, so any relation among Price, Amount,
 * VatAmount and CityTaxAmount must be kept by the code that fills it.
 */
using SolmeVik.FENVOTRO.POS.Interfaces;

namespace SolmeVik.FENVOTRO.POS.Model
{
    public class POSSaleLine : IPOSSaleLine
    {
        public long PkId { get; set; }

        public string Barcode { get; set; }
        
        public string VatpsCategoryId { get; set; }
        
        public string ItemId { get; set; }

        public string ItemName { get; set; }
        
        public string ItemPrintName { get; set; }
        
        public string Measure { get; set; }

        /// <summary>
        /// HasVat and HasBonus are strings rather than booleans, so callers decide how the flag is
        /// encoded.
        /// </summary>
        public string HasVat { get; set; }

        public decimal Qty { get; set; }
        
        public decimal BasePrice { get; set; }

        public decimal BasePriceNonVat { get; set; }
        
        public decimal Price { get; set; }

        public decimal Amount { get; set; }
        
        public decimal AmountNonVat { get; set; }
        
        public decimal PayAmount { get; set; }
        
        public decimal VatAmount { get; set; }
        
        public decimal CityTaxAmount { get; set; }

        public string HasBonus { get; set; }
    }
}
