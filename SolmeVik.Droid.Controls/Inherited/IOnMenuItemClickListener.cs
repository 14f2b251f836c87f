/*
 * Callback for a click on an item index within a row's swipe menu.
 */
namespace SolmeVik.Droid.Controls.Inherited
{
    public interface IOnMenuItemClickListener
    {
        bool OnMenuItemClick(int position, SwipeMenu menu, int index);
    }
}
