/*
 * Stores a typed constant as string fields on BaseInfoEntity, and nothing here checks that Value
 * fits Type.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;

	// For add, update entity
	public class Constant : BaseInfoEntity
    {
        #region Custom Propertyies
		public string SystemName { get; set; } 
		public string Type{ get; set; }
		public string Value{ get; set; }
        
        public Constant() : base()
        {
            //Default constructor
        }
        #endregion
    }
}
