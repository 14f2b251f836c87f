/*
 * Refresh callback that takes a list position; isDelete is false when the caller omits it.
 */
namespace SolmeVik.RetailMobile.Entity.Interfaces
{
    public interface IRefreshButtonListener
    {
        void OnRefreshButtonClickListener(int position, bool isDelete = false);
    }
}
