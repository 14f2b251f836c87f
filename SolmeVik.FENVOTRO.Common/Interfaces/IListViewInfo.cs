/*
 * Adds a settable click flag to list items.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IListViewInfo
    {
        bool IsClicked { get; set; }
    }
}
