// The driver: loads an app on the Android stand-in, starts activities, performs the device's input (commands) on the
// UI thread, waits until the app is idle and prints the screen. The console host and the tests use it alike.
using System;
using System.Collections.Generic;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public sealed partial class Device : IDisposable
    {
        /// <summary>The app's assembly.</summary>
        public Assembly App { get; }
        /// <summary>"Idle": the UI queue quiet this long, no HTTP request in flight.</summary>
        public int QuietMillis { get; set; } = 150;
        /// <summary>The longest wait for idle after a command.</summary>
        public int TimeoutMillis { get; set; } = 15000;

        Device(Assembly app) { App = app; }

        /// <summary>Loads an app (a .dll path or an assembly name) with its libraries and creates its Application.</summary>
        public static Device Open(string app)
        {
            HttpWatch.Start();
            Assembly asm;
            if (File.Exists(app))
            {
                var dir = Path.GetDirectoryName(Path.GetFullPath(app));
                AssemblyLoadContext.Default.Resolving += (ctx, name) =>
                {
                    var file = Path.Combine(dir, name.Name + ".dll");
                    return File.Exists(file) ? ctx.LoadFromAssemblyPath(file) : null;
                };
                asm = AssemblyLoadContext.Default.LoadFromAssemblyPath(Path.GetFullPath(app));
            }
            else asm = Assembly.Load(app);
            return Open(asm);
        }

        public static Device Open(Assembly app)
        {
            HttpWatch.Start();
            // the app's personal folder (Environment.SpecialFolder.Personal): $HOME/Documents on Linux, only when it exists
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Documents"));
            LoadReferences(app, new HashSet<string>());
            ResourceTable.AppAssembly = app;
            var device = new Device(app);
            MainThread.Invoke(() =>
            {
                ActivityThread.Reset();
                var appType = Types(app).FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
                ActivityThread.Application = appType != null ? (Application)Activator.CreateInstance(appType) : new Application();
                ActivityThread.LauncherType = Types(app).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                ActivityThread.Application.OnCreate();
            });
            device.WaitIdle();
            device.TakeErrors();
            return device;
        }

        static void LoadReferences(Assembly asm, HashSet<string> seen)
        {
            foreach (var r in asm.GetReferencedAssemblies())
            {
                if (!seen.Add(r.Name) || r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard") continue;
                try { LoadReferences(Assembly.Load(r), seen); } catch (FileNotFoundException) { }
            }
        }

        static IEnumerable<Type> Types(Assembly asm)
        {
            try { return asm.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>Starts the MainLauncher activity and returns the screen.</summary>
        public string Launch()
        {
            if (ActivityThread.LauncherType == null) throw new InvalidOperationException("The app has no [Activity(MainLauncher = true)].");
            return Start(ActivityThread.LauncherType);
        }

        /// <summary>Starts an activity (like "am start") with string extras "key=value"; returns the screen.</summary>
        public string Start(string assemblyAndClass, params string[] extras)
        {
            var parts = assemblyAndClass.Split(';');
            var asm = parts.Length > 1 ? Assembly.Load(parts[0]) : App;
            var name = parts[parts.Length - 1];
            var type = asm.GetType(name) ?? Types(asm).FirstOrDefault(t => t.Name == name || t.FullName == name)
                       ?? throw new ArgumentException("No activity " + assemblyAndClass);
            return Start(type, extras.Select(e => e.Split('=', 2)).ToDictionary(p => p[0], p => (object)(p.Length > 1 ? p[1] : "")));
        }

        /// <summary>Starts an activity with extras (string, long, int, bool, double values); returns the screen.</summary>
        public string Start(Type activity, IDictionary<string, object> extras = null)
        {
            Run(() =>
            {
                var from = (Context)ActivityThread.Current ?? ActivityThread.Application;
                var intent = new Intent(from, activity);
                foreach (var e in extras ?? new Dictionary<string, object>())
                    switch (e.Value)
                    {
                        case long l: intent.PutExtra(e.Key, l); break;
                        case int i: intent.PutExtra(e.Key, i); break;
                        case bool b: intent.PutExtra(e.Key, b); break;
                        case double d: intent.PutExtra(e.Key, d); break;
                        default: intent.PutExtra(e.Key, e.Value?.ToString()); break;
                    }
                ActivityThread.StartActivity(from, intent, -1);
            });
            return Screen();
        }

        /// <summary>The foreground activity.</summary>
        public Activity Activity => ActivityThread.Current;
        /// <summary>The open dialogs, the top one last.</summary>
        public IReadOnlyList<Dialog> Dialogs => ActivityThread.Dialogs.ToList();
        /// <summary>The last toast's text.</summary>
        public string Toast => ActivityThread.LastToast;

        readonly List<Exception> errors = new List<Exception>();
        /// <summary>Exceptions thrown on the UI thread (crashes) not yet read.</summary>
        public List<Exception> TakeErrors()
        {
            lock (MainThread.Errors) { errors.AddRange(MainThread.Errors); MainThread.Errors.Clear(); }
            var list = errors.ToList();
            errors.Clear();
            return list;
        }

        /// <summary>Runs an action on the UI thread, then waits until the app is idle.</summary>
        public void Run(Action action)
        {
            Exception error = null;
            MainThread.Post(() => { try { action(); } catch (Exception e) { error = e; } });
            WaitIdle();
            if (error != null) throw new TargetInvocationException(error.Message, error);
        }

        public T Run<T>(Func<T> func)
        {
            T result = default;
            Run(() => { result = func(); });
            return result;
        }

        /// <summary>Waits until the UI queue is quiet and no HTTP request is in flight; false after the time limit.</summary>
        public bool WaitIdle(int? timeoutMillis = null) => MainThread.WaitIdle(QuietMillis, timeoutMillis ?? TimeoutMillis, () => HttpWatch.InFlight > 0);

        /// <summary>A view of the screen by "idName", "idName/row/idName..." (rows of a list, grid or recycler view) or a type name; the top dialog first.</summary>
        public View Find(string target) => Run(() => Locate(target));
        public T Find<T>(string target) where T : View => Find(target) as T;

        View Locate(string target)
        {
            var parts = target.Split('/');
            View view = null;
            foreach (var root in Roots())
                if ((view = ById(root, parts[0])) != null) break;
            for (int i = 1; view != null && i < parts.Length; i++)
            {
                if (int.TryParse(parts[i], out var row))
                    view = view is AdapterView a ? a.RowAt(row) : view is ViewGroup g ? g.GetChildAt(row) : null;
                else view = ById(view, parts[i]);
            }
            return view ?? throw new ArgumentException("No view " + target + " on the screen");
        }

        static View ById(View root, string name) =>
            root.Descendants().Where(v => v.IsShown).FirstOrDefault(v => ResourceTable.IdName(v.Id) == name)
            ?? root.Descendants().Where(v => v.IsShown).FirstOrDefault(v => v.GetType().Name == name);

        /// <summary>The roots input goes to: the open dialogs (top first), then the activity's content.</summary>
        IEnumerable<View> Roots()
        {
            foreach (var d in ActivityThread.Dialogs.AsEnumerable().Reverse()) if (d.Content != null) yield return d.Content;
            if (Activity?.Content != null) yield return Activity.Content;
        }

        /// <summary>Finishes the app's activities (a fresh device for the next test).</summary>
        public void Dispose()
        {
            try { MainThread.Invoke(ActivityThread.Reset); WaitIdle(2000); } catch (Exception) { }
        }
    }

    /// <summary>Counts HTTP requests in flight through the HttpClient diagnostic events.</summary>
    static class HttpWatch
    {
        static int inFlight, started;
        public static int InFlight => Volatile.Read(ref inFlight);

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 1) return;
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name != "HttpHandlerDiagnosticListener") return;
                listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                {
                    if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref inFlight);
                    else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref inFlight);
                }), name => name.StartsWith("System.Net.Http.HttpRequestOut"));
            }));
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> next;
            public Observer(Action<T> next) { this.next = next; }
            public void OnNext(T value) => next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
