/*
 * Checks a string property against a regular expression chosen by a rule key given at
 * construction. The constructor maps the key to a pattern through Rule constants. Validate reads
 * the property by reflection, matches it, and rewrites Error on each failure. An unknown key
 * leaves no pattern, and every Validate call then fails.
 */
using System;
using System.Text.RegularExpressions;

namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateRegex : BusinessRule
    {
        public ValidateRegex(string propertyName, string rule) :
            base(propertyName)
        {
            GetRegularExpression(rule);
            // Only a default message: Validate overwrites Error whenever it fails.
            Error = String.Format("{0} is invalid", propertyName);
        }

        /// <summary>
        /// Get or Set the regular expression.
        /// </summary>
        private string RegularExpression { get; set; }

        /// <summary>
        /// Get or Set the Rule.
        /// </summary>
        private string rule { get; set; }

        public override bool Validate(BusinessObject businessObject)
        {
            bool isValid = false;
            if (!string.IsNullOrEmpty(RegularExpression))
            {
                // The property must hold a string or null. Null is treated as not matching.
                string s = (string)GetPropertyValue(businessObject);
                // Built per call with default options, so matching is case-sensitive unless the
                // pattern says otherwise.
                var rule = new Regex(RegularExpression);
                isValid = s != null && rule.IsMatch(s);
                // If Email holds "abc", Error becomes "Email (abc) does not match rule (format)".
                // A later success leaves that message in place.
                if (!isValid)
                    Error = $"{Property} ({s}) does not match rule (format)";
            }
            else
                Error = string.Format("{0} Error: Does not have a regular exprssion.", businessObject.GetType().Name);
            return isValid;
        }

        private void GetRegularExpression(string _rule)
        {
            rule = _rule;
            // The key is compared with Rule constants as case labels; any other key falls to
            // default.
            switch (rule)
            {
                case Rule.EMAIL:
                    RegularExpression = "^([0-9a-zA-Z]([-\\.\\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]\\.)+[a-zA-Z]{2,3})$";
                    break;
                case Rule.CREDITCARD:
                    RegularExpression = "^((4\\d{3})|(5[1-5]\\d{2})|(6011)|(3[4,7]\\d{2})|21130000\\d{10}|180000\\d{10}|35\\d{14}|2131\\d{11}|1800\\d{11}|1300\\d{11}|13001\\d{10}|11000\\d{10}|20114\\d{10}|20119\\d{10})([ -]?)(\\d{4}\\3\\d{4}\\3\\d{4}|3[4,7]\\d{13})$";
                    break;
                case Rule.DATE:
                    // This pattern has no anchors, so it matches when a date-like piece appears
                    // anywhere in the text.
                    RegularExpression = "(?<Date>((\\d{1,2}([./-])){2})\\d{2,4})";
                    break;
                case Rule.EXPIRYDATE:
                    RegularExpression = "\\A(0[1-9]|1[0-2])\\/?([0-9]{4}|[0-9]{2})\\z";
                    break;
                case Rule.TIME12:
                    // Seconds are required because the colon group repeats twice: "9:30:00 AM"
                    // matches but "9:30 AM" does not.
                    RegularExpression = "^(0?[1-9]|1[012])(:[0-5][0-9]){2} [AP]M$";
                    break;
                case Rule.PHONE:
                    RegularExpression = "^(1[ \\-\\+]{0,3}|\\+1[ -\\+]{0,3}|\\+1|\\+)?((\\(\\+?1-[2-9][0-9]{1,2}\\))|(\\(\\+?[2-8][0-9][0-9]\\))|(\\(\\+?[1-9][0-9]\\))|(\\(\\+?[17]\\))|(\\([2-9][2-9]\\))|([ \\-\\.]{0,3}[0-9]{2,4}))?([ \\-\\.][0-9])?([ \\-\\.]{0,3}[0-9]{2,4}){2,3}$";
                    break;
                default:
                    // A null pattern makes Validate fail with the no-pattern message.
                    RegularExpression = null;
                    break;
            }
        }
    }
}
