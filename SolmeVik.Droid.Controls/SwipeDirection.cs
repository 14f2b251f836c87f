/*
 * Swipe direction as a sign: Right is -1 and Left is +1.
 */
namespace SolmeVik.Droid.Controls
{
    public enum SwipeDirection
    {
        Right = -1,
        Left = 1
    }
}
