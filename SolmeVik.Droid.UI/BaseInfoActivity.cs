/*
 * Generic add/edit screen for an entity that has an Id and a Name, where the entity type is
 * resolved from the "ModelName" intent extra. OnCreate resolves the type, InitControls reads the
 * entry mode and key from the intent and wires the buttons, and LoadData fetches the record in
 * edit mode before FillControls shows it. Save copies the inputs into Model through FillModel and
 * then either inserts or updates that one entity, or saves it as a batch together with
 * OtherModels. Subclasses can extend FillModel and LoadOtherData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Views;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.Droid.UI
{
	public class BaseInfoActivity : BaseAppCompatActivity
	{
        SmartButton btn_Save;
        SmartButton btn_Delete;

        SmartEditText input_Id;
        SmartEditText input_Name;

        /// <summary>
        /// Extra entities saved in the same batch as Model; the entry keyed "Deleted" is expected
        /// to hold a List&lt;object&gt; of removed entities, and every other value is one entity to
        /// validate and save.
        /// </summary>
        public Dictionary<string, object> OtherModels { get; set; }

        public EntryMode EntryMode { get; set; }
        public string ModelName { get; set; }
        public Type ModelType { get; set; }
        public long? PkId { get; set; }
        public object Model { get; set; }

        /// <summary>
        /// Add mode is only the default; InitControls replaces it when the intent carries an
        /// "EntryMode" extra.
        /// </summary>
        public BaseInfoActivity()
        {
            LayoutName = "ui_baseinfo";
            EntryMode = EntryMode.Add;
        }

        public override void InitPermissions()
        {
            permissions = ApplicationUtils.GetPermissions(ActivityId);
        }

        public override void InitControls()
        {
            // Enum.Parse matches the extra against the enum member names and throws if none
            // matches; the key falls back to 0 when "PkId" is absent.
            if (this.Intent.GetStringExtra("EntryMode") != null)
            {
                EntryMode = (EntryMode)Enum.Parse(typeof(EntryMode), this.Intent.GetStringExtra("EntryMode"));
                PkId = this.Intent.GetLongExtra("PkId", 0);
            }

            btn_Save    = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");
            btn_Delete  = ResourcesUtils.FindViewById<SmartButton>(this, "btnDelete");
            input_Id = ResourcesUtils.FindViewById<SmartEditText>(this, "txtId");
            input_Name  = ResourcesUtils.FindViewById<SmartEditText>(this, "txtName");

            btn_Save.SetBackgroundTint("green");
            btn_Save.Click += async (s, e) => await Save();

            bool b = EntryMode == EntryMode.Add;

            if (b)
            {
                btn_Delete.Visibility = ViewStates.Gone;
                // A new record gets its key now, and FillModel later copies it onto the freshly
                // created entity.
                PkId = EntityUtils.CreateNewPkId();
            }
            else
            {
                btn_Delete.SetBackgroundTint("red");
                btn_Delete.Click += async (s, e) => await Delete();
            }

            base.InitControls();
        }

        protected override void OnCreate(Bundle bundle)
        {
            //Жагсаалтаас дамжуулсан загвар (ерөнхий бүртгэлийн цонх)
            if (ModelName == null && Intent.HasExtra("ModelName"))
            {
                // These are assigned before base.OnCreate so that the activity id and entity type
                // are already set when the base class runs.
                ModelName = Intent.GetStringExtra("ModelName");
                ActivityId = ModelName;
                ModelType = new GenericBusinessLogic().GetEntityType(ApplicationController.CurrentApplicationConfig.ApplicationName, ModelName);
            }

            base.OnCreate(bundle);
            LoadData();
        }

        protected override void FillControls()
        {
            base.FillControls();

            // Model is expected to have been loaded by LoadData in edit mode before this runs.
            input_Id.Text = (Model as IInfoEntity).Id;
            input_Name.Text = (Model as IInfoEntity).Name;

            // Each button's visibility follows a separate permission on ActivityId, so a user may
            // be able to delete without being able to edit, or the reverse.
            bool hasEditPermission = ApplicationUtils.HasPermission(ActivityId, "Edit");

            if (hasEditPermission)
                btn_Save.Visibility = ViewStates.Visible;
            else
                btn_Save.Visibility = ViewStates.Gone;

            bool hasDeletePermission = ApplicationUtils.HasPermission(ActivityId, "Delete");

            if (hasDeletePermission)
                btn_Delete.Visibility = ViewStates.Visible;
            else
                btn_Delete.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// In add mode a new ModelType instance is built through reflection; in edit mode the
        /// loaded Model is changed in place.
        /// </summary>
        protected virtual void FillModel()
        {
            bool b = EntryMode == EntryMode.Add;

            if (b)
            {
                Model = ReflectionUtils.CreateInstance(ModelType, null);

                // Convert.ToInt64 turns a null PkId into 0.
                if (Model is IPrimaryKeyEntity)
                    (Model as IPrimaryKeyEntity).PkId = Convert.ToInt64(PkId);
            }

            // Id is trimmed but Name is kept as typed; CreatedDate is set only for new records
            // while ModifiedDate is refreshed on every save.
            if (Model is IInfoEntity)
            {
                (Model as IInfoEntity).Id = input_Id.Text.Trim();
                (Model as IInfoEntity).Name = input_Name.Text;

                if (b)
                {
                    (Model as IAuditableEntity).CreatedDate = DateTime.Now;
                }
                (Model as IAuditableEntity).ModifiedDate = DateTime.Now;
            }

            if (Model is IStatusable)
                (Model as IStatusable).Status = EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;
        }

        public virtual void LoadOtherData()
        {
            
        }

        /// <summary>
        /// Finish is reached only when validation and the save both succeed; a failed validation
        /// returns early and leaves the screen open.
        /// </summary>
        protected async Task Save()
        {
            try
            {
                if (!ValidateControls())
                    return;

                FillModel();

                // Without extra models, Model is written on its own, using Update in edit mode and
                // Insert otherwise.
                if (OtherModels == null)
                {
                    using (GenericBusinessLogic bl = new GenericBusinessLogic())
                    {
                        bool b = (EntryMode == EntryMode.Edit);

                        if (b)
                        {
                            await bl.Update(ModelName, Model);
                        }
                        else
                        {
                            await bl.Insert(ModelName, Model);
                        }
                    }
                }
                else
                {
                    GenericObjectSet objectSet = new GenericObjectSet();
                    objectSet.Set(Model);

                    // The first pass validates and adds every non-deleted model after Model; the
                    // second pass adds the deleted objects to lists named after their runtime
                    // type.
                    foreach (var m in OtherModels)
                    {
                        if (m.Key != "Deleted")
                        {
                            BusinessObjectValidator.Validate(m.Value);
                            objectSet.Set(m.Value);
                        }
                    }

                    foreach (var m in OtherModels)
                    {
                        if (m.Key == "Deleted")
                        {
                            // If the "Deleted" value is not a List<object>, the cast yields null
                            // and the loop throws, and the catch below reports this as a save
                            // error.
                            List<object> deletedList = m.Value as List<object>;

                            foreach (object obj in deletedList)
                            {
                                objectSet.AddObjectToList(obj.GetType().Name, obj);
                            }
                        }
                    }

                    using (GenericBusinessLogic bl = new GenericBusinessLogic())
                    {
                        await bl.Save(objectSet);
                    }
                }

                Finish();
            }
            catch (Exception ex)
            {
                // Any failure from validation or the data layer is shown to the user instead of
                // being rethrown.
                UserInterfaceUtils.ShowError(this, ex, "Хадгалах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected async Task Delete()
        {
            // A Model that does not implement IInfoEntity makes the method skip the delete, but
            // Finish still runs after the finally block.
            IInfoEntity obj = Model as IInfoEntity;

            try
            {
                if (obj == null)
                    return;

                UserInterfaceUtils.ShowLoading(this);
                using (GenericBusinessLogic bl = new GenericBusinessLogic())
                {
                    await bl.Delete(ModelName, obj.PkId);
                }
                    
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }

            Finish();
        }

        /// <summary>
        /// Errors are caught here because an async void method cannot pass exceptions to its
        /// caller. In add mode nothing is loaded, and only CloseLoading runs.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                if (EntryMode == EntryMode.Edit)
                {
                    UserInterfaceUtils.ShowLoading(this);

                    using (GenericBusinessLogic bl = new GenericBusinessLogic())
                    {
                        Model = await bl.GetByPkId(ModelName, Convert.ToInt64(PkId));
                    }

                    // LoadOtherData runs before FillControls so that a subclass can prepare
                    // related data before the controls are filled.
                    LoadOtherData();
                    FillControls();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
