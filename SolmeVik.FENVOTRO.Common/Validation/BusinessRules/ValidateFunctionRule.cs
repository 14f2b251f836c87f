/*
 * Turns a caller-supplied predicate into a rule: Validate casts the business object to T and
 * returns whatever the predicate says. Error stays null unless the two-argument constructor
 * supplies it.
 */
using System;
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateFunctionRule<T> : IRule where T : BusinessObject
    {
        public string Error { get; set; }
        internal Func<T, bool> Rule { get; set; }
        public ValidateFunctionRule(Func<T, bool> rule)
        {
            Rule = rule;
        }
        public ValidateFunctionRule(Func<T, bool> rule, string error)
        {
            Rule = rule;
            Error = error;
        }
        public bool Validate(BusinessObject businessObject)
        {
            // The cast throws InvalidCastException when the object is not a T, while a null object
            // reaches the predicate as null.
            return Rule((T)businessObject);
        }
    }
}
