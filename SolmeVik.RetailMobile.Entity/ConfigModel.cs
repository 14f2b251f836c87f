/*
 * Process-wide static cache of reference lists such as companies, prices, price channels, items,
 * discounts, retail settings and bill designs; every list but POS starts empty, and any caller can
 * replace or change them, so all readers share one copy.
 */
using System.Collections.Generic;


namespace SolmeVik.RetailMobile.Entity
{
    public class ConfigModel
    {
        public static List<Company> Companies { get; set; } = new List<Company>();
        public static List<ItemPrice> ItemPrices { get; set; } = new List<ItemPrice>();

        public static List<ItemPriceChannel> ItemPriceChannels { get; set; } = new List<ItemPriceChannel>();
        public static List<ItemView> ItemViews { get; set; } = new List<ItemView>();
        /// <summary>
        /// Starts null, so readers must check it before use.
        /// </summary>
        public static List<POS> POS { get; set; }

        public static List<DiscountTemplate> DiscountTemplates { get; set; } = new List<DiscountTemplate>();
        public static List<DiscountTemplateLine> DiscountTemplateLines { get; set; } = new List<DiscountTemplateLine>();
        public static List<ItemDiscount> ItemDiscounts { get; set; } = new List<ItemDiscount>();
        public static List<Retail> Retails { get; set; } = new List<Retail>();

        public static List<BillDesign> BillDesigns { get; set; } = new List<BillDesign>();
    }
}
