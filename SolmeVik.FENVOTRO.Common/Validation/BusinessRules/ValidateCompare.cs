/*
 * Compares two properties of the same business object. Both are read by reflection, turned into
 * text, then parsed according to the chosen data type and tested with the chosen operator.
 * Validate reports false instead of throwing when a property is missing, null or unparsable. It
 * plugs into BusinessObject.Validate like any other BusinessRule, whose Error is collected on
 * failure.
 */
using System;

namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public class ValidateCompare : BusinessRule
    {
        /// <summary>
        /// The second property's name. Property from the base holds the first, so the test reads as
        /// Property, Operator, OtherPropertyName.
        /// </summary>
        private string OtherPropertyName { get; set; }
        private ValidationDataType DataType { get; set; }
        private ValidationOperator Operator { get; set; }

        public ValidateCompare(string propertyName, string otherPropertyName, ValidationOperator @operator, ValidationDataType dataType)
            : base(propertyName)
        {
            OtherPropertyName = otherPropertyName;
            Operator = @operator;
            DataType = dataType;
            // With property EndDate, operator GreaterThan and other property StartDate, this gives
            // "EndDate must be [GreaterThan] [StartDate]!".
            Error = String.Format("{0} must be [{1}] [{2}]!", propertyName, Operator, otherPropertyName);
        }

        /// <summary>
        /// Runs the first constructor for the fields, then replaces its built message with
        /// errorMessage.
        /// </summary>
        public ValidateCompare(string propertyName, string otherPropertyName, string errorMessage, ValidationOperator @operator, ValidationDataType dataType)
            : this(propertyName, otherPropertyName, @operator, dataType)
        {
            Error = errorMessage;
        }

        public override bool Validate(BusinessObject businessObject)
        {
            string sValue;
            string sValue2;

            int iValue;
            int iValue2;
            double dValue;
            double dValue2;
            decimal decValue;
            decimal decValue2;
            DateTime dtValue;
            DateTime dtValue2;
            int intResult;

            // Starts false, so a DataType or Operator with no matching case gives a failed rule.
            bool bResult = false;

            try
            {
                // Both values go through ToString first, so every data type below is parsed from
                // text. The parse calls use the current culture for number and date formats.
                sValue = businessObject.GetType().GetProperty(Property).GetValue(businessObject, null).ToString();
                sValue2 = businessObject.GetType().GetProperty(OtherPropertyName).GetValue(businessObject, null).ToString();

                switch (DataType)
                {
                    // Ordering here is textual, so "10" compared with "9" is less, unlike in the
                    // Integer case.
                    case ValidationDataType.String:
                        // do comparison as a string typed variable
                        intResult = string.Compare(sValue, sValue2, StringComparison.CurrentCulture);
                        // string.Compare returns a negative, zero or positive value. For example,
                        // "apple" against "banana" is negative, so LessThan passes.
                        switch (Operator)
                        {
                            case ValidationOperator.Equal:
                                bResult = (intResult == 0);
                                break;
                            case ValidationOperator.NotEqual:
                                bResult = !(intResult == 0);
                                break;
                            case ValidationOperator.GreaterThan:
                                bResult = (intResult > 0);
                                break;
                            case ValidationOperator.GreaterThanEqual:
                                bResult = (intResult >= 0);
                                break;
                            case ValidationOperator.LessThan:
                                bResult = (intResult < 0);
                                break;
                            case ValidationOperator.LessThanEqual:
                                bResult = (intResult <= 0);
                                break;
                        }
                        break;
                    case ValidationDataType.Integer:
                        // Int32.Parse rejects fractions and out-of-range values; "3.5" or
                        // "3000000000" throws and the rule fails.
                        iValue = System.Int32.Parse(sValue);
                        iValue2 = System.Int32.Parse(sValue2);
                        switch (Operator)
                        {
                            case ValidationOperator.Equal:
                                bResult = (iValue == iValue2);
                                break;
                            case ValidationOperator.NotEqual:
                                bResult = !(iValue == iValue2);
                                break;
                            case ValidationOperator.GreaterThan:
                                bResult = (iValue > iValue2);
                                break;
                            case ValidationOperator.GreaterThanEqual:
                                bResult = (iValue >= iValue2);
                                break;
                            case ValidationOperator.LessThan:
                                bResult = (iValue < iValue2);
                                break;
                            case ValidationOperator.LessThanEqual:
                                bResult = (iValue <= iValue2);
                                break;
                        }
                        break;
                    case ValidationDataType.Double:
                        dValue = System.Double.Parse(sValue);
                        dValue2 = System.Double.Parse(sValue2);
                        switch (Operator)
                        {
                            case ValidationOperator.Equal:
                                // Equal here tests exact equality of the two parsed doubles.
                                bResult = (dValue == dValue2);
                                break;
                            case ValidationOperator.NotEqual:
                                bResult = !(dValue == dValue2);
                                break;
                            case ValidationOperator.GreaterThan:
                                bResult = (dValue > dValue2);
                                break;
                            case ValidationOperator.GreaterThanEqual:
                                bResult = (dValue >= dValue2);
                                break;
                            case ValidationOperator.LessThan:
                                bResult = (dValue < dValue2);
                                break;
                            case ValidationOperator.LessThanEqual:
                                bResult = (dValue <= dValue2);
                                break;
                        }
                        break;
                    case ValidationDataType.Decimal:
                        // Decimal compares base-ten values by amount, so "1.10" and "1.1" parse
                        // equal.
                        decValue = System.Decimal.Parse(sValue);
                        decValue2 = System.Decimal.Parse(sValue2);
                        switch (Operator)
                        {
                            case ValidationOperator.Equal:
                                bResult = (decValue == decValue2);
                                break;
                            case ValidationOperator.NotEqual:
                                bResult = !(decValue == decValue2);
                                break;
                            case ValidationOperator.GreaterThan:
                                bResult = (decValue > decValue2);
                                break;
                            case ValidationOperator.GreaterThanEqual:
                                bResult = (decValue >= decValue2);
                                break;
                            case ValidationOperator.LessThan:
                                bResult = (decValue < decValue2);
                                break;
                            case ValidationOperator.LessThanEqual:
                                bResult = (decValue <= decValue2);
                                break;
                        }
                        break;
                    case ValidationDataType.Date:
                        // DateTime comparison uses the tick count only, so two values differing
                        // just in Kind compare equal.
                        dtValue = System.DateTime.Parse(sValue);
                        dtValue2 = System.DateTime.Parse(sValue2);
                        switch (Operator)
                        {
                            case ValidationOperator.Equal:
                                bResult = (dtValue == dtValue2);
                                break;
                            case ValidationOperator.NotEqual:
                                bResult = !(dtValue == dtValue2);
                                break;
                            case ValidationOperator.GreaterThan:
                                bResult = (dtValue > dtValue2);
                                break;
                            case ValidationOperator.GreaterThanEqual:
                                bResult = (dtValue >= dtValue2);
                                break;
                            case ValidationOperator.LessThan:
                                bResult = (dtValue < dtValue2);
                                break;
                            case ValidationOperator.LessThanEqual:
                                bResult = (dtValue <= dtValue2);
                                break;
                        }
                        break;
                }
            }
            catch
            {
                // Every read or parse failure ends as a plain false here, so the caller sees only
                // Error, not the cause.
                bResult = false;
            }
            return bResult;
        }
    }
}
