/*
 * Shows the records of a list model as a parent/child tree and offers refresh, add, edit, delete
 * and choose commands from the toolbar. InitControls wires the views, reads an optional criteria
 * string from the intent, then calls LoadData. LoadData fetches every record through
 * GenericBusinessLogic, converts each one to ItemGroup, links children to parents with CalcNodes
 * and binds only the root nodes to the tree. The menu ids added in InitToolBar (1 add, 2 edit, 3
 * delete, 4 choose, 5 refresh) are the ids OnOptionsItemSelected dispatches on. Every command acts
 * on the tree's current SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Syncfusion.Android.TreeView;
using Syncfusion.SfDataGrid;

using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Application;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;

namespace SolmeVik.Droid.UI
{
	public class BaseTreeInfoListActivity : BaseAppCompatActivity
	{
		/// <summary>
		/// Flat list of every loaded group, rebuilt on each LoadData, and the lookup source
		/// CalcNodes searches for children.
		/// </summary>
		private List<ItemGroup> _itemgroup;

		public BaseTreeInfoListActivity()
		{
			LayoutName = "ui_basetreeinfo_list";
		}

		/// <summary>
		/// Holds only root groups; deeper levels hang off each group's SubGroup list.
		/// </summary>
		ObservableCollection<ItemGroup> nodeItemGroups;

		public ObservableCollection<ItemGroup> NodeItemGroups
		{
			get { return nodeItemGroups; }
			set { nodeItemGroups = value; }
		}


		public string ListModelName { get; set; }

		public string ModelName { get; set; }

		/// <summary>
		/// After LoadData this holds a List&lt;object&gt;, which Delete depends on when it casts
		/// and removes the deleted entity.
		/// </summary>
		public System.Collections.IEnumerable ModelList { get; set; }

		/// <summary>
		/// Activity type opened by ShowInfo and Add for entering or editing a record.
		/// </summary>
		public Type EntryFormType;

		SfTreeView _treeView;

		public virtual SfTreeView TreeView
		{
			get { return _treeView; }
			set { _treeView = value; }
		}

		SmartBarcodeEdit _barcodeSearch;
		protected SmartBarcodeEdit BarcodeSearch
		{
			get { return _barcodeSearch; }
			set { _barcodeSearch = value; }
		}
		public object Criteria { get; set; }


		/// <summary>
		/// Each branch matches an id from InitToolBar, so tapping id 2 runs
		/// ShowInfo(EntryMode.Edit); unknown ids do nothing here but still reach the base handler.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;

			item.SetChecked(true);

			bool isEdit = id == 2;
			bool isNew = id == 1;
			bool isDelete = id == 3;
			bool isRefresh = id == 5;
			bool isChangeSource = id == 4;

			if (isNew) {
				ShowInfo();
			} else if (isEdit) {
				ShowInfo(EntryMode.Edit);
			} else if (isDelete) {
				Delete();
			} else if (isChangeSource) {
				Choose();
			} else if (isRefresh) {
				LoadData();
			}

			return base.OnOptionsItemSelected (item);
		}

		public override void InitControls()
		{
			try {
				// The field is cleared and then copied from BaseInfoListActivity's action, so the
				// choose command appears only when that action is set.
				SetSelectedObjectAction = null;

				if(BaseInfoListActivity.SetSelectedObjectAction != null) SetSelectedObjectAction = BaseInfoListActivity.SetSelectedObjectAction;
				
				TreeView = ResourcesUtils.FindViewById<SfTreeView>(this, "sfTreeView");
				
				BarcodeSearch = ResourcesUtils.FindViewById<SmartBarcodeEdit>(this, "txtSearch");

				if(BarcodeSearch != null){
					BarcodeSearch.AllowAutoSearch = true;
					BarcodeSearch.EditValueChanged += beSearch_SearchValue;
				}
				
				TreeView.ItemDoubleTapped += _treeView_ItemDoubleTapped;
				
				InitShipeBar();

				// A missing criteria extra leaves Criteria unchanged rather than nulling it.
				if(Intent.GetObject<string>("Criteria") != null) Criteria = Intent.GetObject<string>("Criteria");

				LoadData();
			} catch (Exception err) {
				UserInterfaceUtils.ShowError(this, err,"Цонх харуулах боломжгүй байна.");
			}
		}

        void _treeView_ItemDoubleTapped(object sender, ItemDoubleTappedEventArgs e)
        {
        }

		protected override void InitToolBar (Android.Views.IMenu menu)
		{
			// Refresh is always added; the other items depend on permissions or on a selection
			// callback.
			menu.Add(0, 5, 0, "Сэргээх");

			bool add = HasPermission("Add");
			if(add) menu.Add(0, 1, 0, "Нэмэх");

			if(SetSelectedObjectAction != null) menu.Add(0, 4, 0, "Сонгох");

			bool edit = HasPermission("Edit");
			if(edit) menu.Add(0, 2, 0, "Засах");

			bool delete = HasPermission("Delete");
			if(delete) menu.Add(0, 3, 0, "Устгах");
		}

		protected virtual void InitShipeBar()
		{
		}
		
		protected async override void LoadData ()
		{
			try {

				UserInterfaceUtils.ShowLoading(this);
				
				using (GenericBusinessLogic businessLogic = new GenericBusinessLogic ()) {
					// Appending string.Empty turns a null Criteria into an empty string before it
					// is passed on.
					List<object> data = await businessLogic.GetAll (ListModelName, Criteria + string.Empty, string.Empty, true);
                    // Items that are already ItemGroup are kept as they are; any other shape is
                    // converted through a JSON round trip.
                    ModelList = data.Select(a => a as ItemGroup ?? JObject.FromObject(a).ToObject<ItemGroup>()).ToList<object>();
                    _itemgroup = ModelList.Cast<ItemGroup>().ToList();
                    bool HasTreeView = false;
                    if (_itemgroup != null)
                    {
                        HasTreeView = _itemgroup.Count > 0;
                    }
                    if (HasTreeView)
                    {
                        NodeItemGroups = new ObservableCollection<ItemGroup>();
                        // Roots are items with no parent or whose parent is not in the loaded set.
                        // With A(PkId 1, no parent), B(2, parent 1) and C(3, parent 9), the roots
                        // are A and C, and B ends up under A.
                        foreach (ItemGroup item in _itemgroup.Where(x => x.ParentPkId == null || !_itemgroup.Any(p => p.PkId == x.ParentPkId)).ToList())
                        {
                            CalcNodes(item, _itemgroup);
                            NodeItemGroups.Add(item);
                        }
                        // Binding happens only when at least one item loaded, so an empty result
                        // leaves the tree showing what it had before.
                        TreeView.ItemsSource = NodeItemGroups;
                        TreeView.Adapter = new CustomTreeAdapter();
                    }
				}
			} catch (Exception err) {
				UserInterfaceUtils.ShowError(this, err, "Өгөгдлийг татах боломжгүй байна.");
			}
			finally {
				UserInterfaceUtils.CloseLoading();
			}
		}

		public override void InitPermissions ()
		{
			// Turns a null ActivityId into an empty string so EndsWith does not throw.
			ActivityId += string.Empty;

			string ActivitList = ActivityId;

			if(ActivityId.EndsWith("List")){
				// For example "ItemGroupList" becomes "ItemGroup"; Replace removes every "List"
				// occurrence, not only the suffix.
				ActivitList = ActivityId.Replace("List", "");
			}

			permissions = ApplicationUtils.GetPermissions(ActivitList);
		}

        /// <summary>
        /// Opens the entry form for the selected item, passing its PkId; it does nothing without a
        /// selection.
        /// </summary>
        protected void Add()
        {
            try
            {
                var kt = this.TreeView.SelectedItem as IInfoEntity;
                if (kt == null)
                    return;

                UserInterfaceUtils.ShowLoading(this);

                var intent = new Intent(this, EntryFormType);
                intent.PutExtra("PkId", kt.PkId);
                intent.PutExtra("EntryMode", EntryMode.Edit.ToString());
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Нэмэх боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

		/// <summary>
		/// With the default EntryMode.None the form receives only ModelName, with no PkId or mode.
		/// </summary>
		protected void ShowInfo(EntryMode editMode = EntryMode.None)
		{
			try {
				var intent = new Intent(this, EntryFormType);
				intent.PutExtra("ModelName", ModelName);
				
				bool isEdit = editMode == EntryMode.Edit;

				if(isEdit){
					IInfoEntity e = this.TreeView.SelectedItem as IInfoEntity;
					if(e == null) return;
					
					intent.PutExtra("PkId", e.PkId);
					intent.PutExtra("EntryMode", EntryMode.Edit.ToString());
				}
				
			    StartActivity(intent);

			} catch (Exception e) {
				UserInterfaceUtils.ShowError(this, e, "Цонх харуулах боломжгүй байна.");
			}
		}
		
		/// <summary>
		/// Deletes the selected record by ModelName and PkId, drops it from ModelList, then reloads
		/// the whole tree.
		/// </summary>
		async protected void Delete()
		{
			try {
				var data = this.TreeView.SelectedItem as IInfoEntity;
				if(data == null) return;

				UserInterfaceUtils.ShowLoading(this);

				using (GenericBusinessLogic businessLogic = new GenericBusinessLogic ()) {
					await businessLogic.Delete (ModelName, data.PkId);
				}

				(ModelList as List<Object>).Remove (data);
				LoadData();
			} catch (Exception e) {
				UserInterfaceUtils.ShowError(this, e, "Устгах боломжгүй байна.");
			}
			finally {
				UserInterfaceUtils.CloseLoading();
			}
		}

		/// <summary>
		/// Hands the selected entity back as a one-item list through the stored callback, then
		/// closes this activity.
		/// </summary>
		protected void Choose()
		{
			try {
				IInfoEntity e = this.TreeView.SelectedItem as IInfoEntity;
				if(e == null) return;
				
				if (SetSelectedObjectAction == null) return;

				var list = new List<Object>{ e };
				
				SetSelectedObjectAction(list);
				this.Finish ();
			} catch (Exception e) {
				UserInterfaceUtils.ShowError(this, e, "Устгах боломжгүй байна.");
			}
			finally {
				UserInterfaceUtils.CloseLoading();
			}
		}



		void OnRefreshClick ()
		{
			LoadData ();
		}

		void OnCellDoubleTap (object sender, GridDoubleTappedEventArgs e)
		{
			Choose ();
		}

		/// <summary>
		/// Receives the chosen objects; InitControls sets it from BaseInfoListActivity.
		/// </summary>
		Action<List<Object>> SetSelectedObjectAction;

		public void beSearch_SearchValue (object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Fills SubGroup for a group from the flat list and recurses into each child, so a whole
        /// branch is built from its root. SubGroup is assigned only when a child exists, so leaves
        /// keep their previous value. Parent links must not form a cycle, or the recursion never
        /// ends.
        /// </summary>
        public void CalcNodes(ItemGroup itemGroup, List<ItemGroup> list)
        {
            if (list.Any(a => a.ParentPkId == itemGroup.PkId))
            {
                itemGroup.SubGroup = list.Where(a => a.ParentPkId == itemGroup.PkId).ToList();
                foreach (var itm in itemGroup.SubGroup)
                    CalcNodes(itm, list);
            }
        }
	}
}
