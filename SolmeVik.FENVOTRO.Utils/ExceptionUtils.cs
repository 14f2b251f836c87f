using System;

namespace SolmeVik.FENVOTRO.Utils
{
    public class ExceptionUtils
    {
        /// <summary>
        /// A warning to throw: the message starts with "\r", which the message boxes show as a warning and do not report as an error.
        /// </summary>
        public static Exception GetWarningException(string message)
        {
            // The "\r" must stay the first character of Message, or the warning marker is lost.
            return new Exception("\r" + message);
        }
    }
}
