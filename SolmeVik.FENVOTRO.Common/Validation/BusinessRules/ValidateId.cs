/*
 * Passes when the property's text parses as a long greater than zero; otherwise the rule fails
 * with the default or supplied message.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateId : BusinessRule
    {
        public ValidateId(string propertyName) : base(propertyName)
        {
            Error = propertyName + " must be greater than 0";
        }
        public ValidateId(string propertyName, string errorMessage) : base(propertyName)
        {
            Error = errorMessage;
        }
        public override bool Validate(BusinessObject businessObject)
        {
            try
            {
                // Any exception counts as failure because the catch below returns false. That
                // covers a null value, non-integer text such as "1.5", and a number beyond the
                // long range. "42" passes and "0" fails.
                long val = long.Parse(GetPropertyValue(businessObject).ToString());
                return val > 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
