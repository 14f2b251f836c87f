using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SolmeVik.FENVOTRO.Utils
{
    public static class DataSetUtils
    {
        /// <summary>
        /// Reads each row of the table into a new T, column by column into the property of the same name.
        /// </summary>
        public static List<T> DataTableToList<T>(DataTable table) where T : new()
        {
            // A null table gives an empty list, never null, so callers can always enumerate the
            // result.
            var list = new List<T>();
            if (table == null)
                return list;

            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (DataColumn column in table.Columns)
                {
                    // Columns match properties by exact, case-sensitive name. Columns with no
                    // writable property, and DBNull cells, are skipped, so those properties keep
                    // their defaults.
                    var property = typeof(T).GetProperty(column.ColumnName);
                    if (property == null || !property.CanWrite || row[column] == DBNull.Value)
                        continue;

                    // Nullable properties are converted to their underlying type. For example, an
                    // int cell into a long? property goes through Convert.ChangeType to long. A
                    // value that cannot convert, such as text into an int, throws.
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, type.IsInstanceOfType(row[column]) ? row[column] : Convert.ChangeType(row[column], type), null);
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Reads the tables of the data set into lists of the given types, keyed by the type's name: with byTableIndex the
        /// i-th table holds the i-th type, else the table named as the type. Each value is a List&lt;object&gt;.
        /// </summary>
        public static object ToList(List<Type> types, DataSet dataSet, bool byTableIndex)
        {
            var result = new Dictionary<string, object>();
            // The generic method is found by name and closed over each type at runtime, because
            // the types are only known as Type values.
            var toList = typeof(DataSetUtils).GetMethod(nameof(DataTableToList));
            for (int i = 0; i < types.Count; i++)
            {
                // A missing table gives null, either by name or by an index past the count.
                // DataTableToList turns that null into an empty list. Types that share a name
                // overwrite one another's entry.
                var table = byTableIndex ? (i < dataSet.Tables.Count ? dataSet.Tables[i] : null) : dataSet.Tables[types[i].Name];
                var list = (System.Collections.IEnumerable)toList.MakeGenericMethod(types[i]).Invoke(null, new object[] { table });
                result[types[i].Name] = list.Cast<object>().ToList();
            }
            return result;
        }

        /// <summary>
        /// A data set of one table per type, named as the type, with a column per property; the rows are the objects listed
        /// under the type's name.
        /// </summary>
        public static DataSet ToDataSet(this Dictionary<string, object> entities, List<Type> types)
        {
            var dataSet = new DataSet();
            foreach (var type in types)
            {
                var table = dataSet.Tables.Add(type.Name);
                // Indexer properties are left out because they hold no single value per row.
                // Column types unwrap Nullable because DataColumn does not accept Nullable types;
                // a null value is stored as DBNull.
                var properties = type.GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToList();
                foreach (var property in properties)
                    table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);

                // A type with no entry, or with a value that is not enumerable, still gets its
                // table, but with no rows. Row values are added in property order, which matches
                // the column order.
                if (!entities.TryGetValue(type.Name, out var list) || !(list is System.Collections.IEnumerable rows))
                    continue;
                foreach (var row in rows)
                    table.Rows.Add(properties.Select(p => p.GetValue(row, null) ?? DBNull.Value).ToArray());
            }
            return dataSet;
        }
    }
}
