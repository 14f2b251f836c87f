/*
 * Carries sale-level loyalty totals for item and card discounts, added and used bonuses and E-Pos
 * points, along with card and item discount percents, the card id, the card customer name and a
 * gift-used amount, all as settable properties with no rules between them.
 */
namespace SolmeVik.FENVOTRO.POS.Interfaces
{
    public interface IPOSLoyalty
    {
        decimal TotalItemDiscount { get; set; }

        decimal TotalCardDiscount { get; set; }

        decimal TotalCardAddedBonus { get; set; }

        decimal TotalCardUserBonus { get; set; }

        decimal TotalItemAddedBonus { get; set; }

        decimal TotalItemUsedBonus { get; set; }

        decimal CardDiscountPercent { get; set; }

        decimal ItemDiscountPercent { get; set; }

        decimal TotalEPosAddedPoint { get; set; }

        decimal TotalEPosUsedPoint { get; set; }

        string CardId { get; set; }

        string CardCustomerName { get; set; }

        decimal GiftUsed { get; set; }
    }
}
