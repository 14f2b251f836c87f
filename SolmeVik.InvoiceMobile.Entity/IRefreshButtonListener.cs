/*
 * Callback for a refresh at a list position; isDelete is false unless passed.
 */
namespace SolmeVik.InvoiceMobile.Entity
{
    public interface IRefreshButtonListener
    {
        void OnRefreshButtonClickListener(int position, bool isDelete = false);
    }
}
