/*
 * Restaurant settings record holding optional discount template, cost account and price channel
 * keys, a nullable open time and a tax calculation type. It also has string flags for choosing a
 * manager, maker, pager and order type. CandyPercent is a decimal, while IsAddCandy and IsUseCandy
 * are string flags.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Ресторан
    /// </summary>
    public class Restaurant : BaseInfoEntity
    {
        public long? DiscountTemplatePkId { get; set; }

        public DateTime? OpenTime { get; set; }

        public long? CostAccountPkId { get; set; }

        public long? PriceChannelPkId { get; set; }

        public string TaxCalcType { get; set; }

        public string IsChooseManager { get; set; }

        public string IsChooseMaker { get; set; }

        public string IsChoosePager { get; set; }

        public string IsChooseOrderType { get; set; }

        public decimal CandyPercent { get; set; }

        public string IsAddCandy { get; set; }

        public string IsUseCandy { get; set; }

        public string Status { get; set; }
    }
}
