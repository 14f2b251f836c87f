/*
 * Base for objects that validate themselves. A subclass registers rules in its constructor through
 * AddRule. Validate then runs them in order against the object, and GetErrorString joins the
 * collected messages.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SolmeVik.FENVOTRO.Common.Validation
{
    public abstract class BusinessObject
    {
        /// <summary>
        /// Rules in registration order. The list is created in the constructor, so AddRule works
        /// from a subclass constructor.
        /// </summary>
        private List<IRule> rules;
        private List<string> errors;

        public string GetErrorString()
        {
            var sb = new StringBuilder();
            foreach (string error in errors)
                sb.AppendLine(error);
            return sb.ToString();
        }

        protected void AddRule(BusinessRule rule)
        {
            rules.Add(rule);
        }

        protected void AddRule<T>(Func<T, bool> func, string error) where T : BusinessObject
        {
            rules.Add(new BusinessRules.ValidateFunctionRule<T>(func, error));
        }

        public bool Validate()
        {
            bool isValid = true;
            // Clearing first means GetErrorString reflects only the latest run. Every rule runs
            // even after a failure, so all messages are gathered.
            errors.Clear();

            foreach (IRule rule in rules)
            {
                if (!rule.Validate(this))
                {
                    isValid = false;
                    errors.Add(rule.Error);
                }
            }
            return isValid;
        }

        protected BusinessObject()
        {
            rules = new List<IRule>();
            errors = new List<string>();
        }
    }
}
