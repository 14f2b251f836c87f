/*
 * Holds a configuration entry with a default value, a current value, an English value and a
 * status, all as strings on BaseInfoEntity.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;

	// For add, update entity
	public class Configuration : BaseInfoEntity
    {
        #region Custom Propertyies		
		public string DefaultValue { get; set; }
		public string SystemName { get; set; }
		/// <summary>
		/// Nothing here falls back to DefaultValue when Value is null or empty.
		/// </summary>
		public string Value { get; set; }
		public string ValueENG { get; set; }
		public string Status { get; set; }
        public Configuration() : base()
        {
            //Default constructor
        }
        #endregion
    }
}
