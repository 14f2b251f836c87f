// Stands in for the ERP server's app-specific actions and named queries: each one is a SQL file.
//
//   sql/<Controller>/<Action>.sql   answers POST /<Controller>/<Action> (the whole path: sql/api/solmevik/GetOnlineServiceList.sql)
//   sql/query/<QueryName>.sql       answers genericbr/query and queryById, always as a dataset
//   sql/<Controller>/ExecQuery/<Procedure>.sql   answers <Controller>/ExecQuery naming that procedure
//
// @parameters bind from the request JSON: top-level keys by name (case-insensitive); nested objects flattened with '_'
// (@CurrentUser_PkId, @DbConnectionInfo_LoggedUserPkId; connInfo and connectionInfo also bind as DbConnectionInfo);
// every object and array also whole as JSON text under its own name (for json_each / json_extract). Booleans bind as
// 1/0, dates as local ISO text (2024-05-01T10:30:00), a missing key as NULL. genericbr/query binds its Parameters
// [{Name, Value, TypeName}] by Name. @ServerHost and @ServerPort are this server's own address.
// SQL Server idioms (CONVERT(DATE, x), GETDATE(), ISNULL, N'..', CAST(x AS VARCHAR), TOP n, 'yyyy/MM/dd' dates) are rewritten for SQLite.
//
// The first line names the reply's shape (Content is JSON text, except scalar, which is the raw value):
//   -- list                           the first result set as an array of objects named by column
//   -- object                         the first row of the first result set (null when none)
//   -- scalar                         the first column of the first row, as raw text
//   -- dataset                        every result set, as the DataSet JSON {"Table":[...], "Table1":[...]}
//   -- model: A=object, B=list, C=scalar   one object; one result set per member, in order
//   -- save: OrderHeader, SaleLine    write those request keys (an object or a list) into the same-named tables by each
//                                     row's Status (A insert, M update, D delete, U nothing; no Status: upsert by PkId),
//                                     then run the file; "-- save: X, Y; object" names the shape of what the file answers;
//                                     "key=Table" writes a request key into a table of another name (minibarLines=MinibarLine)
//   -- none                           no Content
//   -- raw <shape>                    the Content alone is the reply body, with no GenericResponse envelope
// A result row with a non-null column named Error refuses the call: Success false, Message = that text, and nothing the
// call wrote is kept. The Error column itself never shows in a reply, and a result set of the Error column alone is a
// check that does not count among the result sets: SELECT 'Wrong password' AS Error WHERE NOT EXISTS (...);
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ErpServer
{
    internal sealed class SqlActions
    {
        private const StringComparison NoCase = StringComparison.OrdinalIgnoreCase;

        private readonly ErpDatabase db;
        private readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> server;

        /// <summary>Indexes the .sql files of the folders; a later folder's file replaces an earlier one of the same name.</summary>
        public SqlActions(ErpDatabase db, int port, params string[] folders)
        {
            this.db = db;
            server = new Dictionary<string, object> { ["ServerHost"] = "127.0.0.1", ["ServerPort"] = port.ToString(CultureInfo.InvariantCulture) };
            foreach (var folder in folders.Where(Directory.Exists))
                foreach (var file in Directory.GetFiles(folder, "*.sql", SearchOption.AllDirectories))
                    files[Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace('\\', '/')] = file;
        }

        public bool Has(string name) => files.ContainsKey(name.Trim('/'));

        public Reply Run(string name, JObject request, IDictionary<string, object> parameters = null, string shape = null)
        {
            var text = File.ReadAllText(files[name.Trim('/')]);
            var head = text.Split('\n')[0].Trim();
            shape = shape ?? (head.StartsWith("--") ? head.Substring(2).Trim() : "none");
            var raw = shape.StartsWith("raw ", NoCase);
            if (raw) shape = shape.Substring(4).Trim();

            if (shape.StartsWith("save:", NoCase))
            {
                var parts = shape.Substring(5).Split(';');
                foreach (var key in parts[0].Split(',').Select(k => k.Split('=')).Where(k => k[0].Trim().Length > 0))
                    db.WriteByStatus(key[key.Length - 1].Trim(), request.GetValue(key[0].Trim(), NoCase));
                shape = parts.Length > 1 ? parts[1].Trim() : "none";
            }

            var args = ErpDatabase.Bind(request);
            foreach (var pair in (parameters ?? new Dictionary<string, object>()).Concat(server))
                args[pair.Key] = pair.Value;

            var sets = db.Read(text, args, out var error);
            return error != null ? Reply.Fail(error, raw) : Reply.Ok(Content(shape, sets), raw);
        }

        public static string Content(string shape, List<List<JObject>> sets)
        {
            var colon = shape.IndexOf(':');
            switch ((colon < 0 ? shape : shape.Substring(0, colon)).Trim().ToLowerInvariant())
            {
                case "list":
                case "object":
                    return Member(shape, sets, 0).ToString(Formatting.None);
                case "scalar":
                    var value = (Member(shape, sets, 0) as JValue)?.Value;
                    return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                case "dataset":
                    var dataSet = new JObject();
                    for (int i = 0; i < sets.Count; i++)
                        dataSet[i == 0 ? "Table" : "Table" + i] = new JArray(sets[i]);
                    return dataSet.ToString(Formatting.None);
                case "model":
                    var model = new JObject();
                    var members = shape.Substring(colon + 1).Split(',').Select(m => m.Split('=')).ToList();
                    for (int i = 0; i < members.Count; i++)
                        model[members[i][0].Trim()] = Member(members[i][1], sets, i);
                    return model.ToString(Formatting.None);
                case "none":
                    return null;
                default:
                    throw new Exception("unknown reply shape: " + shape);
            }
        }

        private static JToken Member(string kind, List<List<JObject>> sets, int index)
        {
            var rows = index < sets.Count ? sets[index] : new List<JObject>();
            switch (kind.Trim().ToLowerInvariant())
            {
                case "list": return new JArray(rows);
                case "object": return rows.Count > 0 ? rows[0] : JValue.CreateNull();
                case "scalar": return rows.Count > 0 && rows[0].HasValues ? rows[0].Properties().First().Value : JValue.CreateNull();
                default: throw new Exception("unknown model member kind: " + kind);
            }
        }
    }

    /// <summary>What the server answers: a GenericResponse, or with Raw the Content alone.</summary>
    internal sealed class Reply
    {
        public bool Success;
        public string Content;
        public string Message;
        public string ErrorCode;
        public string ExceptionType;
        public bool Raw;

        public static Reply Ok(string content, bool raw = false) => new Reply { Success = true, Content = content, Raw = raw };

        public static Reply Fail(string message, bool raw = false) => new Reply { Success = false, Message = message, Raw = raw };

        public string Body()
        {
            if (Raw)
                return Success ? Content ?? "null" : new JObject { ["Message"] = Message }.ToString(Formatting.None);
            return new JObject
            {
                ["Success"] = Success,
                ["Content"] = Content,
                ["Message"] = Message,
                ["ErrorCode"] = ErrorCode,
                ["ExceptionType"] = ExceptionType
            }.ToString(Formatting.None);
        }
    }
}
