/*
 * Operators a validation can apply, including membership tests and a Like match.
 */
namespace SolmeVik.FENVOTRO.Common.Validation
{
    public enum ValidationOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterThanEqual,
        LessThan,
        LessThanEqual,
        FoundIn,
        NotFoundIn,
        Like
    }
}
