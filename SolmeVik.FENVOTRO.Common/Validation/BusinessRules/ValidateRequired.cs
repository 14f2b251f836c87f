/*
 * Passes when the property's value has non-empty text, failing with the default or supplied
 * message otherwise.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateRequired : BusinessRule
    {
        public ValidateRequired(string propertyName) : base(propertyName)
        {
            Error = propertyName + " is mandatory. Please provide a value";
        }
        public ValidateRequired(string propertyName, string errorMessage) : base(propertyName)
        {
            Error = errorMessage;
        }
        public override bool Validate(BusinessObject businessObject)
        {
            try
            {
                // Only length is checked, so " " passes while "" fails. A null value throws in
                // ToString, and the catch returns false.
                return GetPropertyValue(businessObject).ToString().Length > 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
