/*
 * Callback for a refresh button press at a given position.
 */
namespace SolmeVik.HREmployeeMobile.Entity
{
    public interface IRefreshButtonListener
    {
        void OnRefreshButtonClickListener(int position);
    }
}
