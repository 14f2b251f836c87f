/*
 * Exception carrying a LicenseExceptionType with its message, so callers can branch on the kind of
 * license failure.
 */
using System;

namespace SolmeVik.FENVOTRO.Common
{
    public class LicenseException : Exception
    {
        public LicenseException(string message, LicenseExceptionType type) : base(message) => Type = type;

        public LicenseExceptionType Type { get; set; }
    }
}
