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
    }
}
