// Stands in for Android.App of Mono.Android: activities with their lifecycle and back stack (Android.StandIn.ActivityThread
// plays the system's part), the application object, dialogs and alert dialogs, pending intents, and the download
// service (a request's file is fetched at once into the external storage folder), the document picker (it picks the
// file queued in ActivityThread.NextDocument) and the camera (it takes the picture queued in ActivityThread.NextPhoto).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public Type ParentActivity { get; set; }
    }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
        public bool UsesCleartextTraffic { get; set; }
    }

    public partial class ActivityManager : Java.Lang.Object { }

    /// <summary>The application object; Application.Context is the running one.</summary>
    public partial class Application : ContextWrapper
    {
        public Application() : base(null) { }
        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(null) { }
        public static Context Context => ActivityThread.Application;
        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
    }

    /// <summary>A screen: content view, lifecycle callbacks, options menu, results and the back key.</summary>
    public partial class Activity : ContextThemeWrapper
    {
        public Activity() : base(Android.App.Application.Context) { Window = new Window(); } // the base context: the application's
        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : this() { }

        public Intent Intent { get; set; }
        string title;
        public string Title { get => title ?? Label(); set => title = value; }
        public Java.Lang.ICharSequence TitleFormatted { get => new Java.Lang.String(Title); set => title = value?.ToString(); }
        public void SetTitle(int resId) => Title = Resources.GetString(resId);
        public Window Window { get; }
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public override Context ApplicationContext => Application.Context;
        public Application Application => ActivityThread.Application;
        public bool IsDestroyed { get; internal set; }
        public bool IsFinishing { get; internal set; }
        public ScreenOrientation RequestedOrientation { get; set; }
        public View CurrentFocus => Content?.Descendants().FirstOrDefault(v => v.IsFocused);
        /// <summary>The content root (android:id/content) holding the content view.</summary>
        public FrameLayout Content { get; private set; }
        /// <summary>The options menu as last created.</summary>
        public IMenu OptionsMenu { get; internal set; }
        internal Activity ResultTo;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal int State;

        string Label()
        {
            var label = GetType().GetCustomAttributes(typeof(ActivityAttribute), false).OfType<ActivityAttribute>().FirstOrDefault()?.Label ?? ResourceTable.App?.Label;
            return label != null && label.StartsWith("@") ? ResourceTable.GetValue("string", label.Substring(label.IndexOf('/') + 1)) ?? label : label;
        }

        public virtual void SetContentView(int layoutResID)
        {
            EnsureContent().RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }
        public virtual void SetContentView(View view)
        {
            EnsureContent().RemoveAllViews();
            Content.AddView(view);
        }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams p) { view.LayoutParameters = p; SetContentView(view); }
        FrameLayout EnsureContent()
        {
            if (Content == null) { Content = new FrameLayout(this) { Id = Android.Resource.Id.Content }; Window.DecorView = Content; }
            return Content;
        }
        public View FindViewById(int id) => Content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void RunOnUiThread(Action action) { if (MainThread.IsCurrent) action(); else MainThread.Post(action); }
        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.StartActivity(this, intent, requestCode);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public void SetResult(Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() => ActivityThread.Finish(this);
        public void FinishAffinity() { foreach (var a in ActivityThread.Stack.ToList()) a.Finish(); }
        public virtual void OnBackPressed() => Finish();
        public void InvalidateOptionsMenu() => MainThread.Post(() => ActivityThread.CreateOptionsMenu(this));
        public virtual void RequestPermissions(string[] permissions, int requestCode) =>
            MainThread.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        protected virtual void OnNewIntent(Intent intent) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { OnBackPressed(); return true; } return false; }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnUserInteraction() { }
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        // Called by ActivityThread in the order a phone calls them.
        internal void PerformCreate() { State = 1; OnCreate(null); OnPostCreate(null); DispatchFragments(1); }
        internal void PerformStart() { State = 2; OnStart(); DispatchFragments(2); }
        internal void PerformRestart() { OnRestart(); }
        internal void PerformResume() { State = 3; OnResume(); DispatchFragments(3); OnPostResume(); }
        internal void PerformPause() { State = 4; DispatchFragments(4); OnPause(); }
        internal void PerformStop() { State = 5; DispatchFragments(5); OnStop(); }
        internal void PerformDestroy() { State = 6; DispatchFragments(6); OnDestroy(); IsDestroyed = true; }
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal virtual void DispatchFragments(int state) { }
        internal virtual void CreateFragmentMenus(IMenu menu) { }
        internal virtual bool FragmentItemSelected(IMenuItem item) => false;
        public override string ToString() => GetType().FullName;
    }

    public partial interface IDialogInterface : Java.Lang.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    /// <summary>A dialog window: shown dialogs are kept by the device until dismissed.</summary>
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; Window = new Window(); }
        public Dialog(Context context, int themeResId) : this(context) { }
        protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) : this(context) { Cancelable = cancelable; if (cancelHandler != null) CancelEvent += cancelHandler; }
        public Context Context { get; }
        public Window Window { get; }
        public Activity OwnerActivity { get => Context as Activity; set { } }
        public LayoutInflater LayoutInflater => new LayoutInflater(Context);
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public string Title { get; private set; }
        /// <summary>The dialog's content root.</summary>
        public FrameLayout Content { get; private set; }
        bool created;

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created) { created = true; OnCreate(null); }
            IsShowing = true;
            ActivityThread.Dialogs.Add(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            ActivityThread.Dialogs.Remove(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Hide() { IsShowing = false; ActivityThread.Dialogs.Remove(this); }
        public void Cancel() { CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        internal void Leak() { IsShowing = false; ActivityThread.Dialogs.Remove(this); }

        public void SetContentView(int layoutResID) { EnsureContent().RemoveAllViews(); LayoutInflater.Inflate(layoutResID, Content, true); }
        public void SetContentView(View view) { EnsureContent().RemoveAllViews(); Content.AddView(view); }
        FrameLayout EnsureContent()
        {
            if (Content == null) { Content = new FrameLayout(Context) { Id = Android.Resource.Id.Content }; Window.DecorView = Content; }
            return Content;
        }
        public View FindViewById(int id) => Content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public bool RequestWindowFeature(int featureId) => true;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public virtual void SetTitle(string title) => Title = title;
        public void SetTitle(int resId) => Title = Context.Resources.GetString(resId);
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener l) => DismissEvent += (s, e) => l.OnDismiss(this);
    }

    public partial interface IDialogInterfaceOnDismissListener : Java.Lang.IJavaObject { void OnDismiss(IDialogInterface dialog); }

    /// <summary>A dialog of a title, a message (or items or a custom view) and up to three buttons.</summary>
    public partial class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;
        protected AlertDialog(Context context) : base(context) { }
        public string Message { get; private set; }
        readonly List<(int Which, string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();
        string[] items;
        EventHandler<DialogClickEventArgs> itemsHandler;
        View customView;
        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => customView = view;
        public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler) => buttons.Add((which, text, handler));
        public Button GetButton(int which) => Content?.Descendants().OfType<Button>().FirstOrDefault(b => b.Tag?.ToString() == "button" + which);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (Title != null) root.AddView(new TextView(Context) { Text = Title, Id = Android.Resource.Id.Title });
            if (Message != null) root.AddView(new TextView(Context) { Text = Message, Id = Android.Resource.Id.Message });
            for (int i = 0; items != null && i < items.Length; i++)
            {
                int which = i;
                var row = new TextView(Context) { Text = items[i] };
                row.Click += (s, e) => { itemsHandler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); };
                root.AddView(row);
            }
            if (customView != null) root.AddView(customView);
            foreach (var b in buttons.OrderBy(b => b.Which == ButtonPositive ? 2 : b.Which == ButtonNegative ? 1 : 0))
            {
                var button = new Button(Context) { Text = b.Text, Tag = "button" + b.Which };
                var (which, handler) = (b.Which, b.Handler);
                button.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); };
                root.AddView(button);
            }
            SetContentView(root);
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder(Context context, int themeResId) : this(context) { }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetTitle(int resId) { dialog.SetTitle(resId); return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(int resId) { dialog.Message = dialog.Context.Resources.GetString(resId); return this; }
            public Builder SetIcon(int resId) => this;
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetView(View view) { dialog.customView = view; return this; }
            public Builder SetView(int layoutResId) { dialog.customView = dialog.LayoutInflater.Inflate(layoutResId, null); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(ButtonPositive, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(ButtonNegative, text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(ButtonNeutral, text, handler); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.items = items; dialog.itemsHandler = handler; return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { dialog.SetOnDismissListener(l); return this; }
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    /// <summary>A dialog with a DatePicker; its OK button reports the picked date.</summary>
    public partial class DatePickerDialog : AlertDialog
    {
        IOnDateSetListener listener;
        public DatePickerDialog(Context context) : this(context, (IOnDateSetListener)null, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day) { }
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : this(context, (IOnDateSetListener)null, year, monthOfYear, dayOfMonth) { DateSet += callBack; }
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetView(DatePicker);
            SetButton(ButtonNegative, "Cancel", null);
            SetButton(ButtonPositive, "OK", (s, e) =>
            {
                this.listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
                DateSet?.Invoke(this, new DateSetEventArgs(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
            });
        }
        public DatePicker DatePicker { get; }
        public event EventHandler<DateSetEventArgs> DateSet;
        public void SetOnDateSetListener(IOnDateSetListener l) => listener = l;
        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);
        public void UpdateDate(DateTime date) => DatePicker.DateTime = date;
        public partial interface IOnDateSetListener : Java.Lang.IJavaObject { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }
        public partial class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth) { View = view; Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    /// <summary>A dialog with a TimePicker; its OK button reports the picked time.</summary>
    public partial class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            TimePicker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            TimePicker.SetIs24HourView(new Java.Lang.Boolean(is24HourView));
            SetView(TimePicker);
            SetButton(ButtonNegative, "Cancel", null);
            SetButton(ButtonPositive, "OK", (s, e) =>
            {
                listener?.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute);
                TimeSet?.Invoke(this, new TimeSetEventArgs(TimePicker.Hour, TimePicker.Minute));
            });
        }
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : this(context, (IOnTimeSetListener)null, hourOfDay, minute, is24HourView) { TimeSet += callBack; }
        public TimePicker TimePicker { get; }
        public event EventHandler<TimeSetEventArgs> TimeSet;
        public void UpdateTime(int hourOfDay, int minuteOfHour) { TimePicker.Hour = hourOfDay; TimePicker.Minute = minuteOfHour; }
        public partial interface IOnTimeSetListener : Java.Lang.IJavaObject { void OnTimeSet(TimePicker view, int hourOfDay, int minute); }
        public partial class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}

namespace Android.Content
{
    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.App
{
    [Flags] public enum DownloadNetwork { Mobile = 1, Wifi = 2 }
    public enum DownloadVisibility { Visible = 0, VisibleNotifyCompleted = 1, Hidden = 2, VisibleNotifyOnlyCompletion = 3 }

    /// <summary>The download service: a request's file is fetched at once into the external storage folder it names; Downloads lists them.</summary>
    public partial class DownloadManager : Java.Lang.Object
    {
        public static readonly List<string> Downloads = new List<string>();
        public long Enqueue(Request request)
        {
            var path = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, request.Directory ?? "", request.FileName ?? request.Uri.Path.TrimStart('/').Replace('/', '_'));
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            using (var http = new System.Net.Http.HttpClient()) System.IO.File.WriteAllBytes(path, http.GetByteArrayAsync(request.Uri.ToString()).GetAwaiter().GetResult());
            lock (Downloads) { Downloads.Add(path); return Downloads.Count; }
        }

        public partial class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri) { Uri = uri; }
            public Android.Net.Uri Uri { get; }
            public string Title { get; private set; }
            public string Description { get; private set; }
            internal string Directory, FileName;
            public Request SetAllowedNetworkTypes(DownloadNetwork flags) => this;
            public Request SetAllowedOverRoaming(bool allowed) => this;
            public Request SetTitle(string title) { Title = title; return this; }
            public Request SetDescription(string description) { Description = description; return this; }
            public Request SetNotificationVisibility(DownloadVisibility visibility) => this;
            public Request SetDestinationInExternalPublicDir(string dirType, string subPath) { Directory = dirType; FileName = subPath?.TrimStart('/'); return this; }
        }
    }

    /// <summary>An intent handed to the system to start later (a notification's or a foreground dispatch's).</summary>
    public partial class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }
        public Intent Intent { get; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, int flags) => new PendingIntent(intent);
        public void Send() => Application.Context.StartActivity(Intent);
    }
}

