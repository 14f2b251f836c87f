/*
 * Passes when the property's text parses as a decimal strictly above zero, so zero and negatives
 * fail.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateNumber : BusinessRule
    {
        public ValidateNumber(string propertyName) : base(propertyName)
        {
            Error = propertyName + " must be a positive number";
        }
        public ValidateNumber(string propertyName, string errorMessage) : base(propertyName)
        {
            Error = errorMessage;
        }
        public override bool Validate(BusinessObject businessObject)
        {
            try
            {
                decimal val;
                // TryParse uses the current culture. "0.5" passes, while "-3" and "abc" fail. A
                // null value makes ToString throw, and the catch turns that into false.
                return decimal.TryParse(GetPropertyValue(businessObject).ToString(), out val) && val > decimal.Zero;
            }
            catch
            {
                return false;
            }
        }
    }
}
