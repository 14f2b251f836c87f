/*
 * Declares one callback that receives the clicked hall filter's position.
 */
namespace SolmeVik.RestaurantPOSMobile.Entity.Interfaces
{
    public interface IFilterHallListener
    {
        void OnFilterHallClickListener(int position);
    }
}
