/*
 * Checks that the length of the property's text falls within an inclusive character range,
 * building a default message from the bounds unless one is supplied.
 */
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateLength : BusinessRule
    {
        private int min;
        private int max;
        public ValidateLength(string propertyName, int min, int max) : base(propertyName)
        {
            this.min = min;
            this.max = max;
            Error = propertyName + " must be between " + min.ToString() + " and " + max.ToString() + " characters";
        }
        /// <summary>
        /// Chains to the other constructor so min and max are stored, then overwrites the generated
        /// message.
        /// </summary>
        public ValidateLength(string propertyName, string errorMessage, int min, int max) : this(propertyName, min, max)
        {
            this.Error = errorMessage;
        }
        public override bool Validate(BusinessObject businessObject)
        {
            int val = GetPropertyValue(businessObject).ToString().Length;
            // Both bounds are inclusive: with min 2 and max 5, "ab" and "abcde" pass while "a" and
            // "abcdef" fail.
            return val >= min && val <= max;
        }
    }
}
