using System;
using System.Collections.Generic;
using System.Data;

namespace SolmeVik.FENVOTRO.Utils
{
    public class DataSetUtils
    {
        /// <summary>
        /// Reads each row of the table into a new T, column by column into the property of the same name.
        /// </summary>
        public static List<T> DataTableToList<T>(DataTable table) where T : new()
        {
            var list = new List<T>();
            if (table == null)
                return list;

            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (DataColumn column in table.Columns)
                {
                    var property = typeof(T).GetProperty(column.ColumnName);
                    if (property == null || !property.CanWrite || row[column] == DBNull.Value)
                        continue;

                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, type.IsInstanceOfType(row[column]) ? row[column] : Convert.ChangeType(row[column], type), null);
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Reads the tables into lists of the given types, keyed by the type's name: table i into types[i] when byIndex,
        /// else the table named as the type.
        /// </summary>
        public static object ToList(List<Type> types, DataSet dataSet, bool byIndex)
        {
            var result = new Dictionary<string, object>();
            for (int i = 0; i < types.Count; i++)
            {
                var table = byIndex ? (i < dataSet.Tables.Count ? dataSet.Tables[i] : null) : dataSet.Tables[types[i].Name];
                var list = (System.Collections.IEnumerable)typeof(DataSetUtils).GetMethod(nameof(DataTableToList)).MakeGenericMethod(types[i]).Invoke(null, new object[] { table });
                result[types[i].Name] = new List<object>(System.Linq.Enumerable.Cast<object>(list));
            }
            return result;
        }
    }
}
