/*
 * Delegate type for callbacks that receive a sender and a position index.
 */
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace SolmeVik.Droid.Controls
{
    public delegate void EventItemSelector(object sender, int position);
}
