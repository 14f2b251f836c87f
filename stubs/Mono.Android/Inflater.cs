// Stands in for Android's layout inflater and the framework's own resources (Android.Resource): builds views from the
// layout XML embedded in an assembly (res/layout/<name>.xml). Framework widgets are named by simple name, other views
// by full type name (matched without regard to case, so "android.support.v7.widget.CardView" finds the Support type).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>The framework's resource ids (android.R).</summary>
    public partial class Resource
    {
        public partial class Id
        {
            public const int Home = 0x0102002c, Content = 0x01020002, Text1 = 0x01020014, Text2 = 0x01020015, Title = 0x01020016,
                Message = 0x0102000b, Icon = 0x01020006, List = 0x0102000a, Empty = 0x01020004, Button1 = 0x01020019, Button2 = 0x0102001a, Button3 = 0x0102001b;
        }
        public partial class Layout
        {
            public const int SimpleListItem1 = 0x01090003, SimpleListItem2 = 0x01090004, SimpleSpinnerItem = 0x01090008,
                SimpleSpinnerDropDownItem = 0x01090009, SimpleListItemChecked = 0x01090010, SimpleListItemSingleChoice = 0x01090011, SimpleListItemMultipleChoice = 0x01090012;
        }
        public partial class Drawable
        {
            public const int IcMediaPause = 0x01080023, IcMediaPlay = 0x01080024, IcDelete = 0x0108003c, IcMenuSearch = 0x01080041, IcDialogAlert = 0x01080027, IcDialogInfo = 0x01080028;
        }
        public partial class Color
        {
            public const int White = 0x0106000b, Black = 0x0106000c, Transparent = 0x0106000d, DarkerGray = 0x01060000;
        }
        public partial class Style { public const int ThemeDeviceDefaultDialog = 0x01030128, ThemeTranslucentNoTitleBar = 0x0103000f; }
        public partial class Attribute { public const int SelectableItemBackground = 0x0101045c, ColorPrimary = 0x01010433, ColorAccent = 0x01010435; }
    }
}

