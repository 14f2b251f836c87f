/*
 * Callback for a button in an adapter row, receiving the click as ItemClickEventArgs.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.RetailMobile.Entity.Interfaces
{
    public interface IAdapterActionButtonListener
    {
        void OnButtonClickListener(ItemClickEventArgs e);
    }
}
