/*
 * Base for rules tied to one named property: it holds the name and a failure message, and reads
 * the value by reflection for subclasses' Validate.
 */
using System.Reflection;

namespace SolmeVik.FENVOTRO.Common.Validation
{
    public abstract class BusinessRule : IRule
    {
        public string Property { get; set; }
        public string Error { get; set; }

        public abstract bool Validate(BusinessObject businessObject);

        public BusinessRule(string property)
        {
            Property = property;
            Error = property + " is invalid.";
        }

        public BusinessRule(string property, string error)
          : this(property)
        {
            Error = error;
        }

        protected object GetPropertyValue(BusinessObject businessObject)
        {
            // Looks up the property on the runtime type. An unknown name makes GetProperty return
            // null, so this line throws.
            object propertyValue = businessObject.GetType().GetProperty(Property).GetValue(businessObject, null);
            return propertyValue;
        }
    }
}
