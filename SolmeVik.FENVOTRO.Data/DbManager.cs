/*
 * Opens an async SQLite connection for a path. It runs a table-creation hook only when no file
 * existed there.
 */
using System.IO;
using SQLite;


namespace SolmeVik.FENVOTRO.Data
{
    public class DbManager
    {
        public readonly SQLiteAsyncConnection Database;
        public DbManager(string dbPath)
        {
            Database = new SQLiteAsyncConnection(dbPath, true);
            // Database is assigned first because overrides of the hook use it while this base
            // constructor is still running.
            if (!File.Exists(dbPath))
            {
                CreatTable();
            }
        }

        public virtual void CreatTable()
        {
        }
    }
}
