/*
 * Touch tracking state: None is the default at 0, then X and Y.
 */
namespace SolmeVik.Droid.Controls
{
    public enum TouchState
    {
        None,
        X,
        Y
    }
}
