/*
 * Callbacks given the row position when its swipe menu opens or closes.
 */
namespace SolmeVik.Droid.Controls.Inherited
{
    public interface IOnMenuStateChangeListener
    {
        void OnMenuOpen(int position);

        void OnMenuClose(int position);
    }
}
