using Android.Content;
using Android.Util;
using Android.Widget;
using SolmeVik.Droid.Controls.Inherited;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    /// Мөрийг шудрахад цэс (SwipeMenu) гаргадаг жагсаалт
    /// </summary>
    public class SmartSwipeListView : ListView
    {
        public SmartSwipeListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SmartSwipeListView(Context context) : base(context) { }

        public ISwipeMenuCreator MenuCreator { get; set; }

        public IOnMenuItemClickListener MenuItemClickListener { get; set; }

        /// <summary>
        /// position мөрийн цэсийг гаргаж index дугаар товчийг дарна
        /// </summary>
        public bool PerformMenuItemClick(int position, int index)
        {
            // A new menu is built on every call from whatever MenuCreator produces now. With no
            // creator the menu stays empty and the call returns false.
            var menu = new SwipeMenu(Context);
            if (MenuCreator != null)
                MenuCreator.Create(menu);

            // Short-circuit order keeps the listener from being called with an index past the last
            // item. The result is false if there is no listener or the listener returns false.
            return MenuItemClickListener != null && index < menu.MenuItems.Count && MenuItemClickListener.OnMenuItemClick(position, menu, index);
        }
    }
}
