using System;

namespace SolmeVik.FENVOTRO.Common.Validation
{
    public partial class ValidationException : Exception
    {
    }
}
