/*
 * Adds a settable selection flag to an object.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface ISelectedInfo
    {
        bool IsSelected { get; set; }
    }
}
