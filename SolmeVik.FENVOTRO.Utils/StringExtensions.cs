/*
 * Extension methods that clip a string to at most a given length, from its start or its end; null
 * or empty input comes back unchanged, and a negative length counts as its absolute value.
 */
using System;

namespace SolmeVik.FENVOTRO.Utils
{
    public static class StringExtensions
    {
        public static string Left(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;

            //Use positive value for max length
            maxLength = Math.Abs(maxLength);

            // Left("hello", -2) gives "he"; a length at or beyond the string's own length returns
            // it whole.
            return (value.Length <= maxLength ? value : value.Substring(0, maxLength));
        }
        
        public static string Right(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;

            //Use positive value for max length
            maxLength = Math.Abs(maxLength);

            // Right("hello", 3) starts at index 2 and gives "llo".
            return (value.Length <= maxLength ? value : value.Substring(value.Length - maxLength, maxLength));
        }
    }
}
