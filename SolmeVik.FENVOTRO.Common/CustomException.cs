/*
 * Plain holder for an error code, message and type name; it is not an Exception, so it cannot be
 * thrown.
 */
using SolmeVik.FENVOTRO.Common.Utils;

namespace SolmeVik.FENVOTRO.Common
{
    public class CustomException
    {
        public string ExceptionCode { get; set; }

        public string Message { get; set; }

        public string ExceptionType { get; set; }
    }
}
