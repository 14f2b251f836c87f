/*
 * Two swipe menu layout states; Close is 0, so it is the default value.
 */
namespace SolmeVik.Droid.Controls
{
    public enum SwipeMenuLayoutState
    {
        Close = 0,
        Open = 1
    }
}
