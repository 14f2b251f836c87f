// Stands in for the company's ERP application server: HTTP + JSON on 127.0.0.1, GenericResponse replies, data in SQLite.
// The generic handlers (genericbr/*, Document/*, the sign-in's additional model, the licence endpoints) are here; every
// other action is a SQL file (see SqlActions). A GET is a file of the data folder.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace ErpServer
{
    public sealed class ErpServerHost : IDisposable
    {
        private const StringComparison NoCase = StringComparison.OrdinalIgnoreCase;

        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();
        private readonly string dataDir;
        private readonly ErpDatabase db;
        private readonly SqlActions actions;

        public int Port { get; }

        private ErpServerHost(int port, string dataDir)
        {
            Port = port;
            this.dataDir = dataDir;
            db = new ErpDatabase(dataDir);
            actions = new SqlActions(db, port, Path.Combine(AppContext.BaseDirectory, "sql"), Path.Combine(dataDir, "sql"));
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Listen);
        }

        /// <summary>Starts the server on the port (0: a free loopback port) with the data folder (default: data/ beside the program).</summary>
        public static ErpServerHost Start(int port = 0, string dataDir = null)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            return new ErpServerHost(port, Path.GetFullPath(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data")));
        }

        /// <summary>Runs SQL on the server's database (to see what was stored).</summary>
        public DataTable Query(string sql)
        {
            var table = new DataTable();
            lock (gate)
                foreach (var row in db.Rows(sql))
                {
                    foreach (var property in row.Properties().Where(p => !table.Columns.Contains(p.Name)))
                        table.Columns.Add(property.Name, typeof(object));
                    var dataRow = table.NewRow();
                    foreach (var property in row.Properties())
                        dataRow[property.Name] = ((JValue)property.Value).Value ?? DBNull.Value;
                    table.Rows.Add(dataRow);
                }
            return table;
        }

        private async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
            byte[] body;
            if (context.Request.HttpMethod == "GET")
            {
                var file = Path.GetFullPath(Path.Combine(dataDir, path));
                var found = file.StartsWith(dataDir + Path.DirectorySeparatorChar) && File.Exists(file);
                context.Response.StatusCode = found ? 200 : 404;
                body = found ? File.ReadAllBytes(file) : new byte[0];
            }
            else
            {
                string json;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    json = reader.ReadToEnd();
                Reply reply;
                try
                {
                    var request = ErpDatabase.Parse(json);
                    lock (gate)
                        reply = db.Atomic(() => Dispatch(path, request));
                }
                catch (Exception ex)
                {
                    reply = new Reply { Message = ex.Message, ExceptionType = ex.GetType().Name };
                }
                context.Response.ContentType = "application/json; charset=utf-8";
                body = Encoding.UTF8.GetBytes(reply.Body());
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private Reply Dispatch(string path, JObject request)
        {
            // the licence stays in force: nothing in the data or the sql folder answers these
            if (path.Equals("api/LisenceControl", NoCase))
                return Reply.Ok("LogOut");
            if (path.Equals("api/License/SendLicenseRequest", NoCase))
                return Reply.Fail("This device cannot be licensed: licence requests are refused.");

            var slash = path.IndexOf('/');
            var controller = slash < 0 ? "" : path.Substring(0, slash);
            var action = path.Substring(slash + 1);
            if (controller.Equals("genericbr", NoCase))
                return Generic(action, request);
            if (controller.Equals("Document", NoCase) && new[] { "GetDocument", "SaveDocument", "DeleteDocument" }.Contains(action, StringComparer.OrdinalIgnoreCase))
                return Document(action, request);
            // an ExecQuery runs the stored procedure its request names: sql/<Controller>/ExecQuery/<procedure>.sql
            if (action.Equals("ExecQuery", NoCase) && Field(request, "pocedureName", "procedureName", "queryName") is JValue procedure)
                path = controller + "/ExecQuery/" + ErpDatabase.Name((string)procedure);
            if (!actions.Has(path))
                return Reply.Fail("Unknown action: " + path);

            var reply = actions.Run(path, request);
            if (reply.Success && path.Equals("api/Authentication/Login", NoCase))
                return AddAdditionalModel(reply, request);
            return reply;
        }

        private Reply Generic(string action, JObject request)
        {
            var entity = (string)Field(request, "EntityName");
            switch (action.ToLowerInvariant())
            {
                case "getall":
                    var sql = $"SELECT * FROM [{ErpDatabase.Name(entity)}]";
                    if (!string.IsNullOrWhiteSpace((string)Field(request, "Criteria"))) sql += " WHERE " + Field(request, "Criteria");
                    if (!string.IsNullOrWhiteSpace((string)Field(request, "OrderBy"))) sql += " ORDER BY " + Field(request, "OrderBy");
                    return Reply.Ok(new JArray(db.Rows(sql)).ToString(Newtonsoft.Json.Formatting.None));
                case "getbypkid":
                case "getbyid":
                    var key = action.Equals("getbyid", NoCase) ? "Id" : "PkId";
                    var rows = db.Rows($"SELECT * FROM [{ErpDatabase.Name(entity)}] WHERE [{key}] = @{key}", ErpDatabase.Bind(request));
                    return Reply.Ok(rows.Count > 0 ? rows[0].ToString(Newtonsoft.Json.Formatting.None) : "null");
                case "insert":
                    db.Insert(entity, (JObject)Field(request, "Entity"));
                    return Reply.Ok(null);
                case "update":
                    db.Update(entity, (JObject)Field(request, "Entity"));
                    return Reply.Ok(null);
                case "delete":
                    db.Delete(entity, (long)Field(request, "PkId"));
                    return Reply.Ok(null);
                case "save":
                    Save((JObject)Field(request, "GenericObjectSet"));
                    return Reply.Ok(null);
                case "query":
                case "querybyid":
                    var parameters = new JObject();
                    foreach (var parameter in (Field(request, "Parameters") as JArray ?? new JArray()).OfType<JObject>())
                        parameters[((string)Field(parameter, "Name")).TrimStart('@')] = Field(parameter, "Value");
                    var name = "query/" + ErpDatabase.Name((string)Field(request, "QueryName"));
                    if (!actions.Has(name)) return Reply.Fail("Unknown query: " + Field(request, "QueryName"));
                    return actions.Run(name, request, ErpDatabase.Bind(parameters), "dataset");
                default:
                    return Reply.Fail("Unknown action: genericbr/" + action);
            }
        }

        /// <summary>Document calls over the GenericObjectSet: Object1 is the Document row, Object(i+2) the rows of the i-th entity type.</summary>
        private Reply Document(string action, JObject request)
        {
            if (action.Equals("SaveDocument", NoCase))
            {
                Save((JObject)Field(request, "genericObjectSet"));
                return Reply.Ok(null);
            }

            var pkId = (long)Field(request, "pkId");
            var args = new Dictionary<string, object> { ["PkId"] = pkId };
            var types = (Field(request, "entityTypeNames", "entityTypes") as JArray ?? new JArray()).Select(t => ErpDatabase.Name((string)t)).ToList();
            // a header or line table keeps the document's key in DocumentPkId; a table without it is keyed by PkId
            Func<string, string> where = table => $"[{table}] WHERE [{(db.Columns(table).Contains("DocumentPkId", StringComparer.OrdinalIgnoreCase) ? "DocumentPkId" : "PkId")}] = @PkId";

            if (action.Equals("DeleteDocument", NoCase))
            {
                foreach (var table in types.Append("Document"))
                    db.Rows("DELETE FROM " + where(table), args);
                return Reply.Ok(null);
            }

            var set = new JObject { ["Object1"] = db.Rows("SELECT * FROM " + where("Document"), args).FirstOrDefault() };
            for (int i = 0; i < types.Count; i++)
                // always a list, headers too: the apps read every entity type's object as a list (a header is its [0])
                set["Object" + (i + 2)] = new JArray(db.Rows("SELECT * FROM " + where(types[i]) + " ORDER BY PkId", args));
            return Reply.Ok(set.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>Writes each object and list of a GenericObjectSet to its type's table, by Status.</summary>
        private void Save(JObject set)
        {
            foreach (var mapper in (Field(set, "GenericObjectTypeMapper") as JArray ?? new JArray()).OfType<JObject>())
                db.WriteByStatus((string)Field(mapper, "TypeName"), Field(set, (string)Field(mapper, "PropertyName")));
        }

        /// <summary>The sign-in's app-specific part: sql/Authentication/AdditionalModel/&lt;SystemName&gt;.sql, when there is one.</summary>
        private Reply AddAdditionalModel(Reply login, JObject request)
        {
            var system = (string)request.SelectToken("DbConnectionInfo.SystemName");
            var name = "Authentication/AdditionalModel/" + system;
            if (string.IsNullOrEmpty(system) || !actions.Has(name))
                return login;
            var additional = actions.Run(name, request);
            if (!additional.Success)
                return additional;
            var userInfo = JObject.Parse(login.Content);
            userInfo["AdditionalModel"] = additional.Content == null ? null : JToken.Parse(additional.Content);
            return Reply.Ok(userInfo.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>A request key by any of its names, whatever the case.</summary>
        private static JToken Field(JObject json, params string[] names)
        {
            return json == null ? null : names.Select(n => json.GetValue(n, NoCase)).FirstOrDefault(t => t != null);
        }

        public void Dispose()
        {
            listener.Close();
            lock (gate)
                db.Dispose();
        }
    }
}
