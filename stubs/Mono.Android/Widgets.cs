// Stands in for Android.Widget of Mono.Android: widgets keep their state (text, checked, progress, adapter, selection)
// and raise their events; adapter views lay their rows out through the adapter's GetView on the UI thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.StandIn;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }
    public enum TruncateAt { Start, Middle, End, Marquee }
    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8,
        AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15,
    }

    /// <summary>A text view: its text (TextChanged/AfterTextChanged raised on change), hint, colour, gravity and font.</summary>
    public partial class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        ICharSequence text = new Java.Lang.String("");
        public string Text { get => text.ToString(); set => SetText(new Java.Lang.String(value ?? ""), BufferType.Normal); }
        public ICharSequence TextFormatted { get => text; set => SetText(value, BufferType.Normal); }
        public IEditable EditableText => text as IEditable;
        public void SetText(string value, BufferType type) => SetText(new Java.Lang.String(value ?? ""), type);
        public void SetText(int resid) => Text = Resources.GetString(resid);
        public virtual void SetText(ICharSequence value, BufferType type)
        {
            var old = text?.ToString() ?? "";
            var now = value ?? new Java.Lang.String("");
            BeforeTextChanged?.Invoke(this, new BeforeTextChangedEventArgs(old, 0, old.Length, now.Length()));
            foreach (var w in watchers.ToList()) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, now.Length());
            text = this is EditText ? new Editable(now.ToString()) : now;
            if (old == now.ToString() && this is not EditText) return;
            OnTextChanged(text, 0, old.Length, now.Length());
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, now.Length()));
            foreach (var w in watchers.ToList()) w.OnTextChanged(text, 0, old.Length, now.Length());
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(text as IEditable ?? new Editable(now.ToString())));
            foreach (var w in watchers.ToList()) w.AfterTextChanged(text as IEditable ?? new Editable(now.ToString()));
        }
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        /// <summary>A watcher hears each change of the text, as the events do.</summary>
        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);
        public void Append(string s) => Text += s;
        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<BeforeTextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        /// <summary>Raises EditorAction (the keyboard's action key).</summary>
        public bool OnEditorAction(Android.Views.InputMethods.ImeAction action)
        {
            // With no handler nothing happens here. On Android, the default handling moves focus
            // on Next and hides the keyboard on Done.
            if (EditorAction == null) return false;
            var e = new EditorActionEventArgs(false, action, null);
            EditorAction(this, e);
            return e.Handled;
        }
        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        public string Hint { get; set; }
        /// <summary>The error shown at the field (null: none).</summary>
        public string Error { get; set; }
        public ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public void SetTextColor(Color color) => CurrentTextColor = color;
        /// <summary>
        /// Only the list's default colour is kept, so the colours for pressed, disabled and other
        /// states are lost. Android keeps the whole list and picks the colour by state.
        /// </summary>
        public void SetTextColor(Android.Content.Res.ColorStateList colors) => CurrentTextColor = colors.DefaultColor;
        /// <summary>
        /// This has an empty body; Android sets the hint's colour.
        /// </summary>
        public void SetHintTextColor(Color color) { }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public float TextSize { get; set; } = 14;
        /// <summary>
        /// The unit is ignored and the number is stored as given. On Android the size is converted
        /// to pixels by the unit, and TextSize then reads in pixels: SetTextSize(Sp, 16) reads back
        /// 16 here, but 16 times the scaled density on Android.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public Typeface Typeface { get; set; }
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public PaintFlags PaintFlags { get; set; }
        public InputTypes InputType { get; set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public TruncateAt Ellipsize { get; set; }
        public int MaxLines { get; private set; }
        public void SetLines(int lines) => MaxLines = lines;
        public void SetMaxLines(int lines) => MaxLines = lines;
        /// <summary>
        /// Turning single line off stores 0 here, while Android lifts the line limit entirely.
        /// </summary>
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : 0;
        /// <summary>
        /// SetWidth, SetHeight, SetCursorVisible, SetAllCaps and both
        /// SetCompoundDrawablesWithIntrinsicBounds overloads have empty bodies here. On Android
        /// they size the view, change the cursor or capitals, and set drawables beside the text.
        /// </summary>
        public void SetWidth(int pixels) { }
        public void SetHeight(int pixels) { }
        public void SetCursorVisible(bool visible) { }
        public void SetAllCaps(bool allCaps) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public override string ToString() => base.ToString() + " \"" + Text + "\"";
    }

    public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { Focusable = true; }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        public void SetSelection(int index) { SelectionStart = SelectionEnd = index; }
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public void SelectAll() => SetSelection(0, Text.Length);
        public int Length() => Text.Length;
    }

    /// <summary>A search field: setting its query (Text, as the user types) raises QueryTextChange.</summary>
    public partial class SearchView : View
    {
        public SearchView(Context context) : base(context) { Focusable = true; }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; }
        public string Query { get; private set; } = "";
        public string QueryHint { get; private set; }
        public bool Iconified { get; set; } = true;
        public string Text { get => Query; set => SetQuery(value, false); }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public void SetQueryHint(string hint) => QueryHint = hint;
        public void SetQuery(string query, bool submit)
        {
            Query = query ?? "";
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query));
            if (submit) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, Query));
        }

        public partial class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }

        public partial class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
            public bool Handled { get; set; }
            public string Query { get; }
        }
    }

    public partial class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>A button: clickable, with a default background drawable (the theme's, as on Android).</summary>
    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Background = new Drawable(); }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Background = new Drawable(); }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; Background = new Drawable(); }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { Clickable = true; Background = new Drawable(); }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>A two-state button: Checked raises CheckedChange.</summary>
    public partial class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        bool isChecked;
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.OnChildChecked(this);
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick() { Toggle(); base.PerformClick(); return true; }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
        public override string ToString() => base.ToString() + (Checked ? " [x]" : " [ ]");
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public float WeightSum { get; set; }
        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
    }

    public partial class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { Orientation = Orientation.Horizontal; }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Horizontal; }
    }

    /// <summary>A number wheel: its value stays within MinValue..MaxValue; the screen print shows it as its text.</summary>
    public partial class NumberPicker : View
    {
        int value;
        public NumberPicker(Context context) : base(context) { }
        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public int Value
        {
            get => value;
            set
            {
                int old = this.value;
                // Values out of range are always clamped here: with MinValue 1 and MaxValue 10,
                // setting 12 gives 10. Android wraps such values round when the wheel wraps.
                // Setting Value also raises ValueChanged here, whereas Android's SetValue does not
                // notify the listener, and only the user's scrolls do.
                this.value = Math.Max(MinValue, Math.Min(MaxValue, value));
                if (old != this.value) ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, this.value));
            }
        }
        public string Text { get => value.ToString(); set => Value = int.Parse(value); }
        public event EventHandler<ValueChangeEventArgs> ValueChanged;
        public partial class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(int oldVal, int newVal) { OldVal = oldVal; NewVal = newVal; }
            public int OldVal { get; }
            public int NewVal { get; }
        }
    }

    /// <summary>A group of radio buttons: checking one unchecks the others and raises CheckedChange.</summary>
    public partial class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int CheckedRadioButtonId { get; private set; } = NoId;
        /// <summary>
        /// An id of -1 (NoId) finds no button and leaves the group as it was here. On Android,
        /// Check(-1) clears the selection as ClearCheck does.
        /// </summary>
        public void Check(int id) { if (FindViewById(id) is RadioButton b) b.Checked = true; }
        public void ClearCheck() { foreach (var b in Descendants().OfType<RadioButton>()) b.Checked = false; CheckedRadioButtonId = NoId; }
        internal void OnChildChecked(CompoundButton button)
        {
            if (!button.Checked) return;
            foreach (var b in Children.OfType<RadioButton>().Where(b => b != button)) b.Checked = false;
            CheckedRadioButtonId = button.Id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Nothing scrolls here: FullScroll returns true, and ScrollTo and SmoothScrollTo are
        /// empty. On Android they move the content, and FullScroll reports whether it scrolled.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
        public void ScrollTo(int x, int y) { }
        public void SmoothScrollTo(int x, int y) { }
    }
    public enum FocusSearchDirection { Up = 33, Down = 130, Left = 17, Right = 66 }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public readonly Dictionary<LayoutRules, int> Rules = new Dictionary<LayoutRules, int>();
            public void AddRule(LayoutRules verb) => Rules[verb] = -1;
            public void AddRule(LayoutRules verb, int subject) => Rules[verb] = subject;
        }
    }

    /// <summary>An image: the resource, bitmap or drawable set, its colour filter and scale type.</summary>
    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Drawable { get; private set; }
        public ColorFilter ColorFilter { get; private set; }
        public virtual void SetImageResource(int resId) => Drawable = resId == 0 ? null : Resources.GetDrawable(resId);
        public virtual void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(Resources, bm);
        public virtual void SetImageDrawable(Drawable d) => Drawable = d;
        /// <summary>
        /// Only the uri's text is kept, in a bare Drawable, and no image is loaded as on Android.
        /// </summary>
        public virtual void SetImageURI(Android.Net.Uri uri) => Drawable = uri == null ? null : new Drawable { Source = uri.ToString() };
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetColorFilter(ColorFilter filter) => ColorFilter = filter;
        public void ClearColorFilter() => ColorFilter = null;
        public Android.Content.Res.ColorStateList ImageTintList { get; set; }
        public ScaleType GetScaleType() => scaleType;
        ScaleType scaleType = ScaleType.FitCenter;
        public void SetScaleType(ScaleType type) => scaleType = type;
        public int MaxWidth { get; private set; }
        public int MaxHeight { get; private set; }
        public void SetMaxWidth(int w) => MaxWidth = w;
        public void SetMaxHeight(int h) => MaxHeight = h;
        public bool AdjustViewBounds { get; private set; }
        public void SetAdjustViewBounds(bool adjust) => AdjustViewBounds = adjust;
        public sealed partial class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static readonly ScaleType Center = new ScaleType("center"), CenterCrop = new ScaleType("centerCrop"), CenterInside = new ScaleType("centerInside"),
                FitCenter = new ScaleType("fitCenter"), FitXy = new ScaleType("fitXY"), Matrix = new ScaleType("matrix");
            public override string ToString() => name;
        }
        public override string ToString() => base.ToString() + (Drawable != null ? " <" + Drawable + ">" : "");
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        int progress;
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        public virtual int Progress { get => progress; set => SetProgress(value, false); }
        public virtual void SetProgress(int value, bool animate)
        {
            value = System.Math.Clamp(value, 0, Max);
            if (value == progress) return;
            progress = value;
            OnProgressChanged(value);
        }
        internal virtual void OnProgressChanged(int value) { }
        public override string ToString() => base.ToString() + " " + Progress + "/" + Max;
    }

    /// <summary>A seek bar: setting Progress raises ProgressChanged and the listener.</summary>
    public partial class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        IOnSeekBarChangeListener listener;
        public int ThumbOffset { get; set; }
        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) => listener = l;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        internal bool FromUser;
        internal override void OnProgressChanged(int value)
        {
            listener?.OnProgressChanged(this, value, FromUser);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, FromUser));
        }
        public partial interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }
        public partial class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
        /// <summary>A user's drag to the given progress.</summary>
        public void Seek(int value)
        {
            listener?.OnStartTrackingTouch(this);
            FromUser = true;
            try { Progress = value; } finally { FromUser = false; }
            listener?.OnStopTrackingTouch(this);
        }
    }

    /// <summary>A date picker: the date kept, DateChanged raised on change.</summary>
    public partial class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        System.DateTime date = System.DateTime.Today;
        /// <summary>
        /// MinDate and MaxDate are only stored, and UpdateDate does not keep the date within them
        /// as Android does.
        /// </summary>
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        public System.DateTime DateTime { get => date; set => UpdateDate(value.Year, value.Month - 1, value.Day); }
        public int Year => date.Year;
        public int Month => date.Month - 1;
        public int DayOfMonth => date.Day;
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var d = new System.DateTime(year, month + 1, dayOfMonth);
            if (d == date) return;
            date = d;
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth));
        }
        public event EventHandler<DateChangedEventArgs> DateChanged;
        public partial class DateChangedEventArgs : EventArgs
        {
            public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }
        public override string ToString() => base.ToString() + " " + date.ToString("yyyy-MM-dd");
    }

    /// <summary>A time picker: hour and minute kept, TimeChanged and the listener raised on change.</summary>
    public partial class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        int hour = System.DateTime.Now.Hour, minute = System.DateTime.Now.Minute;
        IOnTimeChangedListener listener;
        public bool Is24HourView { get; private set; }
        public void SetIs24HourView(Java.Lang.Boolean is24) => Is24HourView = is24.BooleanValue();
        public int Hour { get => hour; set => Set(value, minute); }
        public int Minute { get => minute; set => Set(hour, value); }
        public void SetOnTimeChangedListener(IOnTimeChangedListener l) => listener = l;
        void Set(int h, int m)
        {
            if (h == hour && m == minute) return;
            hour = h; minute = m;
            listener?.OnTimeChanged(this, h, m);
            TimeChanged?.Invoke(this, new TimeChangedEventArgs(this, h, m));
        }
        public event EventHandler<TimeChangedEventArgs> TimeChanged;
        public partial interface IOnTimeChangedListener : IJavaObject { void OnTimeChanged(TimePicker view, int hourOfDay, int minute); }
        public partial class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }
            public TimePicker View { get; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
        public override string ToString() => base.ToString() + $" {hour:00}:{minute:00}";
    }

    /// <summary>A short message shown at the bottom of the screen; the device keeps the last one.</summary>
    public partial class Toast : Java.Lang.Object
    {
        public Toast(Context context) { Context = context; }
        public Context Context { get; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public string Text { get; private set; }
        public GravityFlags Gravity { get; private set; }
        public void SetText(string s) => Text = s;
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.Resources.GetString(resId), duration);
        public void Show() => ActivityThread.ShowToast(this);
        /// <summary>
        /// This has an empty body, so a shown toast stays as it is, while Android hides it.
        /// </summary>
        public void Cancel() { }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, NumberFlagSigned = 4096, NumberFlagDecimal = 8192,
        TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextVariationEmailAddress = 32, NumberVariationPassword = 16, TextFlagMultiLine = 131072,
    }
    public enum SpanTypes { ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18 }
    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public partial interface ISpanned : ICharSequence { }
    public partial interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); }
    public partial interface IEditable : ICharSequence { }
    public partial interface INoCopySpan : IJavaObject { }
    public partial interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    /// <summary>Text with spans (kept, not drawn).</summary>
    public partial class SpannableString : Java.Lang.Object, ISpannable
    {
        public SpannableString(string source) { Value = source ?? ""; }
        public SpannableString(ICharSequence source) : this(source?.ToString()) { }
        public readonly List<(Java.Lang.Object What, int Start, int End)> Spans = new List<(Java.Lang.Object, int, int)>();
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));
        public int Length() => ((string)Value).Length;
    }

    public partial class Editable : SpannableString, IEditable
    {
        public Editable(string source) : base(source) { }
    }

    public static partial class Html
    {
        /// <summary>The text of the HTML without its tags (links and styles are not drawn).</summary>
        public static ISpanned FromHtml(string source)
        {
            var text = System.Text.RegularExpressions.Regex.Replace(source ?? "", "<br\\s*/?>", "\n");
            text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "").Replace("&nbsp", " ").Replace(" ;", " ");
            return new SpannableString(System.Net.WebUtility.HtmlDecode(text));
        }
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);
    }

    public static partial class TextUtils
    {
        public static bool IsEmpty(string s) => string.IsNullOrEmpty(s);
        public static bool IsEmpty(ICharSequence s) => s == null || s.Length() == 0;
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(ICharSequence text, int start, int before, int after) { Text = text?.ToString() ?? ""; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
    public partial class BeforeTextChangedEventArgs : EventArgs
    {
        public BeforeTextChangedEventArgs(string text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
}

namespace Android.Text.Style
{
    public partial class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public Color ForegroundColor { get; }
    }
}

namespace Android.Text.Method
{
    public partial interface IMovementMethod : IJavaObject { }
    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static LinkMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Views
{
    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public enum Keycode { Back = 4, Enter = 66, Del = 67 }
}
