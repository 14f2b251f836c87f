/*
 * Pairs database connection details with an entity name, with no base class or defaults.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;

	public class EntityModel
	{
		public DbConnectionInfo DbConnectionInfo { get; set; }

		public string EntityName { get; set; }

		public EntityModel()
		{
		}
	}
}
