// Stands in for Android.Runtime / Android.Util of Mono.Android, plus the stand-in's own plumbing (Android.StandIn):
// the one UI thread with its message queue, and the merged resource table built from every loaded assembly's Resource class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public partial class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public partial class GeneratedEnumAttribute : Attribute { }

    /// <summary>Updates library resource ids at start; the ids here are final, so there is nothing to update.</summary>
    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static partial class Extensions
    {
        public static T JavaCast<T>(this Java.Lang.IJavaObject instance) where T : class => instance as T;
    }
}

namespace Android.Util
{
    /// <summary>The attributes of one element of a layout XML file.</summary>
    public partial interface IAttributeSet : Java.Lang.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    public partial class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 2.75f;
        public float ScaledDensity { get; set; } = 2.75f;
        public int DensityDpi { get; set; } = 440;
    }

    public static partial class Log
    {
        public static int Debug(string tag, string msg) { Console.Error.WriteLine(tag + ": " + msg); return 0; }
        public static int Error(string tag, string msg) => Debug(tag, msg);
        public static int Info(string tag, string msg) => Debug(tag, msg);
        public static int Warn(string tag, string msg) => Debug(tag, msg);
    }

    [Flags] public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2 }

    public static partial class Base64
    {
        public static byte[] Decode(string str, Base64Flags flags) => Convert.FromBase64String(str);
        public static string EncodeToString(byte[] input, Base64Flags flags) => Convert.ToBase64String(input);
    }
}

namespace Android.StandIn
{
    /// <summary>The device's one UI thread: a message queue (with delayed messages) served by a dedicated thread.</summary>
    public static partial class MainThread
    {
        sealed class Message { public long Due; public long Seq; public Action Action; public object Token; }
        static readonly object gate = new object();
        static readonly List<Message> queue = new List<Message>();
        static long seq;
        static int running;
        static long lastWork = Environment.TickCount64;
        static Thread thread;
        /// <summary>Exceptions thrown by UI work (an app crash on a phone); the host prints and clears them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static SynchronizationContext Context { get; } = new UiSynchronizationContext();
        public static bool IsCurrent => Thread.CurrentThread == thread;

        static void EnsureStarted()
        {
            lock (gate)
            {
                if (thread != null) return;
                thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                thread.Start();
            }
        }

        public static void Post(Action action, long delayMillis = 0, object token = null)
        {
            EnsureStarted();
            lock (gate)
            {
                queue.Add(new Message { Due = Environment.TickCount64 + Math.Max(0, delayMillis), Seq = ++seq, Action = action, Token = token });
                lastWork = Environment.TickCount64;
                Monitor.PulseAll(gate);
            }
        }

        public static void RemoveCallbacks(object token)
        {
            lock (gate) queue.RemoveAll(m => m.Token != null && Equals(m.Token, token));
        }

        /// <summary>Runs the action on the UI thread and waits for it (inline when already there).</summary>
        public static void Invoke(Action action)
        {
            if (IsCurrent) { action(); return; }
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) throw new TargetInvocationException(error.Message, error);
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            while (true)
            {
                Message next;
                lock (gate)
                {
                    while (true)
                    {
                        long now = Environment.TickCount64;
                        next = queue.OrderBy(m => m.Due).ThenBy(m => m.Seq).FirstOrDefault();
                        if (next != null && next.Due <= now) { queue.Remove(next); running = 1; break; }
                        Monitor.Wait(gate, next == null ? 1000 : (int)Math.Min(1000, next.Due - now));
                    }
                }
                try { next.Action(); }
                catch (Exception e) { lock (Errors) Errors.Add(e); }
                finally { lock (gate) { running = 0; lastWork = Environment.TickCount64; } }
            }
        }

        /// <summary>True when nothing runs on the UI thread, nothing is due within the quiet period, and the queue was last busy longer ago than it.</summary>
        public static bool IsQuiet(int quietMillis)
        {
            lock (gate)
            {
                long now = Environment.TickCount64;
                return running == 0 && now - lastWork >= quietMillis && !queue.Any(m => m.Due <= now + quietMillis);
            }
        }

        /// <summary>Waits until the UI queue has been quiet for quietMillis, no young async void operation runs and busy() is false, at most timeoutMillis; false on timeout.</summary>
        public static bool WaitIdle(int quietMillis, int timeoutMillis, Func<bool> busy = null)
        {
            EnsureStarted();
            if (IsCurrent) throw new InvalidOperationException("WaitIdle on the UI thread");
            long end = Environment.TickCount64 + timeoutMillis;
            while (Environment.TickCount64 < end)
            {
                if (IsQuiet(quietMillis) && !Operating() && !(busy?.Invoke() ?? false)) return true;
                Thread.Sleep(10);
            }
            return false;
        }

