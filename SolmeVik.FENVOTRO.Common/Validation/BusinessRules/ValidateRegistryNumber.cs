/*
 * Adds a constructor that runs the one-argument constructor and then replaces its error text with
 * the given message.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public partial class ValidateRegistryNumber : ValidateRegex
    {
       
        public ValidateRegistryNumber(string propertyName, string errorMessage) : this(propertyName)
        {
            Error = errorMessage;
        }
    }
}
