using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile.Entity.Entities
{
    public interface IAdapterActionButtonListener
    {
        /// <summary>
        /// Receives button clicks; the clicked item's details arrive in ItemClickEventArgs.
        /// </summary>
        void OnButtonClickListener(ItemClickEventArgs e);
    }
}
