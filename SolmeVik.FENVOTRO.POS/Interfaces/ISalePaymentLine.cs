namespace SolmeVik.FENVOTRO.POS.Interfaces
{
    /// <summary>
    /// Declares no members of its own; it exposes IPOSSalePaymentLine under another name in this
    /// namespace.
    /// </summary>
    public interface ISalePaymentLine : IPOSSalePaymentLine
    {
    }
}