namespace Android.Views
{
    public partial class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper(Context baseContext) : base(baseContext) { }
        public void SetTheme(int resid) { }
    }
}

namespace Android.StandIn
{
    /// <summary>
    /// The system's part: starts activities (on the UI thread, in a phone's callback order), keeps the back stack,
    /// delivers results, and keeps the shown dialogs, the last toast and the intents nothing on the device handles.
    /// </summary>
    public static partial class ActivityThread
    {
        public static readonly List<Android.App.Activity> Stack = new List<Android.App.Activity>();
        public static readonly List<Android.App.Dialog> Dialogs = new List<Android.App.Dialog>();
        /// <summary>Every toast shown (its text, or the texts of its custom view), in order.</summary>
        public static readonly List<string> Toasts = new List<string>();
        /// <summary>The last toast shown.</summary>
        public static string LastToast => Toasts.LastOrDefault();
        /// <summary>Intents for other apps (browser, viewer, chooser), in order.</summary>
        public static readonly List<Intent> ExternalIntents = new List<Intent>();
        static Android.App.Application application;
        public static Android.App.Application Application { get => application ??= new Android.App.Application(); set => application = value; }
        /// <summary>The MainLauncher activity type, when known.</summary>
        public static Type LauncherType { get; set; }
        public static Android.App.Activity Current => Stack.LastOrDefault(a => !a.IsFinishing);

