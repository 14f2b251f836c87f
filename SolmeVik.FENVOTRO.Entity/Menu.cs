/*
 * Describes one menu entry with display, link, ordering and status data on BaseInfoEntity.
 * ParentPkId is nullable, so an entry can hold no parent key.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;
	using SolmeVik.FENVOTRO.Common.Interfaces;
	using System;

	// For add, update entity
	public class Menu : BaseInfoEntity, IStatusable
	{

		#region Custom Propertyies

		public string ImageSource
		{
			get;
			set;
		}

		public string LinkSource
		{
			get;
			set;
		}

		public string MenuType
		{
			get;
			set;
		}

		public Nullable<long> ParentPkId
		{
			get;
			set;
		}

		public string ResourceType
		{
			get;
			set;
		}

		public string ShowInNavbar
		{
			get;
			set;
		}

		public string SortedOrder
		{
			get;
			set;
		}

		public string SystemName
		{
			get;
			set;
		}

		/// <summary>
		/// ViewOrder is a short and SortedOrder is a string; they are separate fields, and nothing
		/// here links them.
		/// </summary>
		public short ViewOrder
		{
			get;
			set;
		}

		public string HasSeperator
		{
			get;
			set;
		}


		public string Status
		{
			get;
			set;
		}

		public bool Visible
		{
			get;
			set;
		}

		public int MenuId
		{
			get;
			set;
		}

		/// <summary>
		/// SQLite.Ignore keeps this property out of the SQLite table mapping, so it is neither
		/// stored nor read back.
		/// </summary>
		[SQLite.Ignore]
		public object MenuImage
		{
			get;
			set;
		}

		[SQLite.Ignore]
		public object RightImage
		{
			get;
			set;
		}

		[SQLite.Ignore]
		public object MenuItem
		{
			get;
			set;
		}

		public int MenuCount
		{
			get;
			set;
		}

		public bool ShowMenuCount
		{
			get;
			set;
		}

		public Menu() : base()
		{
			// A bool starts false, so without this line every new entry would be hidden.
			Visible = true;
			//Default constructor
		}
		#endregion
	}

}
