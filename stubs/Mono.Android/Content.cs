// Stands in for Android.Content (Context, Intent, shared preferences, clipboard), Android.Content.Res and Android.Content.PM of Mono.Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Content.Res;
using Android.Content.PM;
using Newtonsoft.Json;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768 }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, GrantWriteUriPermission = 2, NoHistory = 0x40000000, SingleTop = 0x20000000,
        NewTask = 0x10000000, ClearTop = 0x04000000, ClearTask = 0x00008000, ReorderToFront = 0x00020000,
    }

    /// <summary>The app's environment: resources, package, files, system services and activity starts.</summary>
    public abstract partial class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater", ConnectivityService = "connectivity", TelephonyService = "phone",
            InputMethodService = "input_method", WindowService = "window", ActivityService = "activity", AudioService = "audio",
            BluetoothService = "bluetooth", VibratorService = "vibrator", ClipboardService = "clipboard", UsbService = "usb",
            WifiService = "wifi", LocationService = "location", DownloadService = "download";

        public virtual Resources Resources => Resources.Instance;
        public virtual string PackageName => ResourceTable.App?.PackageName ?? "app";
        public virtual Context ApplicationContext => Application.Context;
        public virtual PackageManager PackageManager => new PackageManager();
        public virtual ContentResolver ContentResolver => new ContentResolver();
        public virtual Android.Content.Res.AssetManager Assets => new Android.Content.Res.AssetManager();
        public virtual Java.IO.File FilesDir => Dir("files");
        public virtual Java.IO.File CacheDir => Dir("cache");
        public virtual Java.IO.File GetExternalFilesDir(string type) => Dir(type == null ? "external" : Path.Combine("external", type));
        Java.IO.File Dir(string sub)
        {
            var dir = Path.Combine(AppData.Root, sub);
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        public virtual void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        /// <summary>
        /// Names with no case here (audio, vibrator, bluetooth, usb, window, activity) give null.
        /// On Android they return their managers.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            LayoutInflaterService => new LayoutInflater(this),
            ConnectivityService => new Android.Net.ConnectivityManager(),
            TelephonyService => new Android.Telephony.TelephonyManager(),
            InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            ClipboardService => ClipboardManager.Instance,
            WifiService => new Android.Net.Wifi.WifiManager(),
            LocationService => new Android.Locations.LocationManager(),
            DownloadService => new Android.App.DownloadManager(),
            _ => null,
        };
        /// <summary>
        /// The mode is ignored. Each call opens a new object with its own cached values, whereas
        /// Android returns one shared instance per name. A value committed through one object is
        /// not seen by another that has already read the file.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
        public string GetString(int resId) => Resources.GetString(resId);
        /// <summary>
        /// defStyleAttr and defStyleRes are ignored, so only attributes written on the element are
        /// found. Android also resolves values from the theme and the default style.
        /// </summary>
        public virtual Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) =>
            new Android.Content.Res.TypedArray(set, attrs);
        public virtual Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new Android.Content.Res.TypedArray(set, attrs);
        /// <summary>
        /// Always Granted, unlike Android, where a dangerous permission the user has not granted
        /// gives Denied. Code behind a permission check therefore always runs here.
        /// </summary>
        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public Context BaseContext { get; private set; }
        protected void AttachBaseContext(Context context) { BaseContext = context; }
    }

    /// <summary>An intent: the activity (or action) to start and its extras.</summary>
    public partial class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionQuickView = "android.intent.action.QUICK_VIEW",
            ActionSend = "android.intent.action.SEND", ActionMain = "android.intent.action.MAIN", ActionDial = "android.intent.action.DIAL",
            ActionCall = "android.intent.action.CALL", ActionGetContent = "android.intent.action.GET_CONTENT", ActionPick = "android.intent.action.PICK",
            ActionChooser = "android.intent.action.CHOOSER", ActionSendto = "android.intent.action.SENDTO", ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT", ExtraText = "android.intent.extra.TEXT", ExtraIntent = "android.intent.extra.INTENT",
            ExtraTitle = "android.intent.extra.TITLE", ExtraStream = "android.intent.extra.STREAM", ExtraSubject = "android.intent.extra.SUBJECT";

        public Intent() { }
        public Intent(Context context, Type type) { ComponentType = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Intent other) { ComponentType = other.ComponentType; Action = other.Action; Data = other.Data; Flags = other.Flags; Type = other.Type; Extras = other.Extras == null ? null : new Bundle(other.Extras); }
        /// <summary>The activity class to start.</summary>
        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        Bundle Ext => Extras ??= new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetClass(Context context, Type type) { ComponentType = type; return this; }
        public Intent PutExtra(string name, string value) { Ext.PutString(name, value); return this; }
        public Intent PutExtra(string name, long value) { Ext.PutLong(name, value); return this; }
        public Intent PutExtra(string name, int value) { Ext.PutInt(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Ext.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { Ext.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { Ext.Put(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Ext.Put(name, value); return this; }
        public Intent PutExtras(Bundle extras) { Ext.PutAll(extras); return this; }
        public bool HasExtra(string name) => Extras?.ContainsKey(name) ?? false;
        public void RemoveExtra(string name) => Extras?.Remove(name);
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public long GetLongExtra(string name, long defaultValue) => Extras?.GetLong(name, defaultValue) ?? defaultValue;
        public int GetIntExtra(string name, int defaultValue) => Extras?.GetInt(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;
        public double GetDoubleExtra(string name, double defaultValue) => Extras?.GetDouble(name, defaultValue) ?? defaultValue;
        public string[] GetStringArrayExtra(string name) => Extras?.Get(name) as string[];
        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.Get(name) as Java.Lang.Object;
        public Java.Lang.Object[] GetParcelableArrayExtra(string name) => Extras?.Get(name) as Java.Lang.Object[];
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        public override string ToString() => "Intent { " + (ComponentType?.FullName ?? Action) + (Data != null ? " " + Data : "") + " }";
    }

    /// <summary>The device's clipboard.</summary>
    public partial class ClipboardManager : Java.Lang.Object
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();
        public ClipData PrimaryClip { get; set; }
    }

    public partial class ClipData : Java.Lang.Object
    {
        ClipData(string label, string text) { Label = label; Text = text; }
        public string Label { get; }
        public string Text { get; }
        public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Actions.Add(action); }
        public List<string> Actions { get; } = new List<string>();
        public void AddAction(string action) => Actions.Add(action);
    }

    public partial interface ISharedPreferences : Java.Lang.IJavaObject
    {
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
    }

    public partial interface ISharedPreferencesEditor : Java.Lang.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>Shared preferences kept as one JSON file per name in the app's data folder.</summary>
    partial class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string file;
        Dictionary<string, object> values, pending;
        SharedPreferences(string file) { this.file = file; }
        public static SharedPreferences Open(string name) => new SharedPreferences(Path.Combine(AppData.Dir("shared_prefs"), name + ".json"));
        Dictionary<string, object> Values => values ??= File.Exists(file)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) : new Dictionary<string, object>();
        /// <summary>
        /// A stored value of another type is converted here, so a string "5" read with GetInt gives
        /// 5. Android throws ClassCastException instead.
        /// </summary>
        T Get<T>(string key, T defValue) => Values.TryGetValue(key, out var v) && v != null ? (T)Convert.ChangeType(v, typeof(T)) : defValue;
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public bool Contains(string key) => Values.ContainsKey(key);
        public ISharedPreferencesEditor Edit() { pending = new Dictionary<string, object>(Values); return this; }
        ISharedPreferencesEditor Put(string key, object value) { pending[key] = value; return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
        public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
        public ISharedPreferencesEditor Remove(string key) { pending.Remove(key); return this; }
        /// <summary>
        /// This empties only what this editor holds so far, so puts made before Clear are lost. On
        /// Android, clear() is applied first at commit and puts made in the same editor survive it.
        /// </summary>
        public ISharedPreferencesEditor Clear() { pending.Clear(); return this; }
        public bool Commit() { values = pending; File.WriteAllText(file, JsonConvert.SerializeObject(values)); return true; }
        public void Apply() => Commit();
    }

    public partial class ContentResolver : Java.Lang.Object
    {
        public string GetType(Android.Net.Uri uri) => Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Path.GetExtension(uri.ToString()).TrimStart('.'));
        /// <summary>The content of a file: address, of a document of the device's storage (content://...externalstorage.documents/document/primary:path), or of a plain path.</summary>
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.Scheme == "file" ? uri.Path
            : uri.ToString().StartsWith("content://com.android.externalstorage.documents/") ? Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, System.Uri.UnescapeDataString(uri.Path).Split("primary:").Last())
            : uri.ToString());
        /// <summary>No content provider answers queries here, as with an address whose provider is not installed.</summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
    }
}