        public static void ShowToast(Toast toast)
        {
            Toasts.Add(toast.Text ?? string.Join(" ", toast.View?.Descendants().OfType<TextView>().Select(t => t.Text).Where(t => t != "") ?? new string[0]));
        }

        /// <summary>
        /// The document picker's next choice: a file of this computer, which the next open-document request (for a result)
        /// puts in the device's Download folder and answers with its document address. Without one the request stays with
        /// the external intents, unanswered.
        /// </summary>
        public static string NextDocument { get; set; }

        /// <summary>
        /// The camera's next picture: a file of this computer, with which the next image-capture request (for a result)
        /// is answered, as the bitmap in its "data" extra. Without one the request stays with the external intents, unanswered.
        /// </summary>
        public static string NextPhoto { get; set; }

        public static void StartActivity(Context from, Intent intent, int requestCode)
        {
            var target = intent.Action == Intent.ActionChooser ? intent.GetParcelableExtra(Intent.ExtraIntent) as Intent : intent;
            if (intent.ComponentType == null && requestCode >= 0 && NextDocument != null && (target?.Action == Intent.ActionOpenDocument || target?.Action == Intent.ActionGetContent || target?.Action == Intent.ActionPick))
            {
                var name = "Download/" + System.IO.Path.GetFileName(NextDocument);
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "Download"));
                System.IO.File.Copy(NextDocument, System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, name), true);
                NextDocument = null;
                var picked = new Intent().SetData(Android.Net.Uri.Parse("content://com.android.externalstorage.documents/document/primary%3A" + Uri.EscapeDataString(name)));
                MainThread.Post(() => (from as Android.App.Activity)?.PerformActivityResult(requestCode, Android.App.Result.Ok, picked));
                return;
            }
            if (intent.ComponentType == null && requestCode >= 0 && NextPhoto != null && target?.Action == Android.Provider.MediaStore.ActionImageCapture)
            {
                var taken = new Intent().PutExtra("data", Android.Graphics.BitmapFactory.DecodeFile(NextPhoto));
                NextPhoto = null;
                MainThread.Post(() => (from as Android.App.Activity)?.PerformActivityResult(requestCode, Android.App.Result.Ok, taken));
                return;
            }
            if (intent.ComponentType == null) { lock (ExternalIntents) ExternalIntents.Add(intent); return; }
            MainThread.Post(() => Launch(from as Android.App.Activity, intent, requestCode));
        }

        static void Launch(Android.App.Activity caller, Intent intent, int requestCode)
        {
            var prev = Current;
            var type = intent.ComponentType;
            // SingleTop: the activity already on top takes the intent instead of a new one
            if ((intent.Flags & ActivityFlags.SingleTop) != 0 && prev != null && prev.GetType() == type) { prev.PerformNewIntent(intent); return; }
            var finish = new List<Android.App.Activity>();
            if ((intent.Flags & ActivityFlags.ClearTask) != 0) finish.AddRange(Stack);
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int i = Stack.FindIndex(a => a.GetType() == type && !a.IsFinishing);
                if (i >= 0) finish.AddRange(Stack.Skip(i));
            }
            var activity = (Android.App.Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            if (requestCode >= 0) { activity.ResultTo = caller ?? prev; activity.RequestCode = requestCode; }
            if (prev != null && prev.State == 3) prev.PerformPause();
            Stack.Add(activity);
            activity.PerformCreate();
            if (activity.IsFinishing)
            {
                // finished in OnCreate: destroyed at once with its dialogs (and the activities of a task it cleared)
                foreach (var a in finish.Prepend(activity)) { a.IsFinishing = true; Destroy(a); }
                if (!finish.Contains(prev)) Resume(prev);
                return;
            }
            activity.PerformStart();
            activity.PerformResume();
            CreateOptionsMenu(activity);
            if (prev != null && prev != activity && !prev.IsFinishing)
            {
                prev.PerformStop();
                if (IsNoHistory(prev) && !finish.Contains(prev)) finish.Add(prev);
            }
            foreach (var a in finish) { a.IsFinishing = true; Destroy(a); }
        }

        static bool IsNoHistory(Android.App.Activity a) =>
            a.GetType().GetCustomAttributes(typeof(Android.App.ActivityAttribute), false).OfType<Android.App.ActivityAttribute>().Any(x => x.NoHistory)
            || (a.Intent?.Flags & ActivityFlags.NoHistory) != 0;

        /// <summary>Finishes an activity: the one below comes back (with the result, when it asked for one).</summary>
        public static void Finish(Android.App.Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            MainThread.Post(() =>
            {
                if (activity.IsDestroyed || !Stack.Contains(activity)) return;
                if (activity.State == 3) activity.PerformPause();
                Stack.Remove(activity);
                var next = Current;
                if (activity.ResultTo != null && activity.ResultTo == next)
                    next.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                else if (activity.ResultTo != null && !activity.ResultTo.IsDestroyed)
                    activity.ResultTo.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                if (next != null && next.State != 3) { next.PerformRestart(); next.PerformStart(); next.PerformResume(); if (next.OptionsMenu == null) CreateOptionsMenu(next); }
                Destroy(activity);
            });
        }

        static void Resume(Android.App.Activity a)
        {
            if (a == null || a.State == 3) return;
            a.PerformRestart(); a.PerformStart(); a.PerformResume();
        }

        static void Destroy(Android.App.Activity a)
        {
            Stack.Remove(a);
            if (a.State == 3) a.PerformPause();
            if (a.State == 4) a.PerformStop();
            if (a.State != 6) a.PerformDestroy();
            foreach (var d in Dialogs.Where(d => d.Context == a).ToList()) d.Leak();
        }

        /// <summary>Creates the activity's options menu (the activity's items, then its fragments'); it is kept until the app invalidates it.</summary>
        public static void CreateOptionsMenu(Android.App.Activity a)
        {
            if (a.IsDestroyed) return;
            var menu = new OptionsMenu();
            if (a.OnCreateOptionsMenu(menu)) a.CreateFragmentMenus(menu);
            a.OnPrepareOptionsMenu(menu);
            a.OptionsMenu = menu;
        }

        /// <summary>Selects an options-menu item as a tap on it does: the activity first, then its fragments.</summary>
        public static bool SelectMenuItem(Android.App.Activity a, IMenuItem item) => a.OnOptionsItemSelected(item) || a.FragmentItemSelected(item);

        /// <summary>Finishes every activity and forgets dialogs, toasts and intents (a fresh device).</summary>
        public static void Reset()
        {
            foreach (var a in Stack.AsEnumerable().Reverse().ToList()) { try { a.IsFinishing = true; Destroy(a); } catch (Exception e) { lock (MainThread.Errors) MainThread.Errors.Add(e); } }
            Stack.Clear();
            Dialogs.Clear();
            Toasts.Clear();
            lock (ExternalIntents) ExternalIntents.Clear();
        }
    }

    /// <summary>The options menu: a list of items.</summary>
    public partial class OptionsMenu : Java.Lang.Object, IMenu
    {
        public readonly List<OptionsMenuItem> Items = new List<OptionsMenuItem>();
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new OptionsMenuItem(groupId, itemId, order, title);
            Items.Add(item);
            return item;
        }
        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => Add(groupId, itemId, order, title?.ToString());
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => Items[index];
        public int Size() => Items.Count;
        public void Clear() => Items.Clear();
        public void RemoveItem(int id) => Items.RemoveAll(i => i.ItemId == id);
        public bool HasVisibleItems => Items.Any(i => i.IsVisible);
    }

    public partial class OptionsMenuItem : Java.Lang.Object, IMenuItem
    {
        public OptionsMenuItem(int groupId, int itemId, int order, string title) { GroupId = groupId; ItemId = itemId; Order = order; Title = title; }
        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title { get; private set; }
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public Android.Graphics.Drawables.Drawable Icon { get; private set; }
        public ShowAsAction ShowAsAction { get; private set; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = new Android.Graphics.Drawables.Drawable { ResourceId = iconRes }; return this; }
        public IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon) { Icon = icon; return this; }
        public void SetShowAsAction(ShowAsAction actionEnum) => ShowAsAction = actionEnum;
        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum) { ShowAsAction = actionEnum; return this; }
        public override string ToString() => Title;
    }
}
