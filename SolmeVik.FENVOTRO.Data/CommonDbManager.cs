/*
 * Builds the CommonData.db database in the user's documents folder. When that file does not exist
 * yet, it creates the CommonData table and blocks until the creation finishes.
 */
using System;
using System.IO;
using SQLite;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.FENVOTRO.Data
{
    public class CommonDbManager : DbManager
    {
        private static readonly string DbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "CommonData.db");

        public CommonDbManager() : base(DbPath)
        {
        }

        public override void CreatTable()
        {
            Database.CreateTableAsync<CommonData>().Wait();
        }
    }
}
