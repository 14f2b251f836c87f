/*
 * Holds a named login target: application server and integer port, database server and database
 * name.
 */
namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class LoginInfo
    {
        public string Name { get; set; }
        public string AppServer { get; set; }
        public int AppServerPort { get; set; }
        public string DatabaseServer { get; set; }
        public string Database { get; set; }
    }
}
