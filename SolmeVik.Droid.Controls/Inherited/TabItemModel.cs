/*
 * Holds a title and content view. UpdateView in SmartTabView turns each of these into a
 * SmartTabItem.
 */
using Android.Content.Res;
using Android.Views;

namespace SolmeVik.Droid.Controls.Inherited
{
    public class TabItemModel
    {
        string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        View content;

        public View Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