        // async void methods (event handlers) started on the UI thread and not yet finished, by start time.
        static readonly List<long> operations = new List<long>();
        /// <summary>An unfinished async void operation younger than this keeps the app busy; older ones count as background loops.</summary>
        public static int OperationMillis { get; set; } = 3000;
        static bool Operating() { lock (operations) return operations.Any(t => Environment.TickCount64 - t < OperationMillis); }

        sealed class UiSynchronizationContext : SynchronizationContext
        {
            public override void OperationStarted() { lock (operations) operations.Add(Environment.TickCount64); }
            public override void OperationCompleted() { lock (operations) if (operations.Count > 0) operations.RemoveAt(operations.Count - 1); }
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    /// <summary>
    /// The merged resource table: every loaded assembly's generated Resource class (ids, layouts, ...), its embedded
    /// res/ XML files and manifest. Ids compare by (type, name), as one merged R does on a phone.
    /// </summary>
    public static partial class ResourceTable
    {
        public sealed class Package
        {
            public Assembly Assembly;
            public Type Resource;
            public string PackageName, Label, VersionName;
            public readonly Dictionary<(string, string), int> Ids = new Dictionary<(string, string), int>();
            public Dictionary<(string, string), string> values;
        }

        static readonly Dictionary<string, string> typeNames = new Dictionary<string, string>
        {
            ["Id"] = "id", ["Layout"] = "layout", ["Drawable"] = "drawable", ["String"] = "string", ["Color"] = "color",
            ["Style"] = "style", ["Mipmap"] = "mipmap", ["Array"] = "array", ["Attribute"] = "attr", ["Dimension"] = "dimen",
            ["Boolean"] = "bool", ["Integer"] = "integer", ["Animation"] = "anim", ["Xml"] = "xml", ["Raw"] = "raw",
            ["Menu"] = "menu", ["Font"] = "font", ["Plurals"] = "plurals", ["Animator"] = "animator", ["Interpolator"] = "interpolator",
        };
        static readonly object gate = new object();
        static readonly List<Package> packages = new List<Package>();
        static readonly HashSet<Assembly> seen = new HashSet<Assembly>();
        static readonly Dictionary<int, (string Type, string Name, Package Package)> byId = new Dictionary<int, (string, string, Package)>();
        /// <summary>The app's own package (its manifest and Resource class win name look-ups); set by the host.</summary>
        public static Assembly AppAssembly { get; set; }

        public static IReadOnlyList<Package> Packages { get { Refresh(); return packages; } }

