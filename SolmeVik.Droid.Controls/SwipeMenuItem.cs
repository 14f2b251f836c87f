using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    /// Appearance of one swipe menu button. These are plain settable values and none are validated.
    /// </summary>
    public class SwipeMenuItem
    {
        public SwipeMenuItem(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }
        public int Width { get; set; }
        public Drawable Background { get; set; }
        public int IconRes { get; set; }
        public int IconSize { get; set; }
        public Color IconColor { get; set; }
        public Color SeperatorColor { get; set; }
        public string Title { get; set; }
        public Color TitleColor { get; set; }
        public int TitleSize { get; set; }
    }
}
