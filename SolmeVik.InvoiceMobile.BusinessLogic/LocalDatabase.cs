/*
 * Wraps one shared SQLite connection to smartinvoice.db, which holds local settings and bill
 * designs. CreateDatabase must run once before Database is used; until then Database is null.
 * Database calls share one static lock, so calls from different threads do not interleave on the
 * connection. Configurations and bill designs are kept in memory after their first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolmeVik.InvoiceMobile.Entity;
using SQLite;
using System.IO;
using SolmeVik.FENVOTRO.Entity;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public class LocalDatabase
    {
        private static SQLiteConnection conn;
        public static LocalDatabase Database => _database;
        static LocalDatabase _database;
        static object locker = new object();

        private static SQLiteConnection GetConnection(String folder)
        {
            Directory.CreateDirectory(folder + "/SolmeVik");
            // The false argument stores DateTime values as text rather than ticks.
            return new SQLiteConnection(Path.Combine(folder, "SolmeVik", "smartinvoice.db"), false);
        }

        public static void CreateDatabase(String folder)
        {
            // Later calls return at once and ignore their folder, so the first folder wins.
            if ( _database != null)
            {
                return;
            }
            conn = GetConnection(folder);
            // CreateTable creates each table, or adds any missing columns to an existing one.
            conn.CreateTable<LocalConfiguration>();
            conn.CreateTable<PortableBillDesign>();
            _database = new LocalDatabase();
        }

        public int DeleteEntity<T>(T obj) where T : Entity.Interfaces.ILocalEntity
        {
            try
            {
                // Returns the deleted row count. It returns 0 for null, for an entity never given
                // a key, and for any thrown error.
                if (obj == null || obj.LocalPkId == 0)
                {
                    return 0;
                }
                lock (locker)
                {
                    return conn.Delete<T>(obj.LocalPkId);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int InsertEntity<T>(T obj) where T : Entity.Interfaces.ILocalEntity
        {
            try
            {
                if (obj == null)
                {
                    return 0;
                }
                // A new entity gets a fresh key, which is written back into obj. An existing
                // entity is deleted first, so inserting it again replaces the stored row.
                if (obj.LocalPkId == 0)
                {
                    obj.LocalPkId = SolmeVik.FENVOTRO.Common.EntityUtils.CreateNewPkId();
                }
                else
                {
                    DeleteEntity(obj);
                }
                lock (locker)
                {
                    return conn.Insert(obj);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int InsertAll<T>(List<T> objects)
        {
            lock (locker)
            {
                // True runs the insert in one transaction, so a failure rolls back every row.
                // Errors are not caught here.
                return conn.InsertAll(objects, true);
            }
        }

        public int UpdateAll<T>(List<T> objects)
        {
            lock (locker)
            {
                return conn.UpdateAll(objects, true);
            }
        }

        /// <summary>
        /// Filled on the first lookup and not updated by inserts; call RefreshLocalConfigurations
        /// to see new rows.
        /// </summary>
        public List<LocalConfiguration> localConfigurations { get; set; }
        public void RefreshLocalConfigurations()
        {
            lock (locker)
            {
                localConfigurations = conn.Table<LocalConfiguration>().ToList();
            }
        }
        public LocalConfiguration GetLocalConfigurationById(string id)
        {
            if (localConfigurations == null)
            {
                RefreshLocalConfigurations();
            }
            return localConfigurations.FirstOrDefault(x => x.Id == id);
        }

        List<PortableBillDesign> portableBillDesigns { get; set; }
        /// <summary>
        /// The getter reads the table once and then serves the cached list. The setter replaces
        /// every stored design with value and caches it.
        /// </summary>
        public List<PortableBillDesign> PortableBillDesigns 
        {
            get
            {
                if (portableBillDesigns == null)
                {
                    lock (locker)
                    {
                        portableBillDesigns = conn.Table<PortableBillDesign>().ToList();
                    }
                }
                return portableBillDesigns;
            }
            set
            {
                lock (locker)
                {
                    conn.DeleteAll<PortableBillDesign>();
                    conn.InsertAll(value, true);
                    portableBillDesigns = value; //refresh cache
                }
            }
        }
    }
}
