/*
 * A horizontal Android layout that shows one selected record as read-only formatted text, with a
 * single button that either opens a list screen or clears the selection. Selection state lives in
 * a CodeEditProperties object that is created on first read. When that object reports a non-empty
 * CodeEditId, a config is loaded, and both the list launch and the lookups need it. A pick made on
 * the list screen comes back through static callbacks on BaseInfoListActivity into
 * SetSelectedObject(s), while the FillBy methods fetch one entity through GenericBusinessLogic.
 * Every one of these paths ends in Fill, which updates the text and the button icon and raises
 * Filled; Clear undoes this and raises Cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Controls;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;

namespace SolmeVik.Droid.UI
{
    public partial class CodeEdit : LinearLayout
    {
        #region Private Variables
        /// <summary>
        /// Backing field for SolmeVik. Its getter creates it and attaches the change handler, but
        /// an object assigned through the setter does not get that handler.
        /// </summary>
        private CodeEditProperties solmeVik;
        /// <summary>
        /// Created disabled, so it only displays the Id and Name that Fill formats and cannot be
        /// typed into.
        /// </summary>
        private SmartEditText etdCodeEdit;
        private SmartButton btnAction;
        /// <summary>
        /// Drawable ids that btnAction swaps between: the cancel icon while a record is filled, and
        /// the list icon while the control is empty.
        /// </summary>
        private int actionClearId;
        private int actionCodeEditListId;
        #endregion
        #region Public Events
        public event EventHandler Filled;
        public event EventHandler Cleared;
        #endregion
        #region Public Variables
        /// <summary>
        /// Set to true during ShowListActivity and Fill and reset in their finally blocks.
        /// ShowListActivity refuses to start while it is true.
        /// </summary>
        public bool ActionInProgress;
        /// <summary>
        /// Static, so it is shared by every CodeEdit. A list launch from any instance blocks
        /// launches from all of them for one second.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime lastCodeEditShowList;
        public static DateTime LastCodeEditShowList { get => lastCodeEditShowList; set => lastCodeEditShowList = value; }
        #endregion
        #region Initialize
        /// <summary>
        /// Builds the children in code: the text field first, then a right-aligned inner layout
        /// that holds the button. Any exception during setup is swallowed, which leaves the control
        /// partly built.
        /// </summary>
        public CodeEdit(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            try
            {
                this.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "back_stroke_black", "drawable"));
                Orientation = Orientation.Horizontal;
                SetGravity(GravityFlags.Center);
                etdCodeEdit = new SmartEditText(context);
                etdCodeEdit.Enabled = false;
                etdCodeEdit.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                etdCodeEdit.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                etdCodeEdit.SetPadding(5, 0, 0, 0);
                etdCodeEdit.Background = null;
                etdCodeEdit.TextSize = 14;
                etdCodeEdit.SetForegroundGravity(GravityFlags.CenterVertical);
                etdCodeEdit.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                this.AddView(etdCodeEdit);

                LinearLayout layout = new LinearLayout(context);
                layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                layout.SetGravity(GravityFlags.End | GravityFlags.CenterVertical);
                this.AddView(layout);
                btnAction = new SmartButton(context);

                actionCodeEditListId = ResourcesUtils.GetIdentifier(context, "ic_brand_list", "drawable");
                actionClearId = ResourcesUtils.GetIdentifier(context, "ic_cancel", "drawable");
                btnAction.SetBackgroundResource(actionCodeEditListId);
                // A 70x70 pixel button. OnSizeChanged reserves 80 pixels of the control's width
                // for it.
                btnAction.LayoutParameters = new LinearLayout.LayoutParams(70, 70);
                btnAction.Gravity = GravityFlags.Center;
                layout.AddView(btnAction);
                btnAction.Click += new EventHandler(CodeEditClicked);
                // Taps on the empty area of the inner layout act like taps on the button itself.
                layout.Click += new EventHandler(CodeEditClicked);
            }
            catch
            {
            }
        }

        #endregion
        #region Public Properties
        [Browsable(false)]
        public long PkId { get { return SolmeVik.PkId; } set { SolmeVik.PkId = value; } }
        [Browsable(false)]
        public string CodeEditId { get { return SolmeVik.CodeEditId; } set { SolmeVik.CodeEditId = value; } }
        [Browsable(false)]
        public object Criteria { get { return SolmeVik.Criteria; } set { SolmeVik.Criteria = value; } }
        /// <summary>
        /// Returns null unless a Fill has happened since the last Clear, even when PkId still holds
        /// a value.
        /// </summary>
        public long? GetPkId()
        {
            if (IsExists)
                return PkId;
            else return null;
        }
        public string GetId()
        {
            return SolmeVik.Id;
        }
        public string GetName()
        {
            return SolmeVik.Name;
        }
        public object GetSelectedObject()
        {
            return this.SolmeVik.GetSelectedObject();
        }
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CodeEditProperties SolmeVik { get { if (solmeVik == null) { solmeVik = new CodeEditProperties(); solmeVik.PropertyChanged += SolmeVik_PropertyChanged; } return solmeVik; } set { solmeVik = value; } }
        private void SolmeVik_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to a non-empty CodeEditId reloads Config. Setting it to null or empty
            // keeps the previous Config.
            if (e.PropertyName == nameof(this.SolmeVik.CodeEditId) && !string.IsNullOrEmpty(this.SolmeVik.CodeEditId))
            {
                this.SolmeVik.Config = ApplicationUtils.GetCodeEditConfig(this.SolmeVik.CodeEditId);
                InitConfig();
            }
        }
        [Browsable(false)]
        public bool IsExists { get; private set; }
        #endregion
        #region Methods
        public void InitConfig()
        {
        }
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            try
            {
                base.OnSizeChanged(w, h, oldw, oldh);
                // Skips the resize when the view is temporarily detached or its Activity is
                // destroyed, so a view that is going away is not touched.
                var isActivityDestroyed = Context is Android.App.Activity activity && activity.IsDestroyed;
                if (!IsTemporarilyDetached && !isActivityDestroyed)
                {
                    // The text takes the rest of the width; for example, w = 600 gives a 520 pixel
                    // text field next to the 70 pixel button.
                    etdCodeEdit.SetWidth(w - 80);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Container-наас шалгуурын утгыг авна.
        /// </summary>
        public void ShowListActivity()
        {
            try
            {
                // Without Config there is no assembly or class name for the list screen, so
                // nothing opens.
                if (SolmeVik.Config == null)
                    return;
                // Debounces double taps. If the last launch was at 10:00:00.4 and this call comes
                // at 10:00:01.2, the gap is 0.8 s and the call returns. The first call always
                // passes, because the static field starts at DateTime.MinValue.
                var timeDiffForCalendar = DateTime.Now - LastCodeEditShowList;
                if (timeDiffForCalendar.TotalSeconds < 1)
                {
                    return;
                }
                if (ActionInProgress)
                    return;
                // The finally block resets the flag as soon as this method returns. It therefore
                // guards only this synchronous call, not the time the list screen is open.
                ActionInProgress = true;
                // These callbacks are static. The CodeEdit that launched the list most recently is
                // the one that receives the selection.
                BaseInfoListActivity.SetSelectedObjectAction = new Action<object>(SetSelectedObject);
                BaseInfoListActivity.SetSelectedObjectListAction = new Action<List<object>>(SetSelectedObjects);
                // A null Criteria is sent as an empty string, so the key is always present in the
                // list screen's parameters.
                ActivityUtils.StartActivity(this.SolmeVik.Config.ListAssemblyName, this.SolmeVik.Config.ListClassName, Context, new Dictionary<string, object> {
                        { "Criteria", this.SolmeVik.Criteria ?? string.Empty},
                        { "UseDataPermission", this.SolmeVik.UseDataPermission},
                        { "CodeEditId", this.SolmeVik.CodeEditId},
                        { "AllowMultiSelect", this.SolmeVik.AllowMultiSelect}});
                // The timestamp is set only after StartActivity returns without throwing, so a
                // failed launch does not trigger the one-second block.
                LastCodeEditShowList = DateTime.Now;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.Context as Android.App.Activity, ex, "Алдаа");
            }
            finally
            {
                ActionInProgress = false;
            }
        }
        void CodeEditClicked(object sender, EventArgs e)
        {
            // A disabled control ignores taps on both the button and its surrounding area.
            if (!this.Enabled)
                return;
            // The button toggles: while a record is shown, a tap clears it; otherwise a tap opens
            // the list.
            if (IsExists)
                Clear();
            /// Контейнерруу шилжинэ.
            else
                ShowListActivity();
        }
        /// <summary>
        /// async void, so callers cannot await it and the result shows up later through Filled.
        /// Errors are caught here and shown in a dialog. FillByPkIdAsync is the awaitable form.
        /// </summary>
        public async void FillByPkId(long pkId)
        {
            try
            {
                // A key of 0 counts as no record, and the control is left unchanged.
                if (pkId == 0)
                    return;
                if (this.SolmeVik.Config == null)
                    return;
                using (GenericBusinessLogic companyBL = new GenericBusinessLogic())
                {
                    var entity = await companyBL.GetByPkId(this.SolmeVik.Config.ListModelName, pkId);
                    if (entity == null)
                        return;
                    // The single entity becomes both SelectedObject and a one-element
                    // SelectedObjects list before Fill reads them.
                    SolmeVik.SelectedObjects = new List<object> { entity };
                    SolmeVik.SelectedObject = entity;
                    Fill();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.Context as Android.App.Activity, ex, "Алдаа");
            }
        }
        public async Task FillByPkIdAsync(long pkId)
        {
            try
            {
                if (pkId == 0)
                    return;
                if (this.SolmeVik.Config == null)
                    return;
                using (GenericBusinessLogic companyBL = new GenericBusinessLogic())
                {
                    var entity = await companyBL.GetByPkId(this.SolmeVik.Config.ListModelName, pkId);
                    if (entity == null)
                        return;
                    SolmeVik.SelectedObjects = new List<object> { entity };
                    SolmeVik.SelectedObject = entity;
                    Fill();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.Context as Android.App.Activity, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Same lookup as FillByPkIdAsync, but by code through GetById. A null or empty id leaves
        /// the control unchanged.
        /// </summary>
        public async Task FillByIdAsync(string id)
        {
            try
            {
                if (string.IsNullOrEmpty(id))
                    return;
                if (this.SolmeVik.Config == null)
                    return;
                using (GenericBusinessLogic companyBL = new GenericBusinessLogic())
                {
                    var entity = await companyBL.GetById(this.SolmeVik.Config.ListModelName, id);
                    if (entity == null)
                        return;
                    SolmeVik.SelectedObjects = new List<object> { entity };
                    SolmeVik.SelectedObject = entity;
                    Fill();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.Context as Android.App.Activity, ex, "Алдаа");
            }
        }
        /// <summary>
        /// The fire-and-forget form of FillByIdAsync, with the same checks and the same error
        /// dialog.
        /// </summary>
        public async void FillById(string id)
        {
            try
            {
                if (string.IsNullOrEmpty(id))
                    return;
                if (this.SolmeVik.Config == null)
                    return;
                using (GenericBusinessLogic companyBL = new GenericBusinessLogic())
                {
                    var entity = await companyBL.GetById(this.SolmeVik.Config.ListModelName, id);
                    if (entity == null)
                        return;
                    SolmeVik.SelectedObjects = new List<object> { entity };
                    SolmeVik.SelectedObject = entity;
                    Fill();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.Context as Android.App.Activity, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Order matters here. IsExists is set first, and FillProperties runs before Id and Name
        /// are read for the text. DisplayFormat gets Id as {0} and Name as {1}: "{0} - {1}" with Id
        /// "A1" and Name "Box" shows "A1 - Box".
        /// </summary>
        protected void Fill()
        {
            try
            {
                ActionInProgress = true;
                IsExists = true;
                solmeVik.FillProperties();
                etdCodeEdit.Text = string.Format(SolmeVik.DisplayFormat, solmeVik.Id, solmeVik.Name);
                // The text colour follows Enabled at the moment of filling. Toggling Enabled later
                // does not recolour the text.
                etdCodeEdit.SetTextColor(this.Enabled ? Color.Black : Color.DarkGray);
                btnAction.SetBackgroundResource(actionClearId);
                if (Filled != null)
                    Filled(this, EventArgs.Empty);
            }
            catch
            {
                // Rethrown to the caller. In the FillBy methods it reaches their catch, which
                // shows the error dialog.
                throw;
            }
            finally
            {
                ActionInProgress = false;
            }
        }
        /// <summary>
        /// Reverses Fill. IsExists turns false, so GetPkId returns null and the next tap opens the
        /// list again.
        /// </summary>
        public void Clear()
        {
            IsExists = false;
            solmeVik.ClearProperties();
            // The text is only written when it is non-empty.
            if (!string.IsNullOrEmpty(etdCodeEdit.Text))
                etdCodeEdit.Text = string.Empty;
            btnAction.SetBackgroundResource(actionCodeEditListId);
            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }
        /// <summary>
        /// Called back from the list screen when it returns several rows. Fill runs without
        /// checking the list for null or emptiness.
        /// </summary>
        public void SetSelectedObjects(List<object> obj)
        {
            this.SolmeVik.SelectedObjects = obj;
            Fill();
        }
        /// <summary>
        /// Called back from the list screen with one selected row, which Fill then displays.
        /// </summary>
        public void SetSelectedObject(object obj)
        {
            this.SolmeVik.SelectedObject = obj;
            Fill();
        }
        #endregion
    }
}
