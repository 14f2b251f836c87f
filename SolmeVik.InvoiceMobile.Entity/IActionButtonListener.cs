/*
 * Callback for a button at a list position; type is 0 when the caller omits it.
 */
namespace SolmeVik.InvoiceMobile.Entity
{
    public interface IActionButtonListener
    {
        void OnButtonClickListener(int position, int type = 0);
    }
}
