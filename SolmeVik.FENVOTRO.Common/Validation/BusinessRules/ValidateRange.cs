/*
 * Checks that a property value lies between Min and Max inclusive, comparing as dates, doubles,
 * integers, decimals or strings according to DataType. The value and both bounds are turned into
 * text with ToString and parsed again on every call. Bounds can therefore be any object whose text
 * parses as the chosen type. Any parse failure or null leads to false.
 */
using System;
namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateRange : BusinessRule
    {
        private ValidationDataType DataType { get; set; }
        private ValidationOperator Operator { get; set; }
        private object Min { get; set; }
        private object Max { get; set; }
        public ValidateRange(string propertyName, object min, object max, ValidationOperator @operator, ValidationDataType dataType) : base(propertyName)
        {
            Min = min;
            Max = max;
            DataType = dataType;
            Operator = @operator;
            // The null-conditional calls let a null bound appear as empty text in the message
            // instead of throwing here; Validate then fails for it.
            Error = propertyName + " must be between " + Min?.ToString() + " and " + Max?.ToString();
        }
        public ValidateRange(string propertyName, string errorMessage, object min, object max, ValidationOperator @operator, ValidationDataType dataType) : this(propertyName, min, max, @operator, dataType)
        {
            Error = errorMessage;
        }
        public override bool Validate(BusinessObject businessObject)
        {
            try
            {
                string inputValue = GetPropertyValue(businessObject).ToString();
                switch (DataType)
                {
                    case ValidationDataType.Date:
                        {
                            // DateTime.Parse reads text with the current culture, so the value and
                            // both bounds must be written in a format that culture accepts.
                            DateTime inputDate = DateTime.Parse(inputValue);
                            DateTime maxDate = DateTime.Parse(Max.ToString());
                            DateTime minDate = DateTime.Parse(Min.ToString());
                            return inputDate >= minDate && inputDate <= maxDate;
                        }
                    case ValidationDataType.Double:
                        {
                            var inputDouble = double.Parse(inputValue);
                            var maxDouble = double.Parse(Max.ToString());
                            var minDouble = double.Parse(Min.ToString());
                            return inputDouble >= minDouble && inputDouble <= maxDouble;
                        }
                    case ValidationDataType.Integer:
                        {
                            // With Min 1 and Max 10, "10" passes and "11" fails. "10.0" makes
                            // int.Parse throw, which returns false.
                            int inputInt = int.Parse(inputValue);
                            int maxInt = int.Parse(Max.ToString());
                            int minInt = int.Parse(Min.ToString());
                            return inputInt >= minInt && inputInt <= maxInt;
                        }
                    case ValidationDataType.Decimal:
                        {
                            var inputDecimal = decimal.Parse(inputValue);
                            var maxDecimal = decimal.Parse(Max.ToString());
                            var minDecimal = decimal.Parse(Min.ToString());
                            return inputDecimal >= minDecimal && inputDecimal <= maxDecimal;
                        }
                    case ValidationDataType.String:
                        {
                            string inputString = inputValue;
                            string maxString = Max.ToString();
                            string minString = Min.ToString();
                            // string.Compare is culture-sensitive. With Min "A" and Max "M",
                            // "Apple" passes but "Zebra" fails. "Mango" also fails, because it
                            // sorts after "M".
                            return string.Compare(inputString, minString) >= 0 && string.Compare(inputString, maxString) <= 0;
                        }
                }
                // A DataType with no matching case fails the rule.
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
