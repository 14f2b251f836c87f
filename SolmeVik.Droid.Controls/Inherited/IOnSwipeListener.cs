/*
 * Callbacks given the row position when a swipe starts and when it ends.
 */
namespace SolmeVik.Droid.Controls.Inherited
{
    public interface IOnSwipeListener
    {
        void OnSwipeStart(int position);

        void OnSwipeEnd(int position);
    }
}
