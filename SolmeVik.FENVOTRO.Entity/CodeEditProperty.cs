/*
 * Carries one property value for a code-edit record, adding identifiers, the value and a status
 * string to the fields from BaseAuditableEntity.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;
	
    // For add, update entity
    public class CodeEditProperty : BaseAuditableEntity
    {

		#region Custom Propertyies

		public string CodeEditId { get; set; }
		public string PropertyId { get; set; }
		public string PropertyValue { get; set; }
		public string Status { get; set; }
		
		public CodeEditProperty() : base()
        {
            //Default constructor
        }
        #endregion
    }

}
