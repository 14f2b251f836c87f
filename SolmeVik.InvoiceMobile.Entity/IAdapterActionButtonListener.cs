/*
 * Callback that receives a button click as a single ItemClickEventArgs object.
 */
using SolmeVik.FENVOTRO.Common;
namespace SolmeVik.InvoiceMobile.Entity
{
    public interface IAdapterActionButtonListener
    {
        void OnButtonClickListener(ItemClickEventArgs e);
    }
}