namespace Android.Database
{
    public partial interface ICursor : System.IDisposable
    {
        bool MoveToFirst();
        int GetColumnIndex(string columnName);
        bool IsNull(int columnIndex);
        string GetString(int columnIndex);
    }
}

namespace Android.Preferences
{
    public partial class PreferenceManager : Java.Lang.Object
    {
        /// <summary>The app's default preferences, "&lt;package&gt;_preferences", as on Android.</summary>
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) =>
            context.GetSharedPreferences(context.PackageName + "_preferences", Android.Content.FileCreationMode.Private);
    }
}

namespace Android.Content.Res
{
    /// <summary>The merged resources: ids by name, values from res/values XML, display metrics.</summary>
    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        public partial class NotFoundException : Java.Lang.Exception { public NotFoundException(string message) : base(message) { } }
        public partial class Theme : Java.Lang.Object { }
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.GetIdentifier(name, defType);
        public string GetResourceEntryName(int id) => ResourceTable.GetName(id)?.Name ?? throw new NotFoundException("Unable to find resource ID #0x" + id.ToString("x"));
        public string GetResourceName(int id) => ResourceTable.App?.PackageName + ":" + ResourceTable.GetName(id)?.Type + "/" + GetResourceEntryName(id);
        public string GetString(int id) => ResourceTable.GetValue(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        public string[] GetStringArray(int id) => ResourceTable.GetArray(id);
        public string GetText(int id) => GetString(id);
        public Android.Graphics.Color GetColor(int id) => GetColor(id, null);
        public Android.Graphics.Color GetColor(int id, Theme theme) =>
            Android.Graphics.Color.ParseColor(ResourceTable.GetValue(id) ?? throw new NotFoundException("Color resource ID #0x" + id.ToString("x")));
        public ColorStateList GetColorStateList(int id) => new ColorStateList(GetColor(id));
        public float GetDimension(int id) => Dimension.Parse(ResourceTable.GetValue(id), DisplayMetrics);
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        public bool GetBoolean(int id) => bool.Parse(ResourceTable.GetValue(id));
        public int GetInteger(int id) => int.Parse(ResourceTable.GetValue(id));
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => GetDrawable(id, null);
        /// <summary>A drawable of the kind its resource declares: a colour, an &lt;animation-list&gt;, a &lt;shape&gt;, else a plain image.</summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme)
        {
            var n = ResourceTable.GetName(id) ?? throw new NotFoundException("Drawable resource ID #0x" + id.ToString("x"));
            if (n.Type == "color" || ResourceTable.GetValue("drawable", n.Name) is string c && c.StartsWith("#"))
                return new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor(ResourceTable.GetValue(n.Type, n.Name))) { ResourceId = id };
            string root = null;
            try { root = ResourceTable.OpenXml(id, out _).Root.Name.LocalName; } catch (NotFoundException) { }
            Android.Graphics.Drawables.Drawable d = root switch
            {
                "animation-list" => new Android.Graphics.Drawables.AnimationDrawable(),
                "shape" => new Android.Graphics.Drawables.GradientDrawable(),
                _ => new Android.Graphics.Drawables.Drawable(),
            };
            d.ResourceId = id;
            return d;
        }
    }

    static partial class Dimension
    {
        public static float Parse(string value, Android.Util.DisplayMetrics m)
        {
            if (string.IsNullOrEmpty(value)) return 0;
            var unit = new string(value.SkipWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float n = float.Parse(value.Substring(0, value.Length - unit.Length), System.Globalization.CultureInfo.InvariantCulture);
            return unit switch { "dp" or "dip" => n * m.Density, "sp" => n * m.ScaledDensity, _ => n };
        }
    }

    public partial class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(Android.Graphics.Color color) { DefaultColor = color; }
        public Android.Graphics.Color DefaultColor { get; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(color);
    }

    public partial class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    /// <summary>Styled attributes of a layout element, in the order of the styleable's attribute ids.</summary>
    public partial class TypedArray : Java.Lang.Object
    {
        readonly string[] values;
        public TypedArray(Android.Util.IAttributeSet set, int[] attrs)
        {
            values = attrs.Select(id =>
            {
                var name = ResourceTable.GetName(id)?.Name;
                return name == null || set is not XmlAttributeSet x ? null : x.Get(name);
            }).ToArray();
        }
        public int Length() => values.Length;
        public bool HasValue(int index) => values[index] != null;
        public bool GetBoolean(int index, bool defValue) => values[index] == null ? defValue : bool.Parse(values[index]);
        public string GetString(int index) => values[index];
        public int GetInt(int index, int defValue) => values[index] == null ? defValue : int.Parse(values[index]);
        public void Recycle() { }
    }

    public partial class AssetManager : Java.Lang.Object
    {
        /// <summary>Opens an asset embedded as "assets/<path>" in one of the loaded packages.</summary>
        public Stream Open(string path)
        {
            foreach (var p in ResourceTable.Packages)
            {
                var s = p.Assembly.GetManifestResourceStream("assets/" + path);
                if (s != null) return s;
            }
            throw new Java.IO.IOException(path);
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, FullSensor = 10 }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public long LongVersionCode { get; set; } = 1;
    }

    public partial class PackageManager : Java.Lang.Object
    {
        public partial class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string m) : base(m) { } }
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var p = ResourceTable.Packages.FirstOrDefault(x => x.PackageName == packageName) ?? throw new NameNotFoundException(packageName);
            // LongVersionCode is never set, so it stays 1. Android reports the manifest's version
            // code.
            return new PackageInfo { PackageName = packageName, VersionName = p.VersionName ?? "1.0" };
        }
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, (int)flags);
        /// <summary>Only the app itself is installed on the device.</summary>
        public Intent GetLaunchIntentForPackage(string packageName) =>
            packageName == ResourceTable.App?.PackageName && ActivityThread.LauncherType != null ? new Intent(Application.Context, ActivityThread.LauncherType) : null;
    }
    [Flags] public enum PackageInfoFlags { Activities = 1 }
}
