// Stands in for Android.OS of Mono.Android (Bundle, Handler/Looper on the one UI thread, Build, Environment),
// plus the app's data folder ($HOME/.solmevik/<package>/).
using System;
using System.Collections.Generic;
using System.IO;
using Android.StandIn;

namespace Android.OS
{
    /// <summary>A key/value bag of extras.</summary>
    public partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { PutAll(other); }
        public ICollection<string> KeySet() => map.Keys;
        public int Size() => map.Count;
        public bool IsEmpty => map.Count == 0;
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public void Remove(string key) => map.Remove(key);
        public void Clear() => map.Clear();
        public void PutAll(Bundle other) { if (other != null) foreach (var e in other.map) map[e.Key] = e.Value; }
        internal void Put(string key, object value) => map[key] = value;
        public object Get(string key) => map.TryGetValue(key, out var v) ? v : null;
        T Get<T>(string key, T defaultValue) => map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutDouble(string key, double value) => map[key] = value;
        public void PutFloat(string key, float value) => map[key] = value;
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public void PutBundle(string key, Bundle value) => map[key] = value;
        /// <summary>A string extra; a value given as text (e.g. "am start" extras) is read as the type asked for.</summary>
        public string GetString(string key) => map.TryGetValue(key, out var v) ? v as string ?? v?.ToString() : null;
        public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;
        /// <summary>
        /// Text values are parsed here, and a failed parse gives the default; Android returns the
        /// default for any value that is not an int.
        /// </summary>
        public int GetInt(string key, int defaultValue = 0) => map.TryGetValue(key, out var v) && v is string s && int.TryParse(s, out var n) ? n : Get(key, defaultValue);
        /// <summary>
        /// An int value is widened to long here; Android returns the default for it.
        /// </summary>
        public long GetLong(string key, long defaultValue = 0) => map.TryGetValue(key, out var v) && v is string s && long.TryParse(s, out var n) ? n : v is int i ? i : Get(key, defaultValue);
        public bool GetBoolean(string key, bool defaultValue = false) => map.TryGetValue(key, out var v) && v is string s && bool.TryParse(s, out var b) ? b : Get(key, defaultValue);
        public double GetDouble(string key, double defaultValue = 0) => map.TryGetValue(key, out var v) && v is string s && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : Get(key, defaultValue);
        public string[] GetStringArray(string key) => Get<string[]>(key, null);
        public Bundle GetBundle(string key) => Get<Bundle>(key, null);
    }

    /// <summary>The UI thread's message loop.</summary>
    public partial class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => MainThread.IsCurrent ? MainLooper : null;
        public static void Prepare() { }
        public Java.Lang.Thread Thread => null;
    }

    /// <summary>Posts work to the UI thread's queue, now or after a delay.</summary>
    public partial class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored, so all work goes to the one UI thread, unlike Android, which uses
        /// the given looper's thread.
        /// </summary>
        public Handler(Looper looper) { }
        public Handler(Action<Message> handler) { this.handler = handler; }
        readonly Action<Message> handler;
        public bool Post(Action action) { MainThread.Post(action, 0, this); return true; }
        public bool Post(Java.Lang.IRunnable r) { MainThread.Post(r.Run, 0, r); return true; }
        public bool PostDelayed(Action action, long delayMillis) { MainThread.Post(action, delayMillis, this); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { MainThread.Post(r.Run, delayMillis, r); return true; }
        public void RemoveCallbacks(Java.Lang.IRunnable r) => MainThread.RemoveCallbacks(r);
        /// <summary>
        /// The token is ignored, so this removes only work queued under this handler, and not
        /// runnables posted as IRunnable; Android removes all of the handler's work for a null
        /// token.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => MainThread.RemoveCallbacks(this);
        public bool SendMessage(Message msg) { MainThread.Post(() => HandleMessage(msg), 0, this); return true; }
        public bool SendEmptyMessage(int what) => SendMessage(new Message { What = what });
        public virtual void HandleMessage(Message msg) => handler?.Invoke(msg);
    }

    public partial class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public int Arg1 { get; set; }
        public int Arg2 { get; set; }
        public Java.Lang.Object Obj { get; set; }
    }

    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public static partial class Build
    {
        public static string Model => "StandIn";
        public static string Manufacturer => "SolmeVik";
        public static string Brand => "SolmeVik";
        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
            public static string Release => "11";
        }
    }

    public static partial class SystemClock
    {
        public static long UptimeMillis() => System.Environment.TickCount64;
        public static long ElapsedRealtime() => System.Environment.TickCount64;
    }

    public static partial class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(AppData.Dir("sdcard"));
        public static bool IsExternalStorageEmulated => true;
        public const string DirectoryDownloads = "Download", DirectoryPictures = "Pictures", DirectoryDocuments = "Documents";
    }
}

namespace Android.StandIn
{
    /// <summary>The app's data folder: $HOME/.solmevik/&lt;package&gt;/.</summary>
    public static partial class AppData
    {
        public static string Root => Dir(null);
        public static string Dir(string sub)
        {
            var home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            var dir = Path.Combine(home, ".solmevik", ResourceTable.App?.PackageName ?? "app");
            if (sub != null) dir = Path.Combine(dir, sub);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
