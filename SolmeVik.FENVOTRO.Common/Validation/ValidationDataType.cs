/*
 * Names the data types a validation can compare values as.
 */
using System;

namespace SolmeVik.FENVOTRO.Common.Validation
{
    public enum ValidationDataType
    {
        String,
        Integer,
        Double,
        Decimal,
        Date
    }
}
