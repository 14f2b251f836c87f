/*
 * Wraps one SQLite connection to "localDatabase.db" in the Personal folder, opened when LocalDB is
 * constructed. CreateDatabase creates the tables for the six entity types this class reads, and it
 * or CreateTable must run before a table is queried. Bulk insert, update and delete-all share a
 * private lock, while the Get methods read whole tables without it.
 */
using SolmeVik.FENVOTRO.Entity;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;

namespace SolmeVik.Droid.Core
{
    public class LocalDB
    {
        /// <summary>
        /// Public, so callers can use the connection without taking lockCollection.
        /// </summary>
        public SQLiteConnection conn;
        private object lockCollection = new object();

        public LocalDB()
        {
            conn = GetConnection();
        }

        private SQLiteConnection GetConnection()
        {
            SQLiteConnection conn = null;
            var folder = GetFolder();
            // Creating an existing directory does nothing, so this is repeatable.
            var dir = Directory.CreateDirectory(folder);
            var sqliteFilename = System.IO.Path.Combine(folder, "localDatabase.db");
            // The second argument of sqlite-net's constructor makes DateTime values stored as
            // ticks.
            conn = new SQLiteConnection(sqliteFilename, true);
            return conn;
        }

        private static string GetFolder()
        {
            string folder = null;
            folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            return folder;
        }
        public void CreateDatabase()
        {
            conn.CreateTable<User>();
            conn.CreateTable<Menu>();
            conn.CreateTable<CodeEditConfig>();
            conn.CreateTable<MenuPermission>();
            conn.CreateTable<Configuration>();
            conn.CreateTable<Constant>();
        }
        public void CreateTable(System.Type table)
        {
            conn.CreateTable(table);
        }
        public int InsertAll<T>(List<T> objects)
        {
            lock (lockCollection)
            {
                return conn.InsertAll(objects);
            }
        }
        public int UpdateAll<T>(List<T> objects)
        {
            lock (lockCollection)
            {
                return conn.UpdateAll(objects);
            }
        }
        /// <summary>
        /// All six tables are cleared inside one lock, so the bulk inserts and updates cannot
        /// interleave with it.
        /// </summary>
        public void DeleteAllDefaults()
        {
            lock (lockCollection)
            {
                conn.DeleteAll<CodeEditConfig>();
                conn.DeleteAll<Menu>();
                conn.DeleteAll<MenuPermission>();
                conn.DeleteAll<User>();
                conn.DeleteAll<Constant>();
                conn.DeleteAll<Configuration>();
            }
        }
        public List<Menu> GetMenus()
        {
            return conn.Table<Menu>().ToList();
        }
        /// <summary>
        /// Returns the first stored user, or null when the table is empty.
        /// </summary>
        public User GetUser()
        {
            User user = null;
            user = conn.Table<User>().FirstOrDefault();
            return user;
        }
        public List<MenuPermission> GetMenuPermissions()
        {
            return conn.Table<MenuPermission>().ToList();
        }
        public List<Configuration> GetConfigurations()
        {
            return conn.Table<Configuration>().ToList();
        }
        public List<Constant> GetConstants()
        {
            return conn.Table<Constant>().ToList();
        }
        public List<CodeEditConfig> GetCodeEditConfigs()
        {
            return conn.Table<CodeEditConfig>().ToList();
        }
    }
}
