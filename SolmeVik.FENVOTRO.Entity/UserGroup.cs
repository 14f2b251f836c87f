namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;
	using System;

	// For add, update entity
	public class UserGroup : BaseInfoEntity
	{

		#region Custom Propertyies

		/// <summary>
		/// Nullable link to another record's PkId; null when not set.
		/// </summary>
		public Nullable<long> ParentPkId
		{
			get;
			set;
		}

		#endregion
	}

}
