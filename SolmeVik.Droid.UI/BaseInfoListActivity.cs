/*
 * Shows records of one model in a grid, or in a list view when the layout has no grid, with
 * search, add, edit, delete and choose actions, and can serve as a picker that returns rows to a
 * caller. InitControls reads Intent extras, wires controls and calls LoadData, which fetches rows
 * through GenericBusinessLogic, keeps them in ModelList and binds them with SetDatasource.
 * Search-box edits stamp lastSearchKeyPress, and a background loop started in OnResume polls that
 * stamp. Once typing pauses it calls SearchValue, which filters ModelList in memory or reloads
 * from the server when mobile paging is on. Choose hands the current row, or the accumulated
 * SelectedItems, to the static callbacks and closes the activity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using SolmeVik.Droid.Controls;
using Android.Views.InputMethods;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.SfDataGrid;
using GridHyperlinkColumn = SolmeVik.Droid.Controls.GridHyperlinkColumn;
using GridUtils = SolmeVik.Droid.Controls.GridUtils;
using SolmeVik.FENVOTRO.Utils.Delegates;

namespace SolmeVik.Droid.UI
{
    public class BaseInfoListActivity : BaseAppCompatActivity
    {
        #region ### Variable ###

        /// <summary>
        /// Model name that LoadData passes to GetAll; ModelName below is used by Delete and sent to
        /// the entry form.
        /// </summary>
        public string ListModelName { get; set; }
        public string ModelName { get; set; }

        /// <summary>
        /// Activity type that ShowInfo and Add start with an Intent.
        /// </summary>
        public System.Type EntryFormType;

        /// <summary>
        /// Last full result of LoadData, which SearchValue filters in memory; Delete casts it to
        /// List&lt;object&gt; to remove the deleted row.
        /// </summary>
        public IEnumerable ModelList { get; set; }

        /// <summary>
        /// Null means no search is pending. A typed change sets it to now, a committed change sets
        /// it ten seconds back so the next poll searches at once, and SearchValue clears it.
        /// </summary>
        DateTime? lastSearchKeyPress = null;
        /// <summary>
        /// {0} receives the search text with single quotes doubled; used only on the mobile-pager
        /// path. For O'Neil it gives (Id LIKE N'%O''Neil%' OR Name LIKE N'%O''Neil%').
        /// </summary>
        public string SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
        /// <summary>
        /// Decided on the first LoadData only, because EndSearch turns true right after
        /// CodeEditUtils.UseMobilePager is asked.
        /// </summary>
        private bool IsMobilePager = false;
        private bool EndSearch = false;
        /// <summary>
        /// Recreated on each resume and cancelled on pause, which ends the Search loop of that
        /// period.
        /// </summary>
        private CancellationTokenSource searchCancellation;
        #endregion

        #region ### Property ###

        public BaseInfoListActivity() { LayoutName = "ui_baseinfo_list"; }

        public virtual GridControl GridControl { get; set; }
        public virtual SmartListView ListView { get; set; }
        protected SmartBarcodeEdit sbeSearch { get; set; }
        /// <summary>
        /// Instance copies of the static callbacks, taken in InitControls; the toolbar, swipe
        /// buttons and Choose check only these copies.
        /// </summary>
        protected Action<List<object>> CodeEditSetSelectedObjectListAction;
        protected Action<object> CodeEditSetSelectedObjectAction;
        /// <summary>
        /// Set by the calling screen before it starts this activity; this class reads them but
        /// never clears them.
        /// </summary>
        public static Action<List<object>> SetSelectedObjectListAction;
        public static Action<object> SetSelectedObjectAction;
        /// <summary>
        /// Rows gathered across SelectionChanged events for multi-select; SetDatasource selects
        /// them again after each rebind.
        /// </summary>
        private List<object> SelectedItems { get; set; }

        /// <summary>
        /// Extra where-clause read from the "Criteria" extra; LoadData uses its ToString().
        /// </summary>
        public object Criteria { get; set; }

        public bool UseDataPermission { get; set; } = true;

        private bool AllowMultiSelect { get; set; } = false;

        /// <summary>
        /// Passed to CodeEditUtils.UseMobilePager to decide whether searching happens on the
        /// server.
        /// </summary>
        public string CodeEditId { get; set; } = string.Empty;

        #endregion

        #region ### Lifecycle ###

        protected override void OnResume()
        {
            base.OnResume();
            searchCancellation = new CancellationTokenSource();
            // Starts one polling loop per resume; it runs off the UI thread until OnPause cancels
            // the token.
            AsyncUtils.RunAsync(Search);
        }

        protected override void OnPause()
        {
            // The loop notices cancellation at its next check, after at most one 500 ms sleep.
            searchCancellation?.Cancel();
            base.OnPause();
        }

        #endregion

        #region ### Event ###

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            item.SetChecked(true);

            // Ids match the items added in InitToolBar: 1 add, 2 edit, 3 delete, 4 choose, 5
            // reload; deleting from the menu skips the confirmation the swipe button asks for.
            switch (item.ItemId)
            {
                case 1:
                    ShowInfo();
                    break;

                case 2:
                    ShowInfo(EntryMode.Edit);
                    break;

                case 3:
                    Delete();
                    break;

                case 4:
                    Choose();
                    break;

                case 5:
                    LoadData();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void GridControl_GridDoubleTapped(object sender, GridDoubleTappedEventArgs e)
        {
            Choose();
        }

        #endregion

        #region ### Function ###

        /// <summary>
        /// Order matters: callbacks are copied before InitShipeBar so the choose button can appear,
        /// and the grid is found before InitGridColumns adds columns to it.
        /// </summary>
        public override void InitControls()
        {
            try
            {
                //Form задаа цонхноос дуудсан бол мессежийг авна.
                CodeEditSetSelectedObjectAction = null;
                if (SetSelectedObjectAction != null) CodeEditSetSelectedObjectAction = SetSelectedObjectAction;

                CodeEditSetSelectedObjectListAction = null;
                if (SetSelectedObjectListAction != null) CodeEditSetSelectedObjectListAction = SetSelectedObjectListAction;

                GridControl = ResourcesUtils.FindViewById<GridControl>(this, "gridControl");

                // The list view is looked up only when the layout has no grid.
                if (GridControl == null)
                    ListView = ResourcesUtils.FindViewById<SmartListView>(this, "listView");

                sbeSearch = ResourcesUtils.FindViewById<SmartBarcodeEdit>(this, "sbeSearch");

                if (GridControl != null)
                    GridControl.GridDoubleTapped += GridControl_GridDoubleTapped;

                InitShipeBar();

                InitGridColumns();

                if (Intent.GetObject<string>("Criteria") != null)
                {
                    Criteria = Intent.GetObject<string>("Criteria");
                }

                if (Intent.HasExtra("UseDataPermission"))
                {
                    UseDataPermission = Intent.GetObject<bool>("UseDataPermission");
                }

                if (Intent.HasExtra("CodeEditId"))
                {
                    CodeEditId = Intent.GetObject<string>("CodeEditId");
                }

                if (Intent.HasExtra("AllowMultiSelect"))
                {
                    AllowMultiSelect = Intent.GetObject<bool>("AllowMultiSelect");
                    if (GridControl != null && AllowMultiSelect)
                        GridControl.SelectionMode = SelectionMode.Single;
                }

                bool hasSbeSearch = sbeSearch != null;

                if (hasSbeSearch)
                {
                    // Committing a value backdates the stamp by ten seconds so the next poll
                    // passes the 1200 ms wait at once.
                    sbeSearch.EditValueChanged += (sender, args) =>
                    {
                        lastSearchKeyPress = DateTime.Now.AddSeconds(-10);
                    };

                    // Each keystroke restarts the 1200 ms wait before a search.
                    sbeSearch.EditValueChanging += (sender, args) =>
                    {
                        lastSearchKeyPress = DateTime.Now;
                    };
                }

                if (GridControl != null)
                {
                    // Toggles selection: the current item is added if new; if it is already held
                    // and the event removed items, the first removed item is dropped instead.
                    GridControl.SelectionChanged += (sender, args) =>
                    {
                        //SelectionChanged event-д Remove Add дээрээр байж олон сонголтыг дэмжинэ.
                        if (GridControl.CurrentItem == null)
                            return;

                        if (!SelectedItems.Contains(GridControl.CurrentItem))
                        {
                            SelectedItems.Add(GridControl.CurrentItem);
                        }
                        else if (args.RemovedItems?.Count > 0)
                        {
                            SelectedItems.Remove(args.RemovedItems[0]);
                        }
                    };
                }

                // Must exist before LoadData, since SetDatasource walks it.
                SelectedItems = new List<object>();

                LoadData();
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Цонх харуулах боломжгүй байна.");
            }
        }

        /// <summary>
        /// Empty input also clears sort descriptions. The source is set to null first so the grid
        /// rebinds even to the same list, then remembered selections still present are reselected.
        /// Without a grid nothing is bound here.
        /// </summary>
        protected virtual void SetDatasource<T>(List<T> list)
        {
            if (GridControl != null)
            {
                if (list == null || list.Count == 0)
                    GridControl.SortColumnDescriptions = new SortColumnDescriptions();

                GridControl.ItemsSource = null;
                GridControl.ItemsSource = list;

                // Every caller in this class passes a List<object>, so the cast yields the same
                // list.
                List<object> _list = list as List<object>;

                foreach (var item in SelectedItems.ToList())
                {
                    if (_list.Contains(item))
                        GridControl.SelectedItems.Add(item);
                }

                GridControl.View.Refresh();
                GridControl.Refresh();
            }
        }

        protected virtual BaseRowAdapter<T> GetRowAdapter<T>(List<T> list) 
        {
            // Default adapter over the list bound to this activity, with null as third argument;
            // subclasses can override it.
            return new BaseRowAdapter<T>(this, list, null);
        }

        /// <summary>
        /// Reload is always offered; add, edit and delete depend on permissions, and choose appears
        /// only when a caller callback exists.
        /// </summary>
        protected override void InitToolBar(IMenu menu)
        {
            menu.Add(0, 5, 0, "Сэргээх");

            bool canAdd = HasPermission("Add");
            if (canAdd) menu.Add(0, 1, 0, "Нэмэх");

            bool hasMessage = CodeEditSetSelectedObjectAction != null || CodeEditSetSelectedObjectListAction != null;

            if (hasMessage)
                menu.Add(0, 4, 0, "Сонгох");

            bool canEdit = HasPermission("Edit");
            if (canEdit)
                menu.Add(0, 2, 0, "Засах");

            bool canDel = HasPermission("Delete");
            if (canDel)
                menu.Add(0, 3, 0, "Устгах");
        }

        /// <summary>
        /// Same rules as the toolbar for swipe buttons, and only when a grid is present; delete
        /// asks a yes/no question before calling Delete.
        /// </summary>
        protected virtual void InitShipeBar()
        {
            if (GridControl != null)
            {
                bool hasMessage = CodeEditSetSelectedObjectAction != null || CodeEditSetSelectedObjectListAction != null;

                if (hasMessage)
                {
                    var btnChoose = GridControl.AddSwipeButton(
                        "btnChoose", "СОНГОХ",
                        Android.Graphics.Color.ParseColor("#FFE682"));
                    btnChoose.Click += delegate
                    {
                        Choose();
                    };
                }

                bool canEdit = HasPermission("Edit");

                if (canEdit)
                {
                    var btnEdit = GridControl.AddSwipeButton(
                        "btnEdit", "ЗАСАХ",
                        Android.Graphics.Color.ParseColor("#009EDA"));
                    btnEdit.Click += delegate
                    {
                        ShowInfo(EntryMode.Edit);
                    };
                }

                bool canDel = HasPermission("Delete");
                if (canDel)
                {
                    var btnDelete = GridControl.AddSwipeButton(
                        "btnDelete", "УСТГАХ",
                        Android.Graphics.Color.ParseColor("#DC595F"));
                    btnDelete.Click += delegate
                    {
                        UserInterfaceUtils.ShowQuestion(this,
                            "Устгахдаа итгэлтэй байна уу?",
                            "Асуулт", Delete);
                    };
                }
            }
        }

        /// <summary>
        /// With mobile paging the search text goes into the server where-clause; otherwise the full
        /// set is fetched and filtered locally. Example: Criteria "Active=1" and text "ab" give
        /// "(Active=1) AND ((Id LIKE N'%ab%' OR Name LIKE N'%ab%'))".
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (GenericBusinessLogic bl = new GenericBusinessLogic())
                {
                    // A null Criteria becomes an empty string, which selects the branch without
                    // the leading AND.
                    string where = (Criteria == null ? "" : Criteria.ToString()) + "";

                    if (!EndSearch)
                        IsMobilePager = CodeEditUtils.UseMobilePager(CodeEditId);
                    EndSearch = true;

                    if (IsMobilePager)
                    {
                        if (!string.IsNullOrEmpty(where))
                            where = string.Format("({0}) AND ({1})", where,
                                string.Format(SearchFormat, (sbeSearch.EditValue + "").Replace("'", "''")));
                        else
                            where = string.Format("({0})",
                                string.Format(SearchFormat, (sbeSearch.EditValue + "").Replace("'", "''")));
                    }

                    List<object> list = await bl.GetAll(ListModelName, where, "", UseDataPermission);
                    ModelList = list;

                    if (ModelList != null)
                    {
                        // Without paging, a non-empty search box sends the fresh list through
                        // SearchValue so the filter survives a reload.
                        if (!IsMobilePager && !string.IsNullOrEmpty(sbeSearch.EditValue))
                            SearchValue();
                        else
                            SetDatasource(ModelList.Cast<object>().ToList());
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // The loading indicator closes in finally, so it also closes after an error.
                UserInterfaceUtils.CloseLoading();
            }
        }

        public override void InitPermissions()
        {
            permissions = ApplicationUtils.GetPermissions(GetPermissionActivityId());
        }

        /// <summary>
        /// Strips "List" to find the entry form's permission id, e.g. "CustomerList" gives
        /// "Customer"; Replace removes every occurrence, so "ListPriceList" gives "Price".
        /// </summary>
        private string GetPermissionActivityId()
        {
            // Turns a null ActivityId into an empty string so EndsWith does not throw.
            ActivityId += string.Empty;
            return ActivityId.EndsWith("List") ? ActivityId.Replace("List", "") : ActivityId;
        }

        #endregion
        /// <summary>
        /// Null when there is no grid, nothing is selected, or the row does not implement
        /// IInfoEntity.
        /// </summary>
        protected virtual IInfoEntity GetSelectedRow()
        {
            IInfoEntity item = null;
            if(GridControl != null)
                item = GridControl.SelectedItem as IInfoEntity;
            return item;

        }

        /// <summary>
        /// Returns without action when no row is selected; otherwise opens the entry form with the
        /// row's PkId in edit mode.
        /// </summary>
        protected void Add()
        {
            try
            {
                IInfoEntity row = GetSelectedRow();
                if (row == null)
                    return;
                UserInterfaceUtils.ShowLoading(this);
                Intent intent = new Intent(this, EntryFormType);
                intent.PutExtra("PkId", row.PkId);
                intent.PutExtra("EntryMode", EntryMode.Edit.ToString());
                StartActivity(intent);
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Нэмэх боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Add mode sends only ModelName; edit mode also needs a selected row and returns quietly
        /// without one.
        /// </summary>
        protected void ShowInfo(EntryMode editMode = EntryMode.Add)
        {
            try
            {
                Intent intent = new Intent(this, EntryFormType);
                intent.PutExtra("ModelName", ModelName);
                if (editMode == EntryMode.Edit)
                {
                    IInfoEntity row = GetSelectedRow();
                    if (row == null)
                        return;
                    intent.PutExtra("PkId", row.PkId);
                    intent.PutExtra("EntryMode", EntryMode.Edit.ToString());
                }
                StartActivity(intent);
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Цонх харуулах боломжгүй байна.");
            }
        }

        /// <summary>
        /// Runs on the UI thread and clears the stamp first so the poll loop does not repeat the
        /// search. An empty search box restores the full ModelList.
        /// </summary>
        public void SearchValue()
        {
            RunOnUiThread(() =>
            {
                IEnumerable cache = null;
                lastSearchKeyPress = null;

                if (IsMobilePager)
                {
                    LoadData();
                    return;
                }

                if (ModelList == null)
                    return;

                if (string.IsNullOrEmpty(sbeSearch.EditValue))
                    cache = ModelList;
                else
                    cache = ModelList.Cast<object>().Where(q =>
                            MatchesSearch(q, sbeSearch.EditValue + "")).ToList();

                SetDatasource(cache.Cast<object>().ToList());
            });
        }

        /// <summary>
        /// Polls every 500 ms, since continue still passes through finally. Example: a key at 0 ms
        /// is skipped at 500 and 1000 and searched at 1500. Errors are swallowed so the loop keeps
        /// running.
        /// </summary>
        private void Search()
        {
            CancellationToken token = searchCancellation.Token;
            while (!token.IsCancellationRequested)
            {
                try
                {
                    if (!lastSearchKeyPress.HasValue)
                        continue;

                    TimeSpan elapsed = DateTime.Now - lastSearchKeyPress.Value;
                    if (elapsed.TotalMilliseconds < 1200)
                        continue;

                    SearchValue();
                }
                catch
                {
                }
                finally
                {
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Fields searched are the grid's column mapping names, or Id, Name and Barcode without a
        /// grid. A match is a case-insensitive substring in any of those property values; null
        /// values compare as empty strings.
        /// </summary>
        private bool MatchesSearch(object source, string searchText)
        {
            List<string> propertyNames = new List<string> { "Id", "Name", "Barcode" };

            if (GridControl != null)
                propertyNames = GridControl.Columns.Select(q => q.MappingName).Distinct().ToList();

            List<string> values = source.GetType().GetProperties().Where(q =>
                            propertyNames.Contains(q.Name))
                            .Select(e => (SolmeVik.FENVOTRO.Utils.ReflectionUtils.GetPropertyValue(source, e.Name)) + "").ToList();

            return values.Where(q => (q + "").ToLower().Contains((searchText + "").ToLower())).Any();
        }

        /// <summary>
        /// Removes the row locally only after the server delete returns; if it throws, ModelList
        /// and the grid stay unchanged.
        /// </summary>
        protected async void Delete()
        {
            try
            {
                var item = GetSelectedRow();
                if (item == null)
                    return;

                UserInterfaceUtils.ShowLoading(this);
                using (GenericBusinessLogic bl = new GenericBusinessLogic())
                {
                    await bl.Delete(ModelName, item.PkId);
                }
                (ModelList as List<object>).Remove(item);
                SetDatasource(ModelList.Cast<object>().ToList());
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Устгах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Multi-select passes the whole SelectedItems list, single select passes the selected row;
        /// the activity closes only after a callback ran, and returns quietly when there is nothing
        /// to pass or no callback.
        /// </summary>
        protected void Choose()
        {
            try
            {
                if (AllowMultiSelect)
                {
                    if (SelectedItems == null || SelectedItems.Count == 0 || CodeEditSetSelectedObjectListAction == null)
                        return;
                    CodeEditSetSelectedObjectListAction(SelectedItems);
                    Finish();
                }
                else
                {
                    object value = GetSelectedRow();
                    if (value == null || CodeEditSetSelectedObjectAction == null)
                        return;
                    CodeEditSetSelectedObjectAction(value);
                    Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Устгах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Default columns: Id at its own width and Name filling the remaining width. The table
        /// summary row shows the Id count, and the {Id} in the title takes the summary column named
        /// Id.
        /// </summary>
        protected virtual void InitGridColumns()
        {
            if (GridControl != null)
            {
                GridControl.AddColumn("Id", "Код", true,
                    Syncfusion.SfDataGrid.ColumnSizer.None,
                    SolmeVik.Droid.Controls.GridFieldType.String, 0, "");
                GridControl.AddColumn("Name", "Нэр", true,
                    Syncfusion.SfDataGrid.ColumnSizer.LastColumnFill,
                    SolmeVik.Droid.Controls.GridFieldType.String, 0, "");

                GridTableSummaryRow row = new GridTableSummaryRow
                {
                    Title = "Нийт : {Id}",
                    ShowSummaryInRow = true
                };
                row.SummaryColumns.Add(new GridSummaryColumn
                {
                    Name = "Id",
                    MappingName = "Id",
                    Format = "{Count}",
                    SummaryType = Syncfusion.Data.SummaryType.CountAggregate
                });
                
                GridControl.TableSummaryRows.Add(row);
            }
        }
    }
}
