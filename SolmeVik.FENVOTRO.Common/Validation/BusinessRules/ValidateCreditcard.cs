/*
 * Lets a credit-card regex rule take its own failure message, set after the one-argument
 * constructor runs.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public partial class ValidateCreditcard : ValidateRegex
    {
        public ValidateCreditcard(string propertyName, string errorMessage)
            : this(propertyName)
        {
            Error = errorMessage;
        }
    }

}
