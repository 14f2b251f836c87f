using System;

namespace SolmeVik.FENVOTRO.Utils
{
    public class ExceptionUtils
    {
        /// <summary>
        /// Throws a warning: the message starts with "\r", which the message boxes show as a warning and do not report as an error.
        /// </summary>
        public static void GetWarningException(string message)
        {
            throw new Exception("\r" + message);
        }
    }
}
