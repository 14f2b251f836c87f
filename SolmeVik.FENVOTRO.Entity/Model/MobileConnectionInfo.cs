/*
 * Describes one connection profile with a system type, application server and port, database
 * server, port and name, and a status; both ports are strings here.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class MobileConnectionInfo : BaseInfoEntity, IStatusable
    {
        public string SystemType { get; set; }
        public string AppServer { get; set; }
        public string AppPort { get; set; }
        public string DbServer { get; set; }
        public string DbPort { get; set; }
        public string DbName { get; set; }
        public string Status { get; set; }
    }
}
