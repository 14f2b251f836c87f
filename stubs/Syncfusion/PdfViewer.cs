// Stands in for Syncfusion.SfPdfViewer.Android of the Syncfusion Xamarin.Android controls (a paid package that is not
// served): the viewer is a view a layout can hold; nothing is drawn.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Syncfusion.SfPdfViewer.Android
{
    public partial class SfPdfViewer : View
    {
        public SfPdfViewer(Context context) : base(context) { }
        public SfPdfViewer(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
