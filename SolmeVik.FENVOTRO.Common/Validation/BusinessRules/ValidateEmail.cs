/*
 * Lets an email regex rule carry a custom failure message, set after this(propertyName).
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public partial class ValidateEmail : ValidateRegex
    {
        public ValidateEmail(string propertyName, string errorMessage)
            :this(propertyName)
        {
            Error = errorMessage;
        }
    }
}
