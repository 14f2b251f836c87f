using System.Collections.Generic;
using Android.Content;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    /// Ordered items for one row's swipe menu. An item's position in MenuItems is the index that
    /// click listeners receive.
    /// </summary>
    public class SwipeMenu
    {
        private List<SwipeMenuItem> mItems = new List<SwipeMenuItem>();

        public SwipeMenu(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public List<SwipeMenuItem> MenuItems
        {
            get { return mItems; }
        }

        public void AddMenuItem(SwipeMenuItem item)
        {
            mItems.Add(item);
        }

        public SwipeMenuItem GetMenuItem(int index)
        {
            // Throws for an index outside 0 to Count − 1.
            return mItems[index];
        }
    }
}
