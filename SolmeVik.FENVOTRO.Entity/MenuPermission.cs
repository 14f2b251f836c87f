/*
 * Links a permission to a menu entry by its key, and XmlSerializer writes it under the XML type
 * name menuPermission in a fixed namespace.
 */
namespace SolmeVik.FENVOTRO.Entity
{
	using SolmeVik.FENVOTRO.Common;
	using SolmeVik.FENVOTRO.Common.Interfaces;
	using System.Xml.Serialization;

	// For add, update entity
	[XmlType(Namespace="http://solmevik/",TypeName="menuPermission")]
	public class MenuPermission : BaseEntity, IStatusable
	{

		#region Custom Propertyies


		/// <summary>
		/// Order values 0 to 2 fix the element sequence as menuPkId, permission, PermissionName,
		/// and the Unqualified form writes these elements without the type's namespace.
		/// </summary>
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified,Order=0,ElementName="menuPkId")]
		public long MenuPkId
		{
			get;
			set;
		}

		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified,Order=1,ElementName="permission")]
		public string Permission
		{
			get;
			set;
		}

		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified,Order=2,ElementName="PermissionName")]
		public string PermissionName
		{
			get;
			set;
		}

		public string Status
		{
			get;
			set;
		}
		public MenuPermission() : base()
		{
			//Default constructor
		}
		#endregion
	}
}
