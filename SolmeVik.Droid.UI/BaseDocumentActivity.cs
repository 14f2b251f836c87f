/*
 * Provides a base Android screen for entering and editing one document, whose data is held as a
 * dictionary of models keyed by entity type name. On load, a nonzero PkId (set from the intent's
 * "PkId" extra in InitControls) puts the screen in edit mode. It then fetches the document through
 * the business logic from GetBusinessLogic, fills the controls and binds them; otherwise Clear
 * starts a fresh document under a new key. Save runs a fixed chain of overridable fill and hook
 * steps, then sends every model, plus rows collected under "Deleted", to the business logic.
 * Subclasses supply the business logic, model types, grid and binding by overriding virtual
 * members, which here do nothing or return null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.Droid.Controls.Inherited;
using Android.Graphics;
using Syncfusion.SfDataGrid;

namespace SolmeVik.Droid.UI
{
    public class BaseDocumentActivity : BaseAppCompatActivity, IBaseDocumentView
    {
        #region "Fields and Ctors"
        /// <summary>
        /// Starts in add mode with an empty ModelTypes list, so PrepareModelTypes will ask
        /// GetDocumentModelTypes for the list unless a subclass fills it first.
        /// </summary>
        public BaseDocumentActivity() : base()
        {
            this.EntryMode = EntryMode.Add;
            this.ModelTypes = new List<Type>();
        }

        /// <summary>
        /// Бүртгэл/Засвар
        /// </summary>
        public EntryMode EntryMode { get; set; }

        public long PkId { get; set; }

        /// <summary>
        /// When IsCopy is set, OnLoadActivity moves the incoming PkId here before LoadData gives
        /// PkId a new key, so the source document can still be fetched.
        /// </summary>
        public long CopyPkId { get; set; }

        public virtual string DocumentType { get; set; }

        public virtual string DocumentNumber { get; set; }

        public virtual DateTime DocumentDate { get; set; }

        public virtual string DocumentDesc { get; set; }

        /// <summary>
        /// Ном (Журнал) үүссэн эсэх
        /// </summary>
        public bool HasJournal { get; set; }

        public bool IsSaving { get; set; }

        public bool IsTemporarySaving { get; set; }

        public bool IsSaved { get; set; }

        public bool IsCopy { get; set; }
        public bool IsLoading { get; set; }

        /// <summary>
        /// SetModels keys each entry by the entity type's Name; the key "Deleted" is kept for a
        /// List&lt;object&gt; of removed rows that SaveToDb sends separately.
        /// </summary>
        public Dictionary<string, object> Models { get; set; }

        public List<Type> ModelTypes { get; set; }

        public bool IsShowWaitForm { get; set; }

        public bool AllowCopy { get; set; }

        public bool IsRefreshJournal { get; set; }

        public bool UseDocumentNumbering { get; set; }

        public long BaseReferenceDocumentPkId { get; set; }
        #endregion "Fields and Ctors"

        #region "Override methods"
        #region "Permission"

        public override void CheckPermissions()
        {

        }

        public virtual void FillModel()
        {

        }

        public virtual void RefreshTotal()
        {

        }

        public override void InitPermissions()
        {
            this.permissions = ApplicationUtils.GetPermissions(this.ActivityId);
        }
        #endregion "Permission"
        /// <summary>
        /// Конструктор наследагчлаар үүсгэхэд бизнес логиг заавал агуулна
        /// </summary>
        protected virtual IDocumentBusinessLogic GetBusinessLogic()
        {
            IDocumentBusinessLogic businessLogic = null;
            return businessLogic;
        }

        /// <summary>
        /// Талбарыг цэвэрлэж формыг анх байсан байдалруу нь оруулна
        /// </summary>
        public override void ClearControls()
        {
            base.ClearControls();
            // The date comes from GetDocumentDate, which by default is today's date with the time
            // part set to midnight.
            this.DocumentDate = this.GetDocumentDate();
            this.DocumentDesc = string.Empty;
            this.DocumentNumber = string.Empty;
            this.EntryModeChanged();
            RefreshTotal();
        }

        public override void InitControls()
        {
            base.InitControls();

            // The extra is first read as nullable, so a screen started without "PkId" stays in add
            // mode; only when present is it read again as a plain long.
            long? documentPkId = this.Intent.GetObject<long?>("PkId");
            if (documentPkId != null)
            {
                this.EntryMode = EntryMode.Edit;
                this.PkId = this.Intent.GetObject<long>("PkId");
            }
            // The static callback is captured per instance at init, so Save later uses the value
            // that was set when this screen opened.
            this.loadDataAction = null;
            if (LoadDataAction != null)
                this.loadDataAction = LoadDataAction;
        }

        protected virtual List<Type> GetDocumentModelTypes(string documentType)
        {
            return null;
        }

        protected virtual DateTime GetDocumentDate()
        {
            return DateTime.Now.Date;
        }

        public virtual void EntryModeChanged()
        {
        }

        protected virtual void PrepareModelTypes()
        {
            // A list already filled by a subclass is kept; only an empty list is replaced, and the
            // result is null unless GetDocumentModelTypes is overridden.
            if (this.ModelTypes.Count > 0)
                return;

            this.ModelTypes = this.GetDocumentModelTypes(this.DocumentType);
        }

        public virtual void Clear()
        {
            // A fresh key and add mode come first, so PrepareDataSource, binding and the
            // EntryModeChanged call inside ClearControls all see a new document.
            this.PkId = EntityUtils.CreateNewPkId();
            this.EntryMode = EntryMode.Add;

            this.PrepareDataSource();
            this.BindDataSources(this.Models);

            this.ClearControls();
        }

        protected virtual void SetModel(string modelName, object model)
        {
            this.Models[modelName] = model;
        }

        protected virtual void SetModels(GenericObjectSet genericObjectSet)
        {
            // The index rises before each Get, so the first model type reads entry 1, the second
            // entry 2, and so on: for ModelTypes [A, B], A gets Get(1) and B gets Get(2).
            // ModelTypes order must match the order of the returned set.
            int index = 0;
            foreach (Type modelType in this.ModelTypes)
            {
                index++;
                // each entity type's rows come as a JSON array; the screens read them as a List<object>
                object model = genericObjectSet.Get(index);
                this.SetModel(modelType.Name, model is Newtonsoft.Json.Linq.JArray rows ? rows.ToObject<List<object>>() : model);
            }
        }

        protected virtual long GetPkId()
        {
            long pkId = this.PkId;
            if (this.IsCopy)
                pkId = this.CopyPkId;
            return pkId;
        }

        protected virtual async Task GetDocument()
        {
            // When copying, the source is read by CopyPkId, while PkId already holds the new key
            // that LoadData assigned.
            GenericObjectSet genericObjectSet = await this.GetBusinessLogic().GetDocument(this.IsCopy ? this.CopyPkId : this.PkId, this.ModelTypes);
            SetModels(genericObjectSet);
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            this.IsLoading = true;
            bool isEdit = false;
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                if (this.IsCopy)
                    this.CopyPkId = this.PkId;

                // The mode is decided only by PkId: zero means add, and any other value means
                // edit.
                this.EntryMode = this.PkId == 0 ? EntryMode.Add : EntryMode.Edit;

                isEdit = this.EntryMode == EntryMode.Edit;
                if (isEdit)
                    this.LoadData();
                else
                    this.Clear();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Цонхыг харуулах боломжгүй байна.");
            }
            finally
            {
                // In edit mode LoadData is async void and returns at its first await, so hiding
                // the loading indicator and resetting IsLoading are left to LoadData's own
                // finally. In add mode Clear ran to the end, so they are reset here.
                if (!isEdit)
                {
                    this.IsLoading = false;
                    UserInterfaceUtils.CloseLoading();
                }
            }
        }

        /// <summary>
        /// Асинхронээр дуудаж датаг татна.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                // A copy gets a new key and add mode before fetching, so GetEntryStatus reports
                // ADDED and the copy is saved as a new record.
                if (this.IsCopy)
                {
                    this.PkId = EntityUtils.CreateNewPkId();
                    this.EntryMode = EntryMode.Add;
                }
                // Data sources are prepared before the fetch; controls are filled and bound only
                // after the models arrive.
                this.PrepareDataSource();
                await GetDocument();
                this.FillControls();
                this.BindDataSources(this.Models);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Цонхыг харуулах боломжгүй байна.");
            }
            finally
            {
                this.IsLoading = false;
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Сервер дээр байгаа датаг view дээр bind хийнэ.
        /// </summary>
        public virtual void BindDataSources(Dictionary<string, object> dataSources)
        {
        }

        /// <summary>
        /// Энд таны datasource-тай холбоотой бэлтгэл ажлыг дуудна
        /// Энэ нь эхлээд нэг л удаа ажиллах ба
        /// мөн гүйлгээг цэвэрлэх үйлдэм ажиллах бүр ажиллана
        /// </summary>
        protected virtual void PrepareDataSource()
        {
        }

        protected virtual void FillDocument()
        {
        }

        protected virtual void FillDocumentReference()
        {
        }

        /// <summary>
        /// Энд гүйлгээний батламжийн аргументийг дүүргэнэ
        /// </summary>
        protected virtual void FillDocumentApproval()
        {
        }

        public string GetEntryStatus()
        {
            // Maps the screen mode onto the entity status constants: add gives ADDED, and edit
            // gives MODIFIED.
            return this.EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;
        }

        /// <summary>
        /// Энд гүйлгээг валидаци хийнэ.
        /// </summary>
        protected virtual void ValidateBusinessObject()
        {

        }

        /// <summary>
        ///  Энд DB рүү баримтыг хадгална.
        /// </summary>
        protected virtual async Task SaveToDb()
        {
            // Subclass validation runs first; any exception it throws stops the save before the
            // set is built and reaches Save's catch.
            this.ValidateBusinessObject();
            GenericObjectSet genericObjectSet = new GenericObjectSet();
            foreach (KeyValuePair<string, object> item in this.Models)
            {
                // Every model except the "Deleted" list is checked by BusinessObjectValidator and
                // added to the set in dictionary enumeration order.
                if (item.Key != "Deleted")
                {
                    BusinessObjectValidator.Validate(item.Value);
                    genericObjectSet.Set(item.Value);
                }
            }
            if (this.Models.ContainsKey("Deleted"))
            {
                // Removed rows are grouped in the set under their runtime type name, so rows of
                // different entity types go to separate lists.
                foreach (object entity in (this.Models["Deleted"] as List<object>))
                {
                    genericObjectSet.AddObjectToList(entity.GetType().Name, entity);
                }
            }
            await this.GetBusinessLogic().SaveDocument(genericObjectSet);
        }

        protected virtual void DeleteDb()
        {
            this.GetBusinessLogic().DeleteDocument(this.PkId, this.ModelTypes);
        }

        protected virtual GridControl GetGridView()
        {
            GridControl view = null;
            return view;
        }

        protected T GetSelectedRow<T>()
        {
            // GetGridView must return a grid that is also an SfDataGrid; its SelectedItem is cast
            // to T.
            return (T)((SfDataGrid)this.GetGridView()).SelectedItem;
        }

        protected virtual void DeleteRow<T>()
        {
            try
            {
                var row = this.GetSelectedRow<T>();
                if (row == null)
                    return;

                // In add mode no row is queued for deletion. In edit mode, rows whose status is
                // ADDED are only removed from the grid; other rows are marked DELETED and queued
                // under "Deleted" for SaveToDb.
                if (this.EntryMode == EntryMode.Edit)
                {
                    if ((row as IStatusable).Status != EntityStatus.ADDED)
                    {
                        (row as IStatusable).Status = EntityStatus.DELETED;
                        (this.Models["Deleted"] as List<object>).Add(row);
                    }
                }

                GridControl view = this.GetGridView();
                ((view.ItemsSource as BindingList<T>) as ICollection<T>).Remove(row);

                this.RefreshTotal();
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        public virtual void Delete()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // The steps run in this order: delete in storage, mark saved, run the AfterDelete
                // hook, close the screen, then hide loading and notify.
                this.DeleteDb();
                this.IsSaved = true;
                this.AfterDelete();
                this.Finish();
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай устгалаа", "Гүйлгээ");
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Баримтыг устгах боломжгүй байна");
            }
        }

        public virtual void Copy()
        {

        }

        /// <summary>
        /// Баталгаажуулалт болон хэвлэх ажлыг энд хэрэгжүүлнэ.
        /// </summary> 
        public virtual void BeforeSave(){}

        public virtual async Task AfterSave()
        {
        }

        public virtual void AfterDelete()
        {
        }

        public virtual async Task Save()
        {
            try
            {
                // Failed control validation returns before any flag or indicator is set; the
                // finally still resets IsSaving.
                if (this.ValidateControls() == false)
                    return;

                this.IsSaving = true;

                UserInterfaceUtils.ShowLoading(this);
                // Models are filled before the document header, references and approval arguments,
                // and BeforeSave runs last, right before the write.
                this.FillModel();
                this.FillDocument();
                this.FillDocumentReference();
                this.FillDocumentApproval();
                this.BeforeSave();
                await this.SaveToDb();

                this.IsSaved = true;
                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа", this.Title);

                UserInterfaceUtils.CloseLoading();
                await this.AfterSave();

                // With a captured callback, the screen closes and the callback runs; without one,
                // Clear readies the same screen for a new document.
                if (this.loadDataAction != null)
                {
                    this.Finish();
                    this.loadDataAction();
                }
                else
                    this.Clear();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Хадгалах боломжгүй байна");
            }
            finally
            {
                // Reset on every exit path, including failure and early return, so a later Save is
                // not left marked as in progress.
                this.IsSaving = false;
            }
        }
        #endregion "Override methods"

        #region "Events and Handlers"
        /// <summary>
        /// Shared by all instances; it is read in InitControls, so it has to be set before the
        /// screen initialises its controls.
        /// </summary>
        static public Action LoadDataAction;

        Action loadDataAction = null;
        #endregion "Events and Handlers"
    }
}
