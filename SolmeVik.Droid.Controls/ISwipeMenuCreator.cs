/*
 * Contract for code that fills the SwipeMenu instance passed to Create.
 */
namespace SolmeVik.Droid.Controls
{
    public interface ISwipeMenuCreator
    {
        void Create(SwipeMenu menu);
    }
}
