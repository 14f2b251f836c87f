/*
 * Declares one callback that receives the clicked menu filter's position.
 */
namespace SolmeVik.RestaurantPOSMobile.Entity.Interfaces
{
    public interface IFilterMenuListener
    {
        void OnFilterMenuClickListener(int position);
    }
}