        static void Refresh()
        {
            lock (gate)
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!seen.Add(asm) || asm.IsDynamic) continue;
                    var name = asm.GetName().Name;
                    var resource = asm.GetType(name + ".Resource", false);
                    bool hasManifest = asm.GetManifestResourceNames().Contains("AndroidManifest.xml");
                    if (resource == null && !hasManifest && name != "Mono.Android") continue;
                    var p = new Package { Assembly = asm, Resource = resource };
                    if (name == "Mono.Android") p.Resource = typeof(Android.Resource);
                    if (hasManifest)
                    {
                        using var s = asm.GetManifestResourceStream("AndroidManifest.xml");
                        var root = XDocument.Load(s).Root;
                        XNamespace a = "http://schemas.android.com/apk/res/android";
                        p.PackageName = (string)root.Attribute("package");
                        p.VersionName = (string)root.Attribute(a + "versionName");
                        p.Label = (string)root.Element("application")?.Attribute(a + "label");
                    }
                    foreach (var nested in p.Resource?.GetNestedTypes() ?? Type.EmptyTypes)
                    {
                        if (!typeNames.TryGetValue(nested.Name, out var type)) continue;
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (f.FieldType != typeof(int)) continue;
                            int id = (int)f.GetValue(null);
                            var resName = f.Name;
                            p.Ids[(type, resName)] = id;
                            byId.TryAdd(id, (type, resName, p));
                        }
                    }
                    packages.Add(p);
                }
                packages.Sort((x, y) => Rank(x).CompareTo(Rank(y)));
            }
        }

        static int Rank(Package p) => p.Assembly == AppAssembly ? 0 : p.Assembly.GetName().Name == "Mono.Android" ? 2 : 1;

        /// <summary>The id of (type, name), the app's first, then the libraries'; 0 when no package has it.</summary>
        public static int GetIdentifier(string name, string type, Assembly prefer = null)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            int slash = name.IndexOf('/');
            if (slash > 0) { type = name.Substring(0, slash).TrimStart('@', '+'); name = name.Substring(slash + 1); }
            if (name.StartsWith("android:")) { name = name.Substring(8); prefer = typeof(Android.Resource).Assembly; }
            name = name.Replace('.', '_');
            var list = Packages;
            lock (gate)
            {
                var own = list.FirstOrDefault(p => p.Assembly == prefer);
                if (own != null && own.Ids.TryGetValue((type, name), out var id)) return id;
                foreach (var p in list)
                    if (p.Ids.TryGetValue((type, name), out id)) return id;
            }
            return 0;
        }

        /// <summary>(type, name) of an id, or null.</summary>
        public static (string Type, string Name)? GetName(int id)
        {
            Refresh();
            lock (gate) return byId.TryGetValue(id, out var e) ? (e.Type, e.Name) : ((string, string)?)null;
        }

        static Package Owner(int id) { Refresh(); lock (gate) return byId.TryGetValue(id, out var e) ? e.Package : null; }

        /// <summary>Whether two ids name the same resource (the same id, or the same type and name in any package).</summary>
        public static bool SameId(int a, int b)
        {
            if (a == b) return true;
            if (a == 0 || b == 0 || a == -1 || b == -1) return false;
            var x = GetName(a);
            return x != null && x.Equals(GetName(b));
        }

        public static string IdName(int id) => GetName(id)?.Name;

        /// <summary>An embedded res/ file (e.g. "layout/main.xml") for an id, looked up by its name (any case, as the file may keep
        /// the capitals the Resource class keeps) in its own package first.</summary>
        public static XDocument OpenXml(int id, out Assembly from)
        {
            from = null;
            var n = GetName(id) ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            var owner = Owner(id);
            foreach (var p in Packages.OrderBy(p => p == owner ? 0 : 1))
            {
                var file = p.Assembly.GetManifestResourceNames().FirstOrDefault(r =>
                    r.StartsWith("res/" + n.Type, StringComparison.Ordinal) && r.EndsWith("/" + n.Name + ".xml", StringComparison.OrdinalIgnoreCase));
                if (file == null) continue;
                from = p.Assembly;
                using var s = p.Assembly.GetManifestResourceStream(file);
                return XDocument.Load(s);
            }
            throw new Android.Content.Res.Resources.NotFoundException("File res/" + n.Type + "/" + n.Name + ".xml not found");
        }

        /// <summary>A value from the res/values XML of the packages (app first): "string", "color", "dimen", "bool", "integer".</summary>
        public static string GetValue(string type, string name)
        {
            foreach (var p in Packages)
            {
                lock (gate) p.values ??= LoadValues(p.Assembly);
                if (p.values.TryGetValue((type, name), out var v))
                    return v.StartsWith("@") && v.Contains('/') ? GetValue(v.Substring(1, v.IndexOf('/') - 1), v.Substring(v.IndexOf('/') + 1)) : v;
            }
            return null;
        }

        public static string GetValue(int id)
        {
            var n = GetName(id);
            return n == null ? null : GetValue(n.Value.Type, n.Value.Name);
        }

        /// <summary>The items of a string-array / array / integer-array.</summary>
        public static string[] GetArray(int id)
        {
            var n = GetName(id);
            var v = n == null ? null : GetValue("array", n.Value.Name);
            return v?.Split('\u0001') ?? throw new Android.Content.Res.Resources.NotFoundException("Array resource ID #0x" + id.ToString("x"));
        }

        static Dictionary<(string, string), string> LoadValues(Assembly asm)
        {
            var map = new Dictionary<(string, string), string>();
            foreach (var file in asm.GetManifestResourceNames().Where(r => r.StartsWith("res/values/", StringComparison.Ordinal) && r.EndsWith(".xml")))
            {
                using var s = asm.GetManifestResourceStream(file);
                foreach (var e in XDocument.Load(s).Root.Elements())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    var type = e.Name.LocalName switch { "item" => (string)e.Attribute("type"), "string-array" or "integer-array" => "array", var t => t };
                    map[(type, name.Replace('.', '_'))] = type == "array"
                        ? string.Join("\u0001", e.Elements("item").Select(i => Unescape(i.Value)))
                        : Unescape(e.Value);
                }
            }
            return map;
        }

        static string Unescape(string s) => s.Trim().Trim('"').Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");

        /// <summary>The app's package (from its embedded manifest).</summary>
        public static Package App => Packages.FirstOrDefault(p => p.Assembly == AppAssembly && p.PackageName != null)
                                     ?? Packages.FirstOrDefault(p => p.PackageName != null);
    }

    /// <summary>The attributes of one layout XML element, resolved against the resources when read as values.</summary>
    public partial class XmlAttributeSet : Java.Lang.Object, Android.Util.IAttributeSet
    {
        readonly List<XAttribute> attributes;
        public XmlAttributeSet(XElement element) { Element = element; attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        public XElement Element { get; }
        public int AttributeCount => attributes.Count;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) =>
            (string)(namespaceUri == null ? attributes.FirstOrDefault(a => a.Name.LocalName == name) : attributes.FirstOrDefault(a => a.Name == XName.Get(name, namespaceUri)));
        /// <summary>An attribute by local name, any namespace.</summary>
        public string Get(string name) => (string)attributes.FirstOrDefault(a => a.Name.LocalName == name);
    }
}
