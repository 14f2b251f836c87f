using SolmeVik.FENVOTRO.Data;

namespace SolmeVik.FENVOTRO.Application
{
    /// <summary>
    /// Informatie m.b.t. de DeliverHub connectie.
    /// </summary>
    public class ConnectionInfo
    {
        /// <summary>
        /// Het guid van de connectie.
        /// </summary>
        public string ConnectionId { get; set; }

        /// <summary>
        /// De naam van de connectie.
        /// </summary>
        public string ConnectionName { get; set; }

        /// <summary>
        /// De bedrijfsnaam
        /// </summary>
        public string ConnectionCompanyName { get; set; }
        /// <summary>
        /// De naam (of het ip-adres) van de DeliverHub server.
        /// </summary>
        public string ApplicationServer { get; set; }

        /// <summary>
        /// Het op de DeliverHub server gebruikte poortnummer.
        /// </summary>
        public string ApplicationPort { get; set; }

        /// <summary>
        /// De naam van de database
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// De naam (of het ip-adres) van de database server.
        /// </summary>
        public string DbServer { get; set; }

        /// <summary>
        /// Het het op de database server gebruikte poortnummer.
        /// </summary>
        public string DbPort { get; set; }
        /// <summary>
        /// Het hardware-id
        /// </summary>
        public string HardwareId { get; set; }
    }
}
