// Stands in for the ERP server's SQL Server database: one SQLite database made fresh at start from the data folder's
// .sql files, read into JSON rows and written from the entities the apps send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ErpServer
{
    internal sealed class ErpDatabase : IDisposable
    {
        private const StringComparison NoCase = StringComparison.OrdinalIgnoreCase;

        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
        private SqliteTransaction current;

        public ErpDatabase(string dataDir)
        {
            connection.Open();
            var files = Directory.Exists(dataDir) ? Directory.GetFiles(dataDir, "*.sql") : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var file in files)
                using (var command = Command(File.ReadAllText(file), null))
                    command.ExecuteNonQuery();
        }

        /// <summary>Runs the work in one transaction, kept only when the reply is a success.</summary>
        public Reply Atomic(Func<Reply> work)
        {
            current = connection.BeginTransaction();
            try
            {
                var reply = work();
                if (reply.Success) current.Commit(); else current.Rollback();
                return reply;
            }
            catch
            {
                current.Rollback();
                throw;
            }
            finally
            {
                current.Dispose();
                current = null;
            }
        }

        /// <summary>Every result set of the SQL as JSON rows. A row's non-null Error column comes back in error.</summary>
        public List<List<JObject>> Read(string sql, IDictionary<string, object> args, out string error)
        {
            error = null;
            var sets = new List<List<JObject>>();
            using (var command = Command(sql, args))
            using (var reader = command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0) continue;
                    var rows = new List<JObject>();
                    while (reader.Read())
                    {
                        var row = new JObject();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                            if (string.Equals(reader.GetName(i), "Error", NoCase))
                                error = error ?? (value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
                            else
                                row[reader.GetName(i)] = Token(value, reader.GetDataTypeName(i));
                        }
                        rows.Add(row);
                    }
                    // a result set of the Error column alone is a check, not one of the answers
                    if (reader.FieldCount > 1 || !string.Equals(reader.GetName(0), "Error", NoCase))
                        sets.Add(rows);
                } while (reader.NextResult());
            }
            return sets;
        }

        public List<JObject> Rows(string sql, IDictionary<string, object> args = null) => Read(sql, args, out _).FirstOrDefault() ?? new List<JObject>();

        public List<string> Columns(string table)
        {
            var columns = Rows($"PRAGMA table_info([{Name(table)}])").Select(r => (string)r["name"]).ToList();
            if (columns.Count == 0) throw new Exception("no such table: " + table);
            return columns;
        }

        /// <summary>Writes an entity (or each one of a list) by its Status: A insert, M update, D delete, U nothing, none upsert by PkId.</summary>
        public void WriteByStatus(string table, JToken value)
        {
            var rows = value is JArray list ? list.OfType<JObject>() : value is JObject one ? new[] { one } : Enumerable.Empty<JObject>();
            foreach (var row in rows)
            {
                switch ((string)row.GetValue("Status", NoCase))
                {
                    case "A": Insert(table, row); break;
                    case "M": Update(table, row); break;
                    case "D": Delete(table, PkId(row)); break;
                    case "U": break;
                    default:
                        if (Rows($"SELECT 1 FROM [{Name(table)}] WHERE PkId = @PkId", Args(PkId(row))).Count > 0) Update(table, row); else Insert(table, row);
                        break;
                }
            }
        }

        public void Insert(string table, JObject row)
        {
            var values = Values(table, row).Where(v => !(v.Key == "PkId" && Convert.ToInt64(v.Value ?? 0L) <= 0)).ToList();
            var sql = $"INSERT INTO [{Name(table)}] ({string.Join(", ", values.Select(v => $"[{v.Key}]"))}) VALUES ({string.Join(", ", values.Select(v => "@" + v.Key))})";
            Execute(sql, values.ToDictionary(v => v.Key, v => v.Value));
        }

        public void Update(string table, JObject row)
        {
            var values = Values(table, row).ToDictionary(v => v.Key, v => v.Value);
            var sets = values.Keys.Where(k => k != "PkId").Select(k => $"[{k}] = @{k}");
            Execute($"UPDATE [{Name(table)}] SET {string.Join(", ", sets)} WHERE PkId = @PkId", values);
        }

        public void Delete(string table, long pkId) => Execute($"DELETE FROM [{Name(table)}] WHERE PkId = @PkId", Args(pkId));

        public static string Name(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^\w+$")) throw new Exception("not a table name: " + name);
            return name;
        }

        /// <summary>The request JSON as @parameters: keys by name, nested objects flattened with '_', objects and arrays also whole as JSON text.</summary>
        public static Dictionary<string, object> Bind(JObject request)
        {
            var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var property in request.Properties())
                Bind(args, property.Name, property.Value);
            // the apps name the connection differently; SQL files can always say @DbConnectionInfo_...
            foreach (var alias in new[] { "connInfo", "connectionInfo" })
                if (!args.ContainsKey("DbConnectionInfo") && request.GetValue(alias, NoCase) is JObject connection)
                    Bind(args, "DbConnectionInfo", connection);
            return args;
        }

        private static void Bind(Dictionary<string, object> args, string name, JToken value)
        {
            args[name] = Value(value);
            if (value is JObject nested)
                foreach (var property in nested.Properties())
                    Bind(args, name + "_" + property.Name, property.Value);
        }

        /// <summary>Request JSON parsed with its dates as local ISO text (no offset), so they compare with the stored text.</summary>
        public static JObject Parse(string json)
        {
            var reader = new JsonTextReader(new StringReader(string.IsNullOrWhiteSpace(json) ? "{}" : json))
            {
                DateParseHandling = DateParseHandling.DateTime,
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            };
            var request = JToken.ReadFrom(reader) as JObject ?? new JObject();
            foreach (var date in request.DescendantsAndSelf().OfType<JValue>().Where(v => v.Type == JTokenType.Date).ToList())
                date.Replace(((DateTime)date.Value).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture));
            return request;
        }

        /// <summary>The few SQL Server idioms of the apps' criteria, order-by and SQL files, said in SQLite.</summary>
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            const RegexOptions I = RegexOptions.IgnoreCase;
            sql = Regex.Replace(sql, @"\bCONVERT\s*\(\s*DATE\s*,", "date(", I);
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime')", I);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", I);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            // a date literal 'yyyy/MM/dd' is that day's midnight, compared with the dates kept as local ISO text
            sql = Regex.Replace(sql, @"'(\d{4})/(\d{2})/(\d{2})'", "'$1-$2-$3T00:00:00'");
            sql = Regex.Replace(sql, @"\bAS\s+N?VARCHAR\b(\s*\(\s*(\d+|MAX)\s*\))?", "AS TEXT", I);
            // SELECT TOP n ... -> SELECT ... LIMIT n, at the end of its statement or sub-query
            foreach (Match top in Regex.Matches(sql, @"\bSELECT\s+TOP\s*\(?\s*(\d+)\s*\)?", I).Cast<Match>().Reverse())
            {
                var end = StatementEnd(sql, top.Index + top.Length);
                sql = sql.Insert(end, "\nLIMIT " + top.Groups[1].Value).Remove(top.Index, top.Length).Insert(top.Index, "SELECT ");
            }
            return sql;
        }

        private static int StatementEnd(string sql, int i)
        {
            for (int depth = 0; i < sql.Length; i++)
            {
                if (sql[i] == '\'') i = sql.IndexOf('\'', i + 1) is int q && q >= 0 ? q : sql.Length;
                else if (sql[i] == '-' && i + 1 < sql.Length && sql[i + 1] == '-') i = sql.IndexOf('\n', i) is int n && n >= 0 ? n : sql.Length;
                else if (sql[i] == '(') depth++;
                else if (sql[i] == ')' && depth-- == 0) return i;
                else if (sql[i] == ';' && depth == 0) return i;
            }
            return sql.Length;
        }

        private SqliteCommand Command(string sql, IDictionary<string, object> args)
        {
            var command = connection.CreateCommand();
            command.Transaction = current;
            command.CommandText = Rewrite(sql);
            if (args != null)
                foreach (var name in Regex.Matches(command.CommandText, @"@(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct())
                    command.Parameters.AddWithValue("@" + name, args.TryGetValue(name, out var value) ? value ?? DBNull.Value : DBNull.Value);
            return command;
        }

        private void Execute(string sql, IDictionary<string, object> args)
        {
            using (var command = Command(sql, new Dictionary<string, object>(args, StringComparer.OrdinalIgnoreCase)))
                command.ExecuteNonQuery();
        }

        private IEnumerable<KeyValuePair<string, object>> Values(string table, JObject row)
        {
            foreach (var column in Columns(table))
            {
                var token = row.GetValue(column, NoCase);
                if (token == null) continue;
                var value = Value(token);
                // a saved row is unchanged: the change letters are not kept
                if (column.Equals("Status", NoCase) && (value as string == "A" || value as string == "M")) value = "U";
                yield return new KeyValuePair<string, object>(column, value);
            }
        }

        private static long PkId(JObject row) => row.GetValue("PkId", NoCase)?.Value<long?>() ?? 0;

        private static Dictionary<string, object> Args(long pkId) => new Dictionary<string, object> { ["PkId"] = pkId };

        private static object Value(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                case JTokenType.Boolean: return (bool)token ? 1L : 0L;
                case JTokenType.Integer: return (long)token;
                case JTokenType.Float: return (double)token;
                case JTokenType.Object:
                case JTokenType.Array: return token.ToString(Formatting.None);
                default: return (string)token;
            }
        }

        private static JToken Token(object value, string declaredType)
        {
            // columns declared DECIMAL/NUMERIC/MONEY/REAL... come out as decimals, so a DataSet types them by the first row rightly
            if (value is long number && Regex.IsMatch(declaredType ?? "", "DEC|NUM|MONEY|REAL|FLOA|DOUB", RegexOptions.IgnoreCase))
                return new JValue((decimal)number);
            return value == null ? JValue.CreateNull() : new JValue(value);
        }

        public void Dispose() => connection.Dispose();
    }
}
