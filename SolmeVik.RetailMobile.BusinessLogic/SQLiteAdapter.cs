/*
 * Opens the app's local SQLite database file in the documents folder, creating a new connection on
 * each call.
 */
using SolmeVik.RetailMobile.Entity;
using System;
using System.IO;

namespace SolmeVik.RetailMobile.BusinessLogic
{
    public class SQLiteAdapter : ISQLite
    {
        public SQLite.SQLiteConnection GetConnection()
        {
            var sqliteFilename = "smartretailnew.db";
            string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments); // Documents folder
            string path = Path.Combine(documentsPath, sqliteFilename);

            // Create the connection
            var conn = new SQLite.SQLiteConnection(path, true);
            // Return the database connection
            return conn;
        }
    }
}
