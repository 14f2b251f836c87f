/*
 * Base Android screen for listing documents: it shows rows in a grid, or in a list view when the
 * layout has no grid, and builds toolbar entries and swipe buttons according to the user's
 * permissions. Menu choices, swipes and double taps are routed to shared edit and delete actions
 * that work on the selected row. Editing and creating resolve a menu entry to an activity type and
 * start it with the document key. The list also registers its reload action so the opened document
 * screen can refresh it. Derived screens supply the business logic, columns, row adapter and
 * printing.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Droid.Utils;
using System;
using System.Collections.Generic;

using Syncfusion.SfDataGrid;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using Menu = SolmeVik.FENVOTRO.Entity.Menu;

namespace SolmeVik.Droid.UI
{
    public class BaseDocumentListActivity : BaseAppCompatActivity
    {

        public virtual GridControl GridControl { get; set; } = null;

        public virtual ListView ListView { get; set; } = null;

        public override void InitPermissions()
        {
            ActivityId += "";

            // Permissions are looked up by ActivityId, so ActivityId must be set before this runs.
            this.permissions = ApplicationUtils.GetPermissions(ActivityId);
        }

        /// <summary>
        /// The base returns null, so Delete throws and shows the error unless a derived class
        /// overrides this.
        /// </summary>
        protected virtual IDocumentBusinessLogic GetBusinessLogic()
        {
            return null;
        }
        
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        public override void CheckPermissions()
        {
            base.CheckPermissions();
        }

        /// <summary>
        /// Item ids match those added in InitToolBar: 1 new, 2 edit, 3 delete after a confirmation
        /// question, 4 print, 5 reload.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            item.SetChecked(true);

            switch (item.ItemId)
            {
                case 1:
                    this.ShowNewDocument();
                    break;
                case 2:
                    this.Edit();
                    break;
                case 3:
                    UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", () => this.Delete());
                    break;
                case 4:
                    this.PrintDocument();
                    break;
                case 5:
                    this.LoadData();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void InitToolBar(IMenu menu)
        {
            bool useCustomButtons = ControlUtils.IsUseCustomPermissionButton;

            // With custom permission buttons no menu items are added. Otherwise reload is always
            // added, and the other items only when the matching permission is held.
            if (!useCustomButtons)
            {
                menu.Add(0, 5, 0, "Сэргээх");
                if (HasPermission(PermissionValue.NEW))
                    menu.Add(0, 1, 0, "Шинэ");
                if (HasPermission(PermissionValue.EDIT))
                    menu.Add(0, 2, 0, "Засах");
                if (HasPermission(PermissionValue.DELETE))
                    menu.Add(0, 3, 0, "Устгах");
                bool canPrint = HasPermission(PermissionValue.PRINT);
                if (canPrint)
                    menu.Add(0, 4, 0, "Хэвлэх");
            }
        }

        public override void InitControls()
        {
            try
            {
                // The grid is looked up first; the list view is only used when the layout has no
                // grid.
                GridControl = this.FindViewById<GridControl>("gridControl");
                if (GridControl == null)
                    ListView = this.FindViewById<ListView>("listView");
                // Swipe buttons and columns are added after the lookup because both check
                // GridControl for null.
                this.InitShipeBar();
                InitGridColumns();
                if (GridControl != null)
                    this.GridControl.GridDoubleTapped += (object sender, GridDoubleTappedEventArgs e) => this.Edit();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
        }

        /// <summary>
        /// Swipe buttons exist only in grid mode, and each one only when the user holds the
        /// matching edit or delete permission.
        /// </summary>
        protected virtual void InitShipeBar()
        {
            bool useEditSw = GridControl != null && HasPermission(PermissionValue.EDIT);
            
            if (useEditSw)
            {
                GridControl.AddSwipeButton("btnEdit", "ЗАСАХ", Color.ParseColor("#009EDA")).Click += (object sender, EventArgs e) => this.Edit();
            }

            bool useDeleteSw = GridControl != null && HasPermission(PermissionValue.DELETE);

            if (useDeleteSw)
            {
                GridControl.AddSwipeButton("btnDelete", "УСТГАХ", Color.ParseColor("#DC595F")).Click += (object sender, EventArgs e) => UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", () => this.Delete());
            }
        }

        /// <summary>
        /// In grid mode the list becomes the items source and the grid is refreshed; otherwise a
        /// row adapter is built for the list view.
        /// </summary>
        protected virtual void SetDatasource<T>(List<T> list)
        {
            if (GridControl != null)
            {
                this.GridControl.ItemsSource = list;
                this.GridControl.Refresh();
            }
            else
            {
                this.ListView.Adapter = this.GetRowAdapter(list);
            }
        }
        protected virtual BaseRowAdapter<T> GetRowAdapter<T>(List<T> list)
        {
            return new BaseRowAdapter<T>(this, list, null);
        }

        /// <summary>
        /// With no argument the current selection is used. After the delete is awaited the list is
        /// reloaded; an empty selection only shows a warning and skips the reload.
        /// </summary>
        public async void Delete(IDocumentListModel selectedRow = null)
        {
            try
            {
                if (selectedRow == null)
                    selectedRow = this.GetSelectedRow();

                if (selectedRow != null)
                    await this.GetBusinessLogic().DeleteDocument(selectedRow.DocumentPkId, selectedRow.DocumentType);
                else
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Устгах мэдээлэл олдсонгүй.", "Анхааруулга");
                    return;
                }
                this.LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the selected row as an existing document, never as a copy.
        /// </summary>
        public void Edit(IDocumentListModel selectedRow = null)
        {
            try
            {
                if (selectedRow == null)
                    selectedRow = this.GetSelectedRow();

                if (selectedRow != null)
                    this.ShowDocumentActivity(selectedRow, false);
                else
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Засах мэдээлэл олдсонгүй.", "Анхааруулга");
                    return;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// The static LoadDataAction lets the opened document activity reload this list. Keys are
        /// passed only when pkId is not null, and isCopy is stored as a number: false gives 0, true
        /// gives 1.
        /// </summary>
        protected virtual void ShowDocumentActivity(string viewSource, long? pkId = null, bool isCopy = false)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                Type docType = ApplicationUtils.GetMenuType(viewSource);
                Dictionary<string, object> docParams = new Dictionary<string, object>();
                BaseDocumentActivity.LoadDataAction = this.LoadData;
                if (pkId != null)
                {
                    docParams["PkId"] = Convert.ToInt64(pkId);
                    docParams["IsCopy"] = Convert.ToInt64(isCopy);
                }
                ActivityUtils.StartActivity(docType, this, docParams);
            }
            catch
            {
                // Rethrows unchanged, so callers such as Edit and ShowNewDocument show the error.
                throw;
            }
        }

        protected virtual void ShowDocumentActivity(IDocumentListModel documentListModel, bool isCopy)
        {
            // The row's DocumentType picks the menu entry whose LinkSource names the activity to
            // open.
            Menu menu = ApplicationUtils.GetMenu(documentListModel.DocumentType);
            if (menu != null)
            {
                ShowDocumentActivity(menu.LinkSource, documentListModel.DocumentPkId, isCopy);
            } 
            else 
            {
                // Rows with no matching menu go to ShowUnknownDocumentActivity, which throws in
                // the base.
                ShowUnknownDocumentActivity(documentListModel, isCopy);
            }
        }

        void ShowNewDocument()
        {
            try
            {
                // The document type is the activity id with "List" removed, for example
                // "OrderList" becomes "Order"; ids not ending in "List" are used as they are.
                string documentType = ActivityId.EndsWith("List") ? ActivityId.Replace("List", "") : ActivityId;
                ShowDocumentActivity(documentType);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// When no menu matches, nothing is opened and no message is shown.
        /// </summary>
        protected virtual void ShowDocumentActivity(string documentType)
        {
            bool hasMenu = false;
            Menu menu = ApplicationUtils.GetMenu(documentType);
            if (menu != null)
            {
                hasMenu = true;
            }
            
            if (hasMenu) {
                // A pkId of 0 is not null, so the new document receives PkId 0 and IsCopy 0.
                ShowDocumentActivity(menu.LinkSource, 0,  false);
            }
        }

        protected virtual void ShowUnknownDocumentActivity(IDocumentListModel documentListModel, bool isCopy)
        {
            throw new Exception("DocumentType not found !");
        }

        protected virtual void InitGridColumns()
        {
            if (GridControl != null)
            {
                // Adds a date column bound to DocumentDate and sized to its cells.
                GridUtils.AddColumn(GridControl, "DocumentDate", "Огноо", true, ColumnSizer.SizeToCells, GridFieldType.Date, 0);
            }
        }

        /// <summary>
        /// Only the grid has a selection here; in list view mode this returns null, so Edit and
        /// Delete show their warnings unless a derived class overrides it.
        /// </summary>
        protected virtual IDocumentListModel GetSelectedRow()
        {
            IDocumentListModel selectedRow = null;

            if (this.GridControl != null)
            {
                selectedRow = this.GridControl.SelectedItem as IDocumentListModel;
            }

            return selectedRow;
        }

        /// <summary>
        /// Menu item 4 calls this; the base does nothing, so printing happens only in derived
        /// classes that override it.
        /// </summary>
        public virtual void PrintDocument()
        {

        }
    }
}
