/*
 * Declares one callback that receives the clicked pick-group filter's position.
 */
namespace SolmeVik.RestaurantPOSMobile.Entity.Interfaces
{
    public interface IFilterItemPickGroupListener
    {
        void OnFilterItemPickGroupClickListener(int position);
    }
}
