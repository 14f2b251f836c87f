/*
 * Lets a receiver handle button clicks reported by an adapter.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.Droid.UI.Interfaces
{
    public interface IAdapterActionListener
    {
        void OnButtonClickListener(ItemClickEventArgs e);
    }
}
