namespace SolmeVik.FENVOTRO.Common.Validation
{
    public partial class ValidationException
    {
        /// <summary>
        /// Passes the message straight to the base exception.
        /// </summary>
        public ValidationException(string message)
            : base(message)
        {
        }
    }
}
