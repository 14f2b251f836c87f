/*
 * Stores a named record with a string Id and a raw byte payload in an SQLite table whose int key
 * the database auto-increments.
 */
using SolmeVik.FENVOTRO.Common.Utils;
using SQLite;

namespace SolmeVik.FENVOTRO.Common
{
    public class CommonData
    {
        [PrimaryKey, AutoIncrement]
        public int PkId { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public byte[] JsonData { get; set; }
    }
}
