/*
 * Gives an object a settable status string.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IStatusable
    {
        string Status { get; set; }
    }
}
