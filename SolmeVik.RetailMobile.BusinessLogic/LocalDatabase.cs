/*
 * Local SQLite store for device-side settings, bill designs and other local entities, built on one
 * static connection and one static lock object shared by all instances. Constructing an instance
 * opens the connection through SQLiteAdapter, stores it in the static field and creates the two
 * tables it needs. Static members that touch the connection therefore depend on a constructor
 * having run first. Configuration rows are loaded once into a static list and looked up by Id from
 * memory until RefreshLocalConfigurations reloads them. Bill designs are cached the same way and
 * written through to the table on assignment.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.RetailMobile.Entity.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.RetailMobile.BusinessLogic
{
    public class LocalDatabase : SQLiteAdapter
    {
        #region Fields

        /// <summary>
        /// Connection calls below take this lock so that database work from different threads runs
        /// one at a time.
        /// </summary>
        static object locker = new object();

        static SQLite.SQLiteConnection conn = null;

        #endregion Fields

        public LocalDatabase()
        {
            // Each new instance replaces the shared static connection with a freshly opened one.
            conn = GetConnection();

            // sqlite-net creates each table only if it does not exist yet, so repeating this on
            // every construction keeps existing rows.
            conn.CreateTable<LocalConfiguration>();
            conn.CreateTable<SolmeVik.FENVOTRO.Entity.PortableBillDesign>();
        }

        #region Properties

        public string PrinterAddress
        {
            get
            {
                return GetLocalConfigurationById("PrinterAddress")?.Value;
            }
        }

        public string PrinterModel
        {
            get
            {
                return GetLocalConfigurationById("PrinterModel")?.Value;
            }
        }

        /// <summary>
        /// Reads the "NextRowCount" entry. A missing entry gives 0, and an unparsable value also
        /// gives 0 because TryParse sets the out value to 0 on failure.
        /// </summary>
        public static int PrintEnterCount
        {
            get
            {
                var numberStr = GetLocalConfigurationById("NextRowCount");
                if (numberStr != null)
                {
                    int number;
                    int.TryParse(numberStr.Value, out number);
                    return number;
                }
                else
                {
                    return 0;
                }
            }
        }

        public long SaleBillDesignPkId
        {
            get
            {
                // Same pattern as PrintEnterCount: "123" gives 123, while a missing entry or "abc"
                // gives 0.
                var saleBillDesignPkIdStr = GetLocalConfigurationById("SaleBillDesignPkId");
                if (saleBillDesignPkIdStr != null)
                {
                    long saleBillDesignPkId;
                    long.TryParse(saleBillDesignPkIdStr.Value, out saleBillDesignPkId);
                    return saleBillDesignPkId;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int PrintCount
        {
            get
            {
                var printCountStr = GetLocalConfigurationById("PrintCount");
                if (printCountStr != null)
                {
                    int printCount;
                    int.TryParse(printCountStr.Value, out printCount);
                    return printCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Cache of all LocalConfiguration rows. Null means not loaded yet, and
        /// GetLocalConfigurationById fills it on first use.
        /// </summary>
        public static List<LocalConfiguration> localConfigurations { get; set; }

        public static void RefreshLocalConfigurations()
        {
            lock (locker)
            {
                // Replaces the whole cache with a fresh read, so rows written after the first load
                // become visible only after this is called.
                localConfigurations = conn.Table<LocalConfiguration>().ToList();
            }
        }

        #endregion Properties

        #region Functions

        /// <summary>
        /// Deletes by LocalPkId and returns the number of rows removed. A null object, an object
        /// with key 0, or any exception all give 0.
        /// </summary>
        public int DeleteEntity<T>(T obj) where T : ILocalEntity
        {
            try
            {
                if (obj == null || obj.LocalPkId == 0)
                {
                    return 0;
                }

                lock (locker)
                {
                    return conn.Delete<T>(obj.LocalPkId);
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Insert with replace. An object with key 0 gets a fresh key from
        /// EntityUtils.CreateNewPkId, while an object that already has a key first has its stored
        /// row deleted so the insert does not collide with it. Returns the inserted row count, or 0
        /// for null or on any exception.
        /// </summary>
        public int InsertEntity<T>(T obj) where T : ILocalEntity
        {
            try
            {
                if (obj == null)
                {
                    return 0;
                }

                if (obj.LocalPkId == 0)
                {
                    obj.LocalPkId = EntityUtils.CreateNewPkId();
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
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Unlike InsertEntity, these bulk calls assign no keys and catch no exceptions.
        /// </summary>
        public int InsertAll<T>(List<T> objects)
        {
            lock (locker)
            {
                return conn.InsertAll(objects);
            }
        }

        public int UpdateAll<T>(List<T> objects)
        {
            lock (locker)
            {
                return conn.UpdateAll(objects);
            }
        }

        public static LocalConfiguration GetLocalConfigurationById(string id)
        {
            if (localConfigurations == null)
            {
                RefreshLocalConfigurations();
            }
            // The lookup is an exact, case-sensitive Id match. An unknown Id returns null, which
            // the properties above turn into null or 0.
            return localConfigurations.FirstOrDefault(x => x.Id == id);
        }

        #endregion Functions

        #region Portable Models

        static List<SolmeVik.FENVOTRO.Entity.PortableBillDesign> portableBillDesigns { get; set; }
        /// <summary>
        /// The first read loads the table and later reads are served from memory. Assigning a list
        /// wipes the table, inserts that list's rows and keeps the same list as the cache, all
        /// under one lock.
        /// </summary>
        public static List<SolmeVik.FENVOTRO.Entity.PortableBillDesign> PortableBillDesigns
        {
            get
            {
                if (portableBillDesigns == null)
                {
                    lock (locker)
                    {
                        portableBillDesigns = conn.Table<SolmeVik.FENVOTRO.Entity.PortableBillDesign>().ToList();
                    }
                }
                return portableBillDesigns;
            }
            set
            {
                lock (locker)
                {
                    conn.DeleteAll<SolmeVik.FENVOTRO.Entity.PortableBillDesign>();
                    conn.InsertAll(value);
                    portableBillDesigns = value;
                }
            }
        }

        #endregion Portable Models
    }
}
