/*
 * Records one logged error on top of the fields from BaseAuditableEntity. It keeps the message,
 * its source and stack trace, and the server, database, machine, hardware, MAC address and system
 * version it came from. Every field is a string, and the constructor sets none of them.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;

	// For add, update entity
	public class ErrorLogModel : BaseAuditableEntity
    {
        #region Custom Propertyies
		public string SystemName { get; set; }
		public string ServerName { get; set; }
		public string DatabaseName { get; set; }
		public string ComputerName { get; set; }
		public string AppServerName { get; set; }
		public string HardwareId { get; set; }
		public string MacAddress { get; set; }
		public string Message { get; set; }
		public string MessageFrom { get; set; }
		public string StackTrace { get; set; }
		public string SystemVersion { get; set; }
		
		public ErrorLogModel() : base()
        {
            //Default constructor
        }
        #endregion
    }

}
