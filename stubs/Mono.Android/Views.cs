// Stands in for Android.Views of Mono.Android: views keep their state and raise their events when input comes;
// LayoutInflater builds views from the layout XML embedded in the assemblies; options menus are real item lists.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterHorizontal = 1, CenterVertical = 16, Center = 17,
        FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613,
    }

    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    [Flags] public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

    public enum WindowFeatures { NoTitle = 1, ActionBar = 8 }

    [Flags] public enum WindowManagerFlags { DimBehind = 2, NotFocusable = 8, KeepScreenOn = 128, Fullscreen = 1024, LayoutNoLimits = 512, Secure = 8192, DrawsSystemBarBackgrounds = unchecked((int)0x80000000), TranslucentStatus = 0x04000000 }

    [Flags] public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }

    public partial interface IViewParent : Java.Lang.IJavaObject { }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
        public long EventTime { get; set; }
        public long DownTime { get; set; }
        public float RawX { get; set; }
        public float RawY { get; set; }
        /// <summary>
        /// GetX and GetY return the raw screen coordinates here. On Android, GetX and GetY are
        /// relative to the view that received the event, and only RawX and RawY are screen
        /// coordinates.
        /// </summary>
        public float GetX() => RawX;
        public float GetY() => RawY;
    }

    /// <summary>A view: its id, visibility, enabled/selected state, tag, background, layout params and click/touch events.</summary>
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public Resources Resources => Context?.Resources ?? Resources.Instance;
        public virtual int Id { get; set; } = NoId;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public virtual bool Selected { get; set; }
        public bool Activated { get; set; }
        public bool Pressed { get; set; }
        public bool IsFocused { get; private set; }
        /// <summary>
        /// A visible view with no parent counts as shown here. On Android, IsShown is false for a
        /// view that is not attached to a window.
        /// </summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent as View)?.IsShown != false;
        public Java.Lang.Object Tag { get; set; }
        public virtual Drawable Background { get; set; }
        public float Alpha { get; set; } = 1;
        public float Elevation { get; set; }
        public string ContentDescription { get; set; }
        public string TooltipText { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public bool IsTemporarilyDetached => false;
        public bool DrawingCacheEnabled { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public View RootView => Parent is View p ? p.RootView : this;
        /// <summary>The token of the window the view is in (one window here: the root view's handle).</summary>
        public IntPtr WindowToken => RootView.Handle;

        public event EventHandler Click;
        public bool HasOnClickListeners => clickListener != null || Click != null;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        IOnClickListener clickListener;
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }

        /// <summary>Raises Click (the listener and the event); false when nothing listens.</summary>
        public virtual bool CallOnClick() => RaiseClick();
        /// <summary>A tap's click: raises Click without going through CallOnClick, as on Android.</summary>
        public virtual bool PerformClick() => RaiseClick();
        bool RaiseClick()
        {
            if (clickListener == null && Click == null) return false;
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public virtual bool PerformLongClick()
        {
            if (LongClick == null) return false;
            LongClick(this, new LongClickEventArgs(true));
            return true;
        }
        /// <summary>
        /// When Touch handlers exist, their Handled value is returned and OnTouchEvent is never
        /// called. On Android, a touch listener that returns false lets the event fall through to
        /// OnTouchEvent.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch == null) return OnTouchEvent(e);
            var args = new TouchEventArgs(true, e);
            Touch(this, args);
            return args.Handled;
        }
        /// <summary>
        /// This always returns false. On Android, a clickable view consumes touches, and an Up
        /// event becomes PerformClick.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public bool HasClickHandlers => clickListener != null || Click != null;

        /// <summary>
        /// This always focuses and returns true, even for a view that is not focusable, hidden or
        /// disabled, and no other view loses focus. FocusChange is raised again on each call.
        /// Android refuses focus in those cases and moves focus from the previous view.
        /// </summary>
        public bool RequestFocus() { IsFocused = true; FocusChange?.Invoke(this, new FocusChangeEventArgs(true)); return true; }
        public void ClearFocus() { if (!IsFocused) return; IsFocused = false; FocusChange?.Invoke(this, new FocusChangeEventArgs(false)); }

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        /// <summary>This view or a descendant whose id names the same resource (any package's Resource class).</summary>
        public View FindViewById(int id)
        {
            if (id == NoId || id == 0) return null;
            foreach (var v in Descendants()) if (ResourceTable.SameId(v.Id, id)) return v;
            return null;
        }
        public View FindViewWithTag(Java.Lang.Object tag) => Descendants().FirstOrDefault(v => Equals(v.Tag, tag));
        /// <summary>This view and all views below it, depth first.</summary>
        public IEnumerable<View> Descendants()
        {
            yield return this;
            if (this is ViewGroup g)
                foreach (var c in g.Children.ToList())
                    foreach (var d in c.Descendants()) yield return d;
        }

        public bool Post(Action action) { MainThread.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable action) { MainThread.Post(action.Run); return true; }
        public bool PostDelayed(Action action, long delayMillis) { MainThread.Post(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) { MainThread.Post(action.Run, delayMillis); return true; }

        public Color? BackgroundColor => (Background as ColorDrawable)?.Color;
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Resources.GetDrawable(resid);
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }

        // Size and position are kept as given; nothing is measured or laid out on screen.
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }
        float x;
        public float GetX() => x;
        public void SetX(float value) => x = value;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public void SetMinimumWidth(int w) => MinimumWidth = w;
        public void SetMinimumHeight(int h) => MinimumHeight = h;
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        /// <summary>
        /// Each spec's size is taken whatever its mode. Android's default uses the suggested
        /// minimum size (background and minimum width or height) when the mode is Unspecified.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected void SetMeasuredDimension(int w, int h) { MeasuredWidth = w; MeasuredHeight = h; }
        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            int ow = Width, oh = Height;
            Left = l; Top = t; Right = r; Bottom = b;
            if (changed && (ow != Width || oh != Height)) OnSizeChanged(Width, Height, ow, oh);
            OnLayout(changed, l, t, r, b);
            if (changed) LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b));
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        /// <summary>
        /// Invalidate and the calls below do nothing, and OnDraw is never called. On Android they
        /// schedule a redraw or a layout pass.
        /// </summary>
        public void Invalidate() { }
        public void RequestLayout() { }
        public void RefreshDrawableState() { }
        public void BringToFront() { }
        public GravityFlags ForegroundGravity { get; private set; }
        public void SetForegroundGravity(GravityFlags gravity) => ForegroundGravity = gravity;
        public void SetLayerType(LayerType type, Paint paint) { }
        protected virtual void OnDraw(Canvas canvas) { }
        /// <summary>
        /// The returned animator changes nothing: Alpha leaves the view's Alpha as it was, and
        /// Start runs no animation, unlike Android.
        /// </summary>
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator();

        public static partial class MeasureSpec
        {
            public static int GetSize(int spec) => spec & 0x3FFFFFFF;
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }

        public partial interface IOnClickListener : Java.Lang.IJavaObject { void OnClick(View v); }
        public partial interface IOnTouchListener : Java.Lang.IJavaObject { bool OnTouch(View v, MotionEvent e); }

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
        public partial class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
        }
        public override string ToString() => GetType().Name + (Id != NoId ? "#" + ResourceTable.IdName(Id) : "");
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }
    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        public ViewPropertyAnimator SetDuration(long d) => this;
        public ViewPropertyAnimator Alpha(float a) => this;
        public void Start() { }
    }

    /// <summary>A view holding child views.</summary>
    public partial class ViewGroup : View, IViewParent
    {
        internal readonly List<View> Children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int ChildCount => Children.Count;
        public bool AlwaysDrawnWithCacheEnabled { get; set; }
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;
        public int IndexOfChild(View child) => Children.IndexOf(child);
        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.Parent = this;
            // An index past the end appends the child here. Android throws
            // IndexOutOfBoundsException for an index greater than ChildCount, while -1 appends on
            // both.
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
            OnViewAdded(child);
        }
        public virtual void AddView(View child, LayoutParams p) { child.LayoutParameters = p; AddView(child, -1); }
        public virtual void AddView(View child, int index, LayoutParams p) { child.LayoutParameters = p; AddView(child, index); }
        public virtual void AddView(View child, int width, int height) => AddView(child, new LayoutParams(width, height));
        public virtual void OnViewAdded(View child) { }
        /// <summary>
        /// Android also calls OnViewRemoved when a child is removed; this stub does not.
        /// </summary>
        public virtual void RemoveView(View child) { if (Children.Remove(child)) child.Parent = null; }
        public void RemoveViewAt(int index) => RemoveView(Children[index]);
        public virtual void RemoveAllViews() { foreach (var c in Children) c.Parent = null; Children.Clear(); }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>Builds views from a layout XML file embedded in an assembly (res/layout/&lt;name&gt;.xml).</summary>
    public partial class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Inflater.Inflate(Context, resource, root, attachToRoot);
    }

    public partial class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        /// <summary>Adds the &lt;item&gt;s of a menu XML resource to the menu.</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            var doc = ResourceTable.OpenXml(menuRes, out var asm);
            if (doc.Root.Name.LocalName != "menu") throw new InflateException("Binary XML file: expected <menu>");
            int order = 0;
            // Only top-level item elements are read, and only their id, title and visible
            // attributes. Android also applies icon, showAsAction, orderInCategory, checkable,
            // groups and submenus.
            foreach (var item in doc.Root.Elements("item"))
            {
                var a = new XmlAttributeSet(item);
                var id = a.Get("id");
                var m = menu.Add(0, id == null ? 0 : ResourceTable.GetIdentifier(id.Replace("+", ""), "id", asm), order++, Inflater.Text(a.Get("title")));
                if (a.Get("visible") == "false") m.SetVisible(false);
            }
        }
    }

    public partial class InflateException : Java.Lang.Exception { public InflateException(string message) : base(message) { } }

    public partial interface IMenu : Java.Lang.IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
        IMenuItem Add(string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
        void RemoveItem(int id);
        bool HasVisibleItems { get; }
    }

    public partial interface IMenuItem : Java.Lang.IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        Drawable Icon { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        void SetShowAsAction(ShowAsAction actionEnum);
        IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum);
    }

    /// <summary>A window: layout size, flags, soft-input mode and background are kept.</summary>
    public partial class Window : Java.Lang.Object
    {
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public Drawable BackgroundDrawable { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public View DecorView { get; internal set; }
        public Color StatusBarColor { get; private set; }
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetBackgroundDrawable(Drawable d) => BackgroundDrawable = d;
        /// <summary>
        /// Only the resource id is kept, in a bare Drawable; Android loads the drawable itself.
        /// </summary>
        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = new Drawable { ResourceId = resId };
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        /// <summary>
        /// This returns true for any feature. Android reports whether the feature is supported and
        /// throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature) => true;
        public void SetDimAmount(float amount) => Attributes.DimAmount = amount;
    }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public int WindowAnimations { get; set; }
        public GravityFlags Gravity { get; set; }
        public WindowManagerFlags Flags { get; set; }
        public float DimAmount { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

    /// <summary>The soft keyboard (never shown here).</summary>
    public partial class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IntPtr windowToken, HideSoftInputFlags flags) => true;
        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags) => true;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}

namespace Android.Views.Animations
{
    public partial class LinearInterpolator : Java.Lang.Object { }
    public partial class Animation : Java.Lang.Object { public long Duration { get; set; } }
}
