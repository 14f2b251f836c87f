/*
 * Validates business objects and evaluates delegate rules. The static Validate takes one
 * BusinessObject or a list, runs each object's own rules, and turns the first failure into a
 * ValidationException carrying its joined messages; otherwise it returns true. The instance
 * helpers apply Func predicates to one value or an array and combine the results as all-pass or
 * any-pass, stopping early.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SolmeVik.FENVOTRO.Common.Validation
{
    public class BusinessObjectValidator
    {
        public static bool Validate(object obj)
        {
            // A list is checked item by item and skips items that are not BusinessObjects.
            // Anything that is neither a list nor a BusinessObject, null included, returns true.
            if (obj is IList)
            {
                IList list = obj as IList;
                foreach (object item in list)
                {
                    if (item is BusinessObject)
                    {
                        BusinessObject businessObject = item as BusinessObject;
                        // Throws at the first invalid item, so later items are not validated.
                        if (!businessObject.Validate())
                            throw new ValidationException(businessObject.GetErrorString());
                    }
                }
            }
            else if (obj is BusinessObject)
            {
                BusinessObject businessObject = obj as BusinessObject;
                if (!businessObject.Validate())
                    throw new ValidationException(businessObject.GetErrorString());
            }
            return true;
        }

        public bool ValidateRule<T>(T value, Func<T, bool> rule)
        {
            return rule(value);
        }

        public bool ValidateRulesAll<T>(T value, Func<T, bool>[] rules)
        {
            // An empty rules array gives true.
            foreach (Func<T, bool> rule in rules)
                if (!rule(value))
                    return false;
            return true;
        }
        public bool ValidateRulesAny<T>(T value, Func<T, bool>[] rules)
        {
            // An empty rules array gives false.
            foreach (Func<T, bool> rule in rules)
                if (rule(value))
                    return true;
            return false;
        }
        public bool ValidateRulesAll<T>(T[] values, Func<T, bool>[] rules)
        {
            // Every value must pass every rule. For example, values {2, -1} with the rule x > 0
            // fail on -1.
            foreach (T value in values)
            {
                foreach (Func<T, bool> rule in rules)
                    if (!rule(value))
                        return false;
            }
            return true;
        }
        public bool ValidateRulesAny<T>(T[] values, Func<T, bool>[] rules)
        {
            // Each value needs at least one passing rule. An empty values array gives true, but
            // any value checked against an empty rules array gives false.
            foreach (T value in values)
            {
                bool any = false;
                foreach (Func<T, bool> rule in rules)
                {
                    if (rule(value))
                    {
                        any = true;
                        break;
                    }
                }
                if (!any)
                    return false;
            }
            return true;
        }
    }
}
