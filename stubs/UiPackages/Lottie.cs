// Stands in for Lottie (Com.Airbnb.Lottie, an animation package that is not served here): the view only keeps whether
// its animation runs.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Com.Airbnb.Lottie
{
    public partial class LottieAnimationView : ImageView
    {
        public LottieAnimationView(Context context) : base(context) { }
        public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool IsAnimating { get; private set; }
        /// <summary>
        /// Only sets the flag here; Lottie itself also draws the frames.
        /// </summary>
        public void PlayAnimation() => IsAnimating = true;
        public void PauseAnimation() => IsAnimating = false;
    }
}
