using System.ComponentModel;
using System.Diagnostics;

using System.Collections.Generic;
using System.Linq;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Entity;

namespace SolmeVik.Droid.UI.Controls
{
	/// <summary>
	/// Lets a property grid show these settings as one expandable nested object.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CodeEditProperties : INotifyPropertyChanged
	{
		/// <summary>
		/// Takes two format arguments. For example, string.Format with "A01" and "Cash" gives
		/// "A01-Cash".
		/// </summary>
		string displayFormat = "{0}-{1}";
		private string codeEditId;
		private object criteria;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool allowMultiSelect;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool useDataPermission = true;
		/// <summary>
		/// Used by GetSelectedIds and GetSelectedNames to join values, e.g. "A;B".
		/// </summary>
		public const string CONST_SEPERATOR = ";";

		[Browsable(false)]
		public CodeEditConfig Config;

		/// <summary>
		/// Determina se o seletor vai ter multi seleção.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(true)]
		public bool AllowMultiSelect { 
			get { return allowMultiSelect; }
			set 
			{ 
			allowMultiSelect = value;
			}
		}

		/// <summary>
		/// Define o tipo de seleção de edit.
		/// </summary>
		[DefaultValue(CodeEditSelectionMode.One)]
		[Browsable(true)]
		public CodeEditSelectionMode SelectionMode
		{
			get	{ return this.selectionMode; }
			set
			{
				this.selectionMode = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CodeEditSelectionMode selectionMode;
		/// <summary>
		/// Identificador do CodeEdit, usado para configurar o que ele irá pesquisar na base de dados passada. 
		/// Indispensável que esse campo seja preenchido.
		/// </summary>
		[Browsable(true)]
		public string CodeEditId
		{
			get { return codeEditId; }
			set
			{
				codeEditId = value;
				
				// Only CodeEditId, Criteria and DisplayFormat raise PropertyChanged. The other
				// setters change their value without notifying.
				if (this.PropertyChanged != null)
					this.PropertyChanged(this, new PropertyChangedEventArgs("CodeEditId"));
			}
		}

		/// <summary>
		/// Identificador do pesquisa para as queries que necessitam do pkId do registro.
		/// </summary>
		[Browsable(false)]
		public long PkId
		{
			get { return pkId; }
			set
			{
				pkId = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long pkId;
		/// <summary>
		/// Campo Id da base Sysdba.
		/// </summary>
		[Browsable(false)]
		public string Id
		{
			get { return this.id; }
			set
			{ 
				id = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string id;
		/// <summary>
		/// Determina o nome da tabela, do Id informado.
		/// </summary>
		[Browsable(false)]
		public string Name
		{
			get { return this.name; }
			set { name = value; }	
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string name;

		/// <summary>
		/// Guarda o objeto já selecionado para edição.
		/// </summary>
		[Browsable(false)]
		public object SelectedObject
		{
			get { return this.selectedObject; }
			set 
			{
				this.selectedObject = value;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object selectedObject;
		[Browsable(false)]
		public List<object> SelectedObjects
		{
			get { return this.selectedObjects; }
			set { this.selectedObjects = value; }
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<object> selectedObjects;
		[Browsable(false)]
		public string EditMask
		{
			get { return this.editMask; }
			set 
			{
				this.editMask = value;
			}

		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string editMask;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int codeLength;
		public CodeEditProperties()
		{
			// Without this line useSegmentMask would start as false, the field default.
			this.UseSegmentMask = true;
		}
		[Browsable(false)]
		public int CodeLength
		{
			get { return this.codeLength; }
			set
			{
				codeLength = value;
			}
		}

		/// <summary>
		/// Determina se a mascara será usada, o formato dela será o segmento informado na tabela de segmentos do Sysdba.
		/// </summary>
		[Browsable(false)]
		public bool UseSegmentMask
		{
			get { return useSegmentMask; }
			set 
			{ 
				this.useSegmentMask=value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool useSegmentMask;
		[Browsable(false)]
		public bool UseDataPermission
		{
			get { return this.useDataPermission; }
			set { useDataPermission = value; }
		}

		/// <summary>
		/// Identificador para configuração do SearchQuery do seletor. (SearchQueryId)
		/// </summary>
		[Browsable(false)]
		public string SearchQueryId
		{
			get { return this.searchQueryId; }
			set
			{ 
				searchQueryId = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string searchQueryId;

		/// <summary>
		/// Caminho do servidor caso a fonte do seletor seja um serviço REST.
		/// </summary>
		[Browsable(false)]
		public string Server
		{
			get { return this.server; }
			set
			{
				server = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string server;

		/// <summary>
		/// Caminho da Database a ser usada causo a fonte do seletor seja um serviço REST.
		/// </summary>
		[Browsable(false)]
		public string Database
		{
			get { return this.database; }
			set
			{
				database = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string database;

		/// <summary>
		/// Parametros para envio de filtragem da pesquisa.
		/// </summary>
		[Browsable(false)]
		public object Criteria
		{
			get	
			{ 
				return criteria;
			}
			set
			{
				criteria = value;

				if (this.PropertyChanged != null)
					this.PropertyChanged(this, new PropertyChangedEventArgs("Criteria"));
			}
		}

		/// <summary>
		/// Formato do texto de exibição no <see cref="SfCodeEdit"/>
		/// </summary>
		[DefaultValue(true)]
		[Browsable(true)]
		public string DisplayFormat
		{ 
			get { return displayFormat; }
			set
			{ 
				displayFormat = value;
				
				if (this.PropertyChanged != null)
					this.PropertyChanged(this, new PropertyChangedEventArgs("DisplayFormat"));
			}
		}

		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Resets only the values that come from the selection. Configuration such as CodeEditId,
		/// Criteria and the mask settings is kept.
		/// </summary>
		public void ClearProperties()
		{
			this.PkId = 0;
			this.Id = null;
			this.Name = null;
			this.SelectedObject = null;
			this.SelectedObjects = null;
		}

		/// <summary>
		/// Derives PkId, Id and Name from the selection. The cases are checked in order: a single
		/// object in One mode, then a one-item list under multi-select, then a longer list. When
		/// nothing is selected the current values stay untouched.
		/// </summary>
		public void FillProperties()
		{
			bool isEmpty, isObject, isSingleInList, isObjectList;

			// The selection counts as empty only when the list has no usable first item and
			// SelectedObject is also null.
			if (this.SelectedObjects == null || this.SelectedObjects.Count == 0 || this.SelectedObjects[0] == null)
				isEmpty = this.SelectedObject == null;
			else
				isEmpty = false;

			if (isEmpty)
				return;

			isObject = SelectionMode == CodeEditSelectionMode.One && this.SelectedObject != null;

			if (isObject)
			{
				// SelectedObject must implement IPrimaryKeyEntity. Otherwise the as-cast yields
				// null and reading PkId throws.
				this.PkId = (SelectedObject as IPrimaryKeyEntity).PkId;

				// IListEntity is checked before IGroupEntity. An object that implements both takes
				// Id and Name from IListEntity.
				if (SelectedObject is IListEntity)
				{
					this.Id = (SelectedObject as IListEntity).Id;
					this.Name = (SelectedObject as IListEntity).Name;
				}
				else if (SelectedObject is IGroupEntity)
				{
					this.Id = (SelectedObject as IGroupEntity).Id;
				}

				return;
			}

			// A list with exactly one item is filled like a single object, with its own Id and
			// Name and no joining.
			isSingleInList = AllowMultiSelect && SelectedObjects != null && SelectedObjects.Count == 1;

			if (isSingleInList)
			{
				this.PkId = (SelectedObjects[0] as IPrimaryKeyEntity).PkId;

				if (SelectedObjects[0] is IListEntity)
				{
					this.Id = (SelectedObjects[0] as IListEntity).Id;
					this.Name = (SelectedObjects[0] as IListEntity).Name;
				}
				else if (SelectedObjects[0] is IGroupEntity)
				{
					this.Id = (SelectedObjects[0] as IGroupEntity).Id;
				}

				return;
			}

			// Without AllowMultiSelect, a list selection fills nothing.
			isObjectList = AllowMultiSelect && this.SelectedObjects != null;

			if (isObjectList)
			{
				// PkId takes the first item's key only. Id and Name hold all values joined with
				// ";", e.g. "A01;B02".
				this.PkId = (SelectedObjects[0] as IPrimaryKeyEntity).PkId;
				this.Id = this.GetSelectedIds();
				this.Name = this.GetSelectedNames();
			}
		}

		/// <summary>
		/// Returns true only for two or more items. A one-item list counts as a single selection.
		/// </summary>
		public bool HasManyObjects()
		{
			if (this.SelectedObjects != null && this.SelectedObjects.Count > 1)
				return true;

			return false;
		}

		/// <summary>
		/// Retorna apenas um objeto selecionado no codeedit
		/// </summary>
		public object GetSelectedObject()
		{
			// When both are set, SelectedObject takes precedence over the list.
			if (SelectedObject != null)
				return SelectedObject;
		
			if(this.SelectedObjects != null && SelectedObjects.Count > 0)
				return SelectedObjects[0];

			return null;
		}

		/// <summary>
		/// Retorna as PKIds recuperadas em uma lista
		/// </summary>
		public List<long> GetSelectedKeys()
		{
			// SelectedObjects must not be null, and every item must implement IPrimaryKeyEntity.
			return SelectedObjects.Select(e => (e as IPrimaryKeyEntity).PkId).ToList();
		}

		/// <summary>
		/// Retorna lista de objetos.
		/// </summary>
		public List<object> GetSelectedObjects()
		{
			// Returns null, not an empty list, when nothing is selected.
			if (SelectedObjects != null && SelectedObjects.Count > 0)
				return SelectedObjects;

			return null;
		}

		/// <summary>
		/// Retorna o conteudo do campo id em uma string de ids para ser consultada no banco.
		/// </summary>
		public string GetSelectedIds()
		{
			string selectedIds;
			bool selectedIsEmpty;

			if (SelectedObjects == null)
				selectedIsEmpty = true;

			else if (SelectedObjects.Count == 0)
				selectedIsEmpty = true;
			else
				selectedIsEmpty = false;

			if (selectedIsEmpty)
			{
				selectedIds = string.Empty;
				return selectedIds;
			}

			// Every item must implement IGroupEntity. A null Id becomes an empty segment, e.g.
			// "A01;;B02".
			selectedIds = string.Join(CONST_SEPERATOR, SelectedObjects.Select(e => (e as IGroupEntity).Id));

			return selectedIds;
		}

		/// <summary>
		/// Retorna o conteudo do campo nome em uma string de ids para ser consultada no banco.
		/// </summary>
		public string GetSelectedNames()
		{
			bool selectedIsEmpty;
			string selectedNames = string.Empty;

			// Only the first item is checked for IListEntity. An empty list falls through and
			// joins to an empty string.
			if (this.SelectedObjects == null)
				selectedIsEmpty = true;

			else if (SelectedObjects.Count > 0 && !(SelectedObjects[0] is IListEntity))
				selectedIsEmpty = true;
			else
				selectedIsEmpty = false;

			if (selectedIsEmpty)
				return selectedNames;

			selectedNames = string.Join(CodeEditProperties.CONST_SEPERATOR, this.SelectedObjects.Select(e => (e as IListEntity).Name));
			return selectedNames;
		}

		/// <summary>
		/// Retorna as PKIds recuperadas em uma string de IDs para ser consultada no banco
		/// </summary>
		public string GetSelectedPkIds()
		{
			string strPkIds;
			bool isEmptyList;


			if (this.SelectedObjects == null)
				isEmptyList = true;
			else if (this.SelectedObjects.Count == 0)
				isEmptyList = true;
			else
				isEmptyList = false;

			if (isEmptyList)
			{
				strPkIds = string.Empty;
				return strPkIds;
			}

			// Joined with a comma rather than ";". For example, keys 5 and 12 give "5,12".
			strPkIds = string.Join(",", SelectedObjects.Select(e => (e as IPrimaryKeyEntity).PkId));

			return strPkIds;
		}

		/// <summary>
		/// Retorna os Ids recuperados em uma string de IDs para ser consultada no banco
		/// </summary>
		public string GetSelectedIdsToQuery()
		{
			string strIds;
			bool isEmptyList;

			if (this.SelectedObjects == null)
				isEmptyList = true;
			else if (this.SelectedObjects.Count == 0)
				isEmptyList = true;
			else
				isEmptyList = false;

			if (isEmptyList)
			{
				strIds = string.Empty;
				return strIds;
			}

			// Builds N-prefixed SQL string literals with single quotes doubled. For example, "A'1"
			// and "B2" give N'A''1',N'B2', and a null Id gives N''.
			strIds = string.Format("N'{0}'", string.Join("',N'", SelectedObjects.Select(e => (e as IGroupEntity).Id?.Replace("'", "''"))));

			return strIds;
		}
	}
}
