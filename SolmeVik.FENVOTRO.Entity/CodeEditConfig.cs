/*
 * Holds the string settings for one code-edit setup on top of the shared fields from
 * BaseInfoEntity, with no logic of its own.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;
	
    // For add, update entity
    public class CodeEditConfig : BaseInfoEntity
    {

		#region Custom Propertyies

		public string EntryAssemblyName { get; set; }
		public string EntryClassName { get; set; }
		public string ListAssemblyName { get; set; }
		public string ListClassName { get; set; }
		public string ListModelName { get; set; }
		public string ModelName { get; set; }
		public string SystemName { get; set; }
		public string SearchQueryId { get; set; }
		
		/// <summary>
		/// Only runs the base constructor, so every property declared here starts as null.
		/// </summary>
		public CodeEditConfig() : base()
        {
            //Default constructor
        }
        #endregion
    }

}
