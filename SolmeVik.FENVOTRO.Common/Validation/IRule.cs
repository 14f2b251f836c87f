/*
 * A rule checks a BusinessObject and returns a bool; Error is a settable string.
 */
namespace SolmeVik.FENVOTRO.Common.Validation
{
    public interface IRule
    {
        bool Validate(BusinessObject businessObject);
        string Error { get; set; }
    }
}
