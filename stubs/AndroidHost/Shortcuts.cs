// The launcher's part for an app's static shortcuts: those the manifest names on the launcher activity (<meta-data
// android:name="android.app.shortcuts" android:resource="@xml/..."/>), each a <shortcut> with its label and <intent>;
// listed, and started as a launcher starts one (its intent, in a new task that replaces the app's).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.StandIn;

namespace AndroidHost
{
    public sealed partial class Device
    {
        /// <summary>A static shortcut: its id, short label, and its intent's action and activity (the Java name).</summary>
        public sealed record AppShortcut(string Id, string Label, string Action, string TargetClass);

        static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";

        /// <summary>The enabled static shortcuts of the app's launcher activity (none when its manifest names none).</summary>
        public List<AppShortcut> Shortcuts()
        {
            using var manifest = App.GetManifestResourceStream("AndroidManifest.xml");
            var launcher = ActivityThread.LauncherType == null ? null : JavaName(ActivityThread.LauncherType);
            var resource = manifest == null ? null : (string)XDocument.Load(manifest).Root.Element("application")?.Elements("activity")
                .FirstOrDefault(a => (string)a.Attribute(AndroidXml + "name") == launcher)?.Elements("meta-data")
                .FirstOrDefault(m => (string)m.Attribute(AndroidXml + "name") == "android.app.shortcuts")?.Attribute(AndroidXml + "resource");
            if (resource == null) return new List<AppShortcut>();
            var xml = ResourceTable.OpenXml(ResourceTable.GetIdentifier(resource, "xml", App), out _);
            string Value(XElement e, string name)
            {
                var v = (string)e?.Attribute(AndroidXml + name);
                return v != null && v.StartsWith("@string/") ? ResourceTable.GetValue("string", v.Substring(8)) : v;
            }
            return xml.Root.Elements("shortcut").Where(s => Value(s, "enabled") != "false")
                .Select(s => new AppShortcut(Value(s, "shortcutId"), Value(s, "shortcutShortLabel"), Value(s.Element("intent"), "action"),
                                             Value(s.Element("intent"), "targetClass")))
                .ToList();
        }

        /// <summary>Starts the shortcut as a launcher does: an intent with its action to its activity, as a new task (the app's
        /// activities finished); returns the screen.</summary>
        public string StartShortcut(string id)
        {
            var shortcut = Shortcuts().FirstOrDefault(s => s.Id == id) ?? throw new ArgumentException("no shortcut " + id);
            var type = Types(App).FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && JavaName(t) == shortcut.TargetClass)
                       ?? throw new ArgumentException("no activity " + shortcut.TargetClass);
            Run(() => ActivityThread.StartActivity(ActivityThread.Application,
                new Intent(ActivityThread.Application, type) { Action = shortcut.Action, Flags = ActivityFlags.NewTask | ActivityFlags.ClearTask }, -1));
            return Screen();
        }

        /// <summary>The shortcuts as the command lists them: id, label, action → activity.</summary>
        string ShortcutList()
        {
            var list = Shortcuts();
            return list.Count == 0 ? "no shortcuts" : string.Join("\n", list.Select(s => s.Id + " \"" + s.Label + "\" " + s.Action + " → " + s.TargetClass));
        }

        /// <summary>An activity's name in the manifest: its [Activity(Name)], else its type's full name.</summary>
        static string JavaName(Type activity) => activity.GetCustomAttribute<ActivityAttribute>()?.Name ?? activity.FullName;
    }
}
