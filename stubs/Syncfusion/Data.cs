// Stands in for Syncfusion.Data of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// the grid's record view, summary types and the custom-aggregate contract, plus the cell value reader the grid uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Syncfusion.Data
{
    public enum SummaryType { CountAggregate, Int32Aggregate, DoubleAggregate, CustomAggregate }
    /// <summary>Whether a column groups and a summary reads a cell's value or its displayed text (and when it is worked out).</summary>
    public enum DataReflectionMode { Default, Value, Display, Changes, Deferred, DisplayElements, CellValue, CollectionItems, AllRecords, InView, Unbound }

    /// <summary>A summary the code computes itself: the grid calls the action, then reads the property named in the format.</summary>
    public partial interface ISummaryAggregate
    {
        Action<IEnumerable, string, PropertyDescriptor> CalculateAggregateFunc();
    }

    public partial interface ISummaryColumn
    {
        string Name { get; set; }
        string MappingName { get; set; }
        string Format { get; set; }
        SummaryType SummaryType { get; set; }
        ISummaryAggregate CustomAggregate { get; set; }
    }

    public partial class RecordEntry
    {
        public RecordEntry(object data) { Data = data; }
        public object Data { get; }
    }

    public partial class RecordsList : List<RecordEntry>
    {
        public RecordsList(IEnumerable<RecordEntry> records) : base(records) { }
    }

    /// <summary>Reads a record's value by its property name, as the grid's cells do.</summary>
    public partial class PropertyAccessProvider
    {
        public object GetValue(object record, string propertyName) => DataValues.GetValue(record, propertyName);
    }

    public partial interface ICollectionViewAdv
    {
        PropertyAccessProvider GetPropertyAccessProvider();

        /// <summary>The records in the order shown (sorted by the grid's sort descriptions).</summary>
        RecordsList Records { get; }
        void Refresh();
    }

    /// <summary>Reads a cell value (a property path of an object, a column of a data row) and formats summaries.</summary>
    static partial class DataValues
    {
        public static object GetValue(object record, string path)
        {
            if (record == null || string.IsNullOrEmpty(path)) return null;
            if (record is DataRowView view) return view.Row.Table.Columns.Contains(path) ? Unwrap(view[path]) : null;
            if (record is DataRow row) return row.Table.Columns.Contains(path) ? Unwrap(row[path]) : null;
            if (record is IDictionary<string, object> map) return map.TryGetValue(path, out var v) ? v : null;
            object value = record;
            foreach (var part in path.Split('.'))
            {
                if (value == null) return null;
                var p = value.GetType().GetProperty(part);
                if (p == null || p.GetIndexParameters().Length > 0) return null;
                value = p.GetValue(value);
            }
            return value;
        }

        static object Unwrap(object v) => v is DBNull ? null : v;

        /// <summary>The items of an items source (a data table lists its rows).</summary>
        public static IEnumerable<object> Items(object source) =>
            source is DataTable table ? table.DefaultView.Cast<object>() :
            source is DataView dv ? dv.Cast<object>() :
            source is IEnumerable e && !(source is string) ? e.Cast<object>() : Enumerable.Empty<object>();

        public static string Format(object value, string format)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(format) && value is IFormattable f)
                return format.Contains("{0") ? string.Format(CultureInfo.CurrentCulture, format, value) : f.ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>A summary column's text: each {Key} or {Key:format} of its Format replaced by the aggregate.</summary>
        public static string Summary(ISummaryColumn column, object itemsSource)
        {
            var records = Items(itemsSource).ToList();
            return Regex.Replace(column.Format ?? string.Empty, @"\{(\w+)(?::([^}]*))?\}", m =>
            {
                var value = Aggregate(column, m.Groups[1].Value, records, itemsSource);
                return m.Groups[2].Success ? Format(value, m.Groups[2].Value) : Format(value, null);
            });
        }

        static object Aggregate(ISummaryColumn column, string key, List<object> records, object itemsSource)
        {
            if (column.SummaryType == SummaryType.CustomAggregate)
            {
                var aggregate = column.CustomAggregate;
                var pd = aggregate == null ? null : TypeDescriptor.GetProperties(aggregate)[key];
                if (pd == null) return null;
                aggregate.CalculateAggregateFunc()(itemsSource as IEnumerable ?? records, column.MappingName, pd);
                return pd.GetValue(aggregate);
            }
            var values = records.Select(r => GetValue(r, column.MappingName)).Where(v => v != null).ToList();
            if (key == "Count") return records.Count;
            if (column.SummaryType == SummaryType.CountAggregate) return null;
            var numbers = values.Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)).ToList();
            object result = key switch
            {
                "Sum" => numbers.Sum(),
                "Average" => numbers.Count == 0 ? 0d : numbers.Average(),
                "Max" => numbers.Count == 0 ? 0d : numbers.Max(),
                "Min" => numbers.Count == 0 ? 0d : numbers.Min(),
                _ => null
            };
            return result != null && column.SummaryType == SummaryType.Int32Aggregate ? Convert.ToInt32(result) : result;
        }
    }
}

namespace Syncfusion.GridCommon.ScrollAxis
{
    public partial struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex) { RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
    }
}

namespace Syncfusion.Data.Extensions
{
    public static partial class EnumerableExtensions
    {
        /// <summary>The items of a non-generic sequence as a list of T.</summary>
        public static List<T> ToList<T>(this IEnumerable source) => source.Cast<T>().ToList();
    }
}
