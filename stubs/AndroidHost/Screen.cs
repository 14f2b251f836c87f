// The screen print: the foreground activity's title and options menu, its visible views as an indented tree
// (type, #id, text or value; list rows through their adapters, one line a row; a data grid's columns and rows; a
// chart's series and points), then the open dialogs, and what happened since the last print: toasts, intents for other
// apps, receipts printed, crashes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public sealed partial class Device
    {
        /// <summary>The most rows printed for one list or grid.</summary>
        public int MaxPrintedRows { get; set; } = 50;
        int printedToasts, printedIntents, printedJobs = Solmevik.Fenvotro.Java.JavaPrintUtils.Printed.Count;

        /// <summary>The screen as text.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            MainThread.Invoke(() =>
            {
                var a = Activity;
                if (a == null) sb.AppendLine("== (no activity)");
                else
                {
                    sb.AppendLine("== " + a.Title + " (" + a.GetType().Name + ")");
                    var items = (a.OptionsMenu as OptionsMenu)?.Items.Where(i => i.IsVisible).Select(i => i.Title ?? i.ItemId.ToString()).ToList();
                    if (items?.Count > 0) sb.AppendLine("menu: " + string.Join(" | ", items));
                    for (int i = 0; i < (a.Content?.ChildCount ?? 0); i++) Tree(a.Content.GetChildAt(i), 0, sb);
                }
                foreach (var d in ActivityThread.Dialogs)
                {
                    sb.AppendLine("-- dialog" + (d.Title != null && d is not AlertDialog ? " \"" + d.Title + "\"" : ""));
                    for (int i = 0; i < (d.Content?.ChildCount ?? 0); i++) Tree(d.Content.GetChildAt(i), 1, sb);
                }
                foreach (var t in ActivityThread.Toasts.Skip(printedToasts)) sb.AppendLine("toast: " + t);
                printedToasts = ActivityThread.Toasts.Count;
                lock (ActivityThread.ExternalIntents)
                {
                    foreach (var i in ActivityThread.ExternalIntents.Skip(printedIntents)) sb.AppendLine("intent: " + Describe(i));
                    printedIntents = ActivityThread.ExternalIntents.Count;
                }
                var printed = Solmevik.Fenvotro.Java.JavaPrintUtils.Printed;
                lock (printed)
                {
                    foreach (var job in printed.Skip(printedJobs))
                        sb.AppendLine("printed on " + job.Printer + ": " + string.Join(" / ", job.Lines.Select(l => l.IsQrCode ? "[QR " + l.LineText + "]" : l.LineText?.Trim())));
                    printedJobs = printed.Count;
                }
            });
            foreach (var e in TakeErrors()) sb.AppendLine("! crash: " + e.GetType().Name + ": " + e.Message + At(e));
            return sb.ToString().TrimEnd();
        }

        static string Describe(Android.Content.Intent i)
        {
            var target = i.Extras?.Get(Android.Content.Intent.ExtraIntent) as Android.Content.Intent;
            return (i.Action ?? "").Replace("android.intent.action.", "") + (i.Data != null ? " " + i.Data : "") + (i.Type != null ? " " + i.Type : "")
                   + (target != null ? " [" + Describe(target) + "]" : "");
        }

        static string At(Exception e)
        {
            var frame = e.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(" in ") || l.Contains("SolmeVik"));
            return frame != null ? " (" + frame.Trim() + ")" : "";
        }

        void Tree(View view, int depth, StringBuilder sb)
        {
            if (view.Visibility != ViewStates.Visible) return;
            var line = Line(view);
            if (line != null) sb.Append(' ', depth * 2).AppendLine(line);
            int inner = line != null ? depth + 1 : depth;
            if (view is AdapterView list)
            {
                var checkedRows = view as AbsListView;
                for (int i = 0; i < list.ChildCount && i < MaxPrintedRows; i++)
                {
                    int position = view is Spinner s ? s.SelectedItemPosition : i;
                    var mark = checkedRows?.IsItemChecked(position) == true ? "*" : "";
                    sb.Append(' ', inner * 2).AppendLine("[" + position + "]" + mark + " " + RowText(list.GetChildAt(i)));
                }
                More(list.Count, inner, sb);
                return;
            }
            if (Grid(view, inner, sb)) return;
            if (Chart(view, inner, sb)) return;
            if (view is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) Tree(g.GetChildAt(i), inner, sb);
        }

        void More(int count, int depth, StringBuilder sb)
        {
            if (count > MaxPrintedRows) sb.Append(' ', depth * 2).AppendLine("... " + (count - MaxPrintedRows) + " more");
        }

        /// <summary>A row on one line: its visible views that have an id or a value.</summary>
        static string RowText(View row) =>
            string.Join(" · ", row.Descendants().Where(v => Shown(v, row)).Select(v => Line(v, true)).Where(l => l != null));

        static bool Shown(View v, View root)
        {
            for (var x = v; x != null; x = x.Parent as View)
            {
                if (x.Visibility != ViewStates.Visible) return false;
                if (x == root) return true;
            }
            return true;
        }

        /// <summary>One view: "Type #id "text" [x] ..." or null for an unnamed container or an empty view.</summary>
        static string Line(View v, bool inRow = false)
        {
            var id = ResourceTable.IdName(v.Id);
            var parts = new List<string>();
            string value = Value(v);
            if (value != null) parts.Add(value);
            if (v is AdapterView a && !(v is Spinner)) parts.Add("(" + a.Count + " items)");
            if (!v.Enabled) parts.Add("disabled");
            if (v.Selected) parts.Add("selected");
            if (id == null && parts.Count == 0) return null;
            if (inRow && id == null && value == null) return null;
            var head = inRow ? (id ?? v.GetType().Name) : v.GetType().Name + (id != null ? " #" + id : "");
            return parts.Count == 0 ? head : head + " " + string.Join(" ", parts);
        }

        static string Value(View v)
        {
            switch (v)
            {
                case CompoundButton c: return (c.Checked ? "[x]" : "[ ]") + (c.Text != "" ? " \"" + c.Text + "\"" : "");
                case EditText e when e.Text == "" && e.Hint != null: return "hint=\"" + e.Hint + "\"";
                case TextView t when (t.InputType & Android.Text.InputTypes.TextVariationPassword) == Android.Text.InputTypes.TextVariationPassword && t.Text != "":
                    return "\"" + new string('•', t.Text.Length) + "\"";
                case TextView t: return t.Text != "" || t is EditText ? "\"" + t.Text + "\"" : null;
                case ImageView i: return i.Drawable != null ? "<" + i.Drawable + ">" : null;
                case SeekBar s: return s.Progress + "/" + s.Max;
                case DatePicker d: return d.DateTime.ToString("yyyy-MM-dd");
                case TimePicker tp: return $"{tp.Hour:00}:{tp.Minute:00}";
            }
            var text = v.GetType().GetProperty("Text", typeof(string));
            if (text != null && v is not ViewGroup || text != null && v.GetType().GetProperty("DataSource") != null)
            {
                var s = text.GetValue(v) as string;
                return string.IsNullOrEmpty(s) ? null : "\"" + s + "\"";
            }
            return null;
        }

        /// <summary>A chart (a view with Series, each listing its DataPoints): a line a series, its label and its points.</summary>
        static bool Chart(View view, int depth, StringBuilder sb)
        {
            if (view.GetType().GetProperty("Series")?.GetValue(view) is not IEnumerable series) return false;
            string Prop(object o, string name) => o.GetType().GetProperty(name)?.GetValue(o)?.ToString();
            foreach (var s in series)
            {
                var points = (s.GetType().GetProperty("DataPoints")?.GetValue(s) as IEnumerable)?.Cast<object>().Select(p => Prop(p, "XValue") + "=" + Prop(p, "YValue"));
                sb.Append(' ', depth * 2).AppendLine("~ " + (Prop(s, "Label") ?? s.GetType().Name) + ": " + string.Join(", ", points ?? Enumerable.Empty<string>()));
            }
            return true;
        }

        /// <summary>A data grid (a view with Columns and View.Records): its header and its rows' cell texts.</summary>
        bool Grid(View view, int depth, StringBuilder sb)
        {
            var type = view.GetType();
            if (type.GetProperty("Columns")?.GetValue(view) is not IEnumerable columns) return false;
            var records = type.GetProperty("View")?.GetValue(view) is object gridView ? gridView.GetType().GetProperty("Records")?.GetValue(gridView) as IEnumerable : null;
            if (records == null) return false;
            var cols = columns.Cast<object>().Where(c => !(bool)(c.GetType().GetProperty("IsHidden")?.GetValue(c) ?? false)).ToList();
            string Prop(object o, string name) => o.GetType().GetProperty(name)?.GetValue(o)?.ToString();
            sb.Append(' ', depth * 2).AppendLine("| " + string.Join(" | ", cols.Select(c => Prop(c, "HeaderText") ?? Prop(c, "MappingName"))) + " |");
            var rows = records.Cast<object>().ToList();
            var selected = type.GetProperty("SelectedItem")?.GetValue(view);
            for (int i = 0; i < rows.Count && i < MaxPrintedRows; i++)
            {
                var data = rows[i].GetType().GetProperty("Data")?.GetValue(rows[i]) ?? rows[i];
                var cells = cols.Select(c => c.GetType().GetMethod("GetDisplayText", new[] { typeof(object) })?.Invoke(c, new[] { data }) as string);
                sb.Append(' ', depth * 2).AppendLine("[" + i + "]" + (data != null && Equals(data, selected) ? "*" : "") + " " + string.Join(" | ", cells));
            }
            More(rows.Count, depth, sb);
            if (type.GetMethod("GetTableSummaryTexts", System.Type.EmptyTypes)?.Invoke(view, null) is IEnumerable<string> summaries)
                foreach (var s in summaries) sb.Append(' ', depth * 2).AppendLine("Σ " + s);
            foreach (var child in (view as ViewGroup)?.Descendants().Skip(1).Where(c => c.Parent == view) ?? Enumerable.Empty<View>()) Tree(child, depth, sb);
            return true;
        }
    }
}
