/*
 * Exception for a system version problem that adds nothing beyond the message passed to Exception.
 */
using System;
using System.Reflection.Emit;

namespace SolmeVik.FENVOTRO.Common
{
    public class SystemVersionException : Exception
    {
        public SystemVersionException(string message) : base(message)
        {
        }
    }
}
