/*
 * Adds a constructor that first runs the one-argument constructor and then replaces its error text
 * with the given message.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public partial class ValidateIPAddress : ValidateRegex
    {
        public ValidateIPAddress(string propertyName, string errorMessage) : this(propertyName)
        {
            Error = errorMessage;
        }
    }
}
