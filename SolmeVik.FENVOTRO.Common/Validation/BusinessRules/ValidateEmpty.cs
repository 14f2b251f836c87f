/*
 * Requires a property to have non-empty text. Registered with a BusinessObject, it fails and
 * reports its Error when the property is null, absent or empty.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateEmpty : BusinessRule
    {
        public ValidateEmpty(string propertyName)
           : base(propertyName)
        {
            Error = propertyName + ":{is required}*";
        }

        public ValidateEmpty(string propertyName, string errorMessage)
           : base(propertyName)
        {
            Error = errorMessage;
        }

        public override bool Validate(BusinessObject businessObject)
        {
            bool result;
            try
            {
                // Null throws on ToString and is caught below, so it counts as missing like "". A
                // value of " " passes.
                result = !string.IsNullOrEmpty(GetPropertyValue(businessObject).ToString());
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
}
