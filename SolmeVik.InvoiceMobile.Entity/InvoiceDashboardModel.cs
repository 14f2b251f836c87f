/*
 * One dashboard tile with a type and up to three labelled values, each with its own currency id,
 * where only the second value carries a percentage. The values are decimal?, so a missing figure
 * stays null instead of showing as zero.
 */
using System;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class InvoiceDashboardModel
    {
        public string Type { get; set; }
        public string TypeName { get; set; }
        public string TypeNameSecond { get; set; }
        public string TypeNameThird { get; set; }
        public string ValueName { get; set; }
        public decimal? Value { get; set; }
        public string ValueCurrencyId { get; set; }
        public string ValueNameSecond { get; set; }
        public decimal? ValueSecond { get; set; }
        public string ValueCurrencyIdSecond { get; set; }
        public decimal? PercentSecond { get; set; }
        public string ValueNameThird { get; set; }
        public decimal? ValueThird { get; set; }
        public string ValueCurrencyIdThird { get; set; }
    }
}
