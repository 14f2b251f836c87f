/*
 * Describes one discount policy row as settable properties: keys and ids for the policy, item,
 * item group, brand, card and card template, a loyalty type, a priority order, input percents and
 * amounts, result values, string expressions, and price, whole price and quantity.
 */
namespace SolmeVik.FENVOTRO.POS
{
    public interface IDiscountPolicyLine
    {
        long PkId { get; set; }

        string LoyaltyType { get; set; }

        long DiscountPolicyPkId { get; set; }

        string ItemId { get; set; }

        string ItemGroupId { get; set; }

        string ItemBrandId { get; set; }

        /// <summary>
        /// These two keys are nullable, unlike PkId and DiscountPolicyPkId, so a line can hold no
        /// card template or card key.
        /// </summary>
        long? CardTemplatePkId { get; set; }

        long? CardPkId { get; set; }

        int PriorityOrder { get; set; }

        decimal InsuranceDicountAmount { get; set; }

        decimal ItemDiscountAmount { get; set; }

        decimal ItemDiscountPercent { get; set; }

        decimal DiscountCardPercent { get; set; }

        decimal BonusCardPercent { get; set; }

        
        string CardId { get; set; }

        string CardTemplateId { get; set; }

        string CardTemplateName { get; set; }

        /// <summary>
        /// The result values are separate settable decimals, and nothing in this contract ties them
        /// to the input percents above.
        /// </summary>
        decimal ResultDiscountCardPercent { get; set; }

        decimal ResultBonusCardPercent { get; set; }

        decimal ResultItemDiscountPercent { get; set; }

        decimal ResultItemDiscountAmount { get; set; }

        /// <summary>
        /// The expression properties are plain strings, and this contract neither parses nor
        /// evaluates them.
        /// </summary>
        string DiscountCardPercentExpression { get; set; }

        string BonusCardPercentExpression { get; set; }

        string ItemDiscountPercentExpression { get; set; }

        string ItemDiscountAmountExpression { get; set; }

        decimal Price { get; set; }

        decimal WholePrice { get; set; }

        decimal Qty { get; set; }
    }
}
