/*
 * Declares one callback that receives the position of a selected item.
 */
namespace SolmeVik.RestaurantPOSMobile.Entity.Interfaces
{
    public interface ISelectItemListener
    {
        void OnSelectItemListener(int position);
    }
}
