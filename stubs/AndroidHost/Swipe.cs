// The swipe of a row: a data grid's PerformSwipe(row) shows its swipe buttons (then tapped by their text), a swipe list's
// PerformMenuItemClick(row, button) presses the button of the row's swipe menu.
using System;
using Android.Views;

namespace AndroidHost
{
    public sealed partial class Device
    {
        static void Swipe(View view, int row, int button)
        {
            var type = view.GetType();
            if (type.GetMethod("PerformSwipe", new[] { typeof(int) }) is { } swipe) swipe.Invoke(view, new object[] { row });
            else if (type.GetMethod("PerformMenuItemClick", new[] { typeof(int), typeof(int) }) is { } press) press.Invoke(view, new object[] { row, button });
            else throw new InvalidOperationException(view + " has no rows to swipe");
        }
    }
}