namespace Android.StandIn
{
    public static partial class Inflater
    {
        static readonly object gate = new object();
        static Dictionary<string, Type> views;
        static int assemblyCount;
        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        public static View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot)
        {
            View view;
            // Framework layouts are built in code, not read from XML.
            if (resource >> 16 == 0x0109) view = Framework(context, resource);
            else
            {
                var doc = ResourceTable.OpenXml(resource, out var asm);
                if (doc.Root.Name.LocalName == "merge")
                {
                    if (root == null || !attachToRoot) throw new Android.Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                    foreach (var child in doc.Root.Elements()) AddChild(context, root, child, asm);
                    return root;
                }
                view = Create(context, doc.Root, asm, root);
            }
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        /// <summary>The framework's simple list/spinner rows: one TextView (text1).</summary>
        static View Framework(Context context, int resource)
        {
            // These give a CheckBox, unlike Android's layouts, which hold a CheckedTextView, and
            // the two-line layout gives only text1, with no text2.
            if (resource == Android.Resource.Layout.SimpleListItemChecked || resource == Android.Resource.Layout.SimpleListItemSingleChoice || resource == Android.Resource.Layout.SimpleListItemMultipleChoice)
                return new CheckBox(context) { Id = Android.Resource.Id.Text1 };
            return new TextView(context) { Id = Android.Resource.Id.Text1 };
        }

        static void AddChild(Context context, ViewGroup parent, XElement e, Assembly asm)
        {
            var name = e.Name.LocalName;
            // These elements are skipped, so fragments are not created and tags are not set,
            // unlike Android.
            if (name == "requestFocus" || name == "fragment" || name == "tag") return;
            if (name == "include")
            {
                var layout = (string)e.Attribute("layout");
                var included = Inflate(context, ResourceTable.GetIdentifier(layout, "layout", asm), parent, false);
                if (included == parent) return;
                var id = (string)e.Attribute(XName.Get("id", AndroidNs));
                // Only the id of an include is applied; layout_width, layout_height and visibility
                // on the include are ignored, unlike Android.
                if (id != null) included.Id = ResourceTable.GetIdentifier(id.Replace("+", ""), "id", asm);
                parent.AddView(included);
                return;
            }
            parent.AddView(Create(context, e, asm, parent));
        }

        static View Create(Context context, XElement e, Assembly asm, ViewGroup parent)
        {
            var name = e.Name.LocalName == "view" ? (string)e.Attribute("class") : e.Name.LocalName;
            var type = FindViewType(name) ?? throw new Android.Views.InflateException($"Binary XML file line #{((System.Xml.IXmlLineInfo)e).LineNumber}: Error inflating class {name}");
            var attrs = new XmlAttributeSet(e);
            View view;
            try
            {
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
                view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs }) : (View)Activator.CreateInstance(type, context);
            }
            catch (TargetInvocationException x)
            {
                throw new Android.Views.InflateException($"Binary XML file line #{((System.Xml.IXmlLineInfo)e).LineNumber}: Error inflating class {name}: {x.InnerException?.Message}");
            }
            Apply(view, attrs, asm, parent);
            if (view is ViewGroup g) foreach (var child in e.Elements()) AddChild(context, g, child, asm);
            return view;
        }

        /// <summary>Applies the layout attributes a phone applies: id, text, hint, visibility, orientation, enabled, checked, tag, images, colours, layout size.</summary>
        static void Apply(View view, XmlAttributeSet a, Assembly asm, ViewGroup parent)
        {
            string Attr(string n) => a.GetAttributeValue(AndroidNs, n);
            var id = Attr("id");
            if (id != null) view.Id = ResourceTable.GetIdentifier(id.Replace("+", ""), "id", asm);
            if (view is TextView t)
            {
                if (Attr("text") is string text) t.Text = Text(text);
                if (Attr("hint") is string hint) t.Hint = Text(hint);
                if (Attr("textColor") is string color && ColorOf(color) is Color c) t.SetTextColor(c);
                if (Attr("inputType") is string input && input.Contains("assword")) t.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                if (Attr("password") == "true") t.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            }
            switch (Attr("visibility")) { case "gone": view.Visibility = ViewStates.Gone; break; case "invisible": view.Visibility = ViewStates.Invisible; break; }
            if (view is LinearLayout l && Attr("orientation") is string o) l.Orientation = o == "vertical" ? Android.Widget.Orientation.Vertical : Android.Widget.Orientation.Horizontal;
            if (Attr("enabled") == "false") view.Enabled = false;
            if (view is CompoundButton cb && Attr("checked") == "true") cb.Checked = true;
            if (Attr("tag") is string tag) view.Tag = Text(tag);
            if (view is ImageView iv && Attr("src") is string src && src.StartsWith("@")) iv.SetImageResource(ResourceTable.GetIdentifier(src.Substring(1), "drawable", asm));
            if (Attr("background") is string bg)
                view.Background = ColorOf(bg) is Color bc ? new Android.Graphics.Drawables.ColorDrawable(bc)
                    : bg.StartsWith("@") ? view.Resources.GetDrawable(ResourceTable.GetIdentifier(bg.Substring(1), "drawable", asm)) : null;
            if (view is GridView gv && int.TryParse(Attr("numColumns"), out var cols)) gv.NumColumns = cols;
            if (view is AbsListView lv) lv.ChoiceMode = Attr("choiceMode") switch { "singleChoice" => ChoiceMode.Single, "multipleChoice" => ChoiceMode.Multiple, _ => lv.ChoiceMode };
            if (view is ProgressBar pb)
            {
                if (int.TryParse(Attr("max"), out var max)) pb.Max = max;
                if (int.TryParse(Attr("progress"), out var progress)) pb.Progress = progress;
            }
            // Without layout_width the view gets no layout parameters instead of failing as on
            // Android, and margins are never read.
            if (view.LayoutParameters == null && Attr("layout_width") is string w)
            {
                int width = Size(w, view), height = Size(Attr("layout_height") ?? "wrap_content", view);
                view.LayoutParameters = parent is LinearLayout
                    ? new LinearLayout.LayoutParams(width, height, float.TryParse(Attr("layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var wt) ? wt : 0)
                    : new ViewGroup.MarginLayoutParams(width, height);
            }
        }

        static int Size(string v, View view) => v switch
        {
            "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
            "wrap_content" => ViewGroup.LayoutParams.WrapContent,
            _ when v.StartsWith("@") => view.Resources.GetDimensionPixelSize(ResourceTable.GetIdentifier(v.Substring(1), "dimen")),
            _ => (int)Android.Content.Res.Dimension.Parse(v, view.Resources.DisplayMetrics),
        };

        static Color? ColorOf(string v)
        {
            if (v.StartsWith("#")) return Color.ParseColor(v);
            if (v.StartsWith("@color/") || v.StartsWith("@android:color/"))
            {
                var value = ResourceTable.GetValue("color", v.Substring(v.IndexOf('/') + 1));
                return value != null ? Color.ParseColor(value) : null;
            }
            return null;
        }

        /// <summary>A literal text, or the value of a @string/ reference.</summary>
        public static string Text(string v)
        {
            if (v == null) return null;
            if (v.StartsWith("@string/")) return ResourceTable.GetValue("string", v.Substring(8)) ?? v;
            return v.StartsWith("\\@") ? v.Substring(1) : v;
        }

        /// <summary>A view class by layout element name: simple names in Android.Widget/Views/Webkit, else the full name in any loaded assembly.</summary>
        public static Type FindViewType(string name)
        {
            lock (gate)
            {
                var asms = AppDomain.CurrentDomain.GetAssemblies();
                if (views == null || asms.Length != assemblyCount)
                {
                    assemblyCount = asms.Length;
                    views = new Dictionary<string, Type>();
                    foreach (var asm in asms.Where(x => !x.IsDynamic))
                    {
                        Type[] types;
                        try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException x) { types = x.Types.Where(t => t != null).ToArray(); }
                        foreach (var t in types)
                            if (typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && t.FullName != null)
                                views.TryAdd(t.FullName.Replace('+', '.').ToLowerInvariant(), t);
                    }
                }
                var key = name.ToLowerInvariant();
                if (!key.Contains('.')) return new[] { "android.widget.", "android.views.", "android.webkit." }.Select(p => views.GetValueOrDefault(p + key)).FirstOrDefault(t => t != null);
                return views.GetValueOrDefault(key) ?? (key.StartsWith("com.") ? views.GetValueOrDefault(key.Substring(4)) : null);
            }
        }
    }
}
