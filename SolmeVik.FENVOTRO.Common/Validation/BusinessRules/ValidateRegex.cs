/*
 * Passes when the property's text contains a match for Pattern; Pattern is protected so derived
 * rules can supply their own.
 */
using System.Text.RegularExpressions;
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateRegex : BusinessRule
    {
        protected string Pattern { get; set; }
        public ValidateRegex(string propertyName, string pattern) : base(propertyName)
        {
            Pattern = pattern;
        }
        public ValidateRegex(string propertyName, string errorMessage, string pattern) : this(propertyName, pattern)
        {
            Error = errorMessage;
        }
        public override bool Validate(BusinessObject businessObject)
        {
            var value = GetPropertyValue(businessObject);
            // Regex.Match searches anywhere in the text, so an unanchored pattern like \d+ accepts
            // "ab12"; anchor with ^ and $ to require a full match. A null value fails without
            // reaching the regex.
            return value != null && Regex.Match(value.ToString(), Pattern).Success;
        }
    }
}
