/*
 * Holds one string setting as a SQLite row keyed by its Id.
 */
using SQLite;

namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class LocalConfig
    {

        [PrimaryKey]
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
