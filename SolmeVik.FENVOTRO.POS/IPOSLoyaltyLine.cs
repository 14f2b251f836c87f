/*
 * Holds loyalty figures for one line: an optional policy line key, card discount and bonus
 * percents, and card discount, added bonus, used bonus and discount amounts.
 */
namespace SolmeVik.FENVOTRO.POS
{
    public interface IPOSLoyaltyLine
    {
        long? LoyaltyDiscountPolicyLinePkId { get; set; }

        decimal CardDiscountPercent { get; set; }

        decimal BonusCardPercent { get; set; }

        decimal CardDiscount { get; set; }

        decimal CardAddedBonus { get; set; }

        decimal CardUsedBonus { get; set; }

        decimal DiscountAmount { get; set; }
    }
}
