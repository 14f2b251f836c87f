/*
 * A horizontal control that shows a comma-separated label of chosen items and opens a dialog of
 * checkboxes for picking several of them. Items come either from a caller-assigned ItemSource or,
 * when TableName is set, from GenericBusinessLogic.GetAll with Criteria, OrderBy and
 * UseDataPermission. SelectedObjects is the shared state: the checkbox handlers edit it,
 * GetSelectedValues turns it into a comma-joined string of ValueMember values, and FillDatasource
 * turns it into the visible label from DisplayMember. FillValues goes the other way, rebuilding
 * SelectedObjects from such a string. Items are matched by comparing the string forms of their
 * ValueMember values, not by object identity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// Multi-select picker. Set ValueMember, DisplayMember, and either ItemSource or TableName
    /// before the user opens the dialog or FillValues is called.
    /// </summary>
    public class SmartCheckboxList : LinearLayout
    {
        /// <summary>
        /// Kept from the constructor and used to build the child views, the dialog and the loading
        /// and error popups.
        /// </summary>
        private Context mContext = null;

        private SmartButton mBtnCombo = null;
        private SmartTextView mTxtCombo = null;
        private SmartButton mBtnCancel = null;

        public delegate void EventCheckboxListHandler(object sender, ComboListSelectionChangedArg args);
       

        /// <summary>
        /// Raised only when the dialog's select button is pressed, carrying the comma-joined string
        /// from GetSelectedValues.
        /// </summary>
        public event EventCheckboxListHandler SelectionChangedEvent;

        public SmartCheckboxList(Context context) : base(context)
        {
            mContext = context;
            Init();
        }

        public SmartCheckboxList(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
            Init();
        }

        /// <summary>
        /// Жагсаалтын гарчиг
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Сонгосон утга болгон буцааж харуулах талбар
        /// </summary>
        public string ValueMember { get; set; }

        /// <summary>
        /// Жагсаалтад харуулах талбар
        /// </summary>
        public string DisplayMember { get; set; }

        /// <summary>
        /// Жагсаалтын мэдээлэл авалтад хамаарах хүснэгтний нэр
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Жагсаалтын мэдээлэл авалтаад хамаарах шүүлт
        /// </summary>
        public string Criteria { get; set; }

        /// <summary>
        /// Жагсаалтын мэдээлэл автал эрэмбэлэлт
        /// </summary>
        public string OrderBy { get; set; }

        /// <summary>
        /// Өгөгдөл авалт өгөгдлийн эрх үүсгэх эсэх
        /// </summary>
        public bool UseDataPermission { get; set; } = true;

        /// <summary>
        /// Сонгосон утгууд
        /// </summary>
        public List<object> SelectedObjects { get; set; } = new List<object>();

        /// <summary>
        /// Жагсаалтын эх сурвалж
        /// </summary>
        public List<object> ItemSource { get; set; } = null;

        /// <summary>
        /// Builds the child views once per instance: a weighted label, then a wrapper holding the
        /// lookup button and a cancel button that starts hidden. Any exception here is swallowed,
        /// leaving a partly built control.
        /// </summary>
        private void Init()
        {
            try
            {
                Orientation = Orientation.Horizontal;
                SetGravity(GravityFlags.CenterVertical);

                mTxtCombo = new SmartTextView(mContext);
                // -2 is WrapContent width and -1 is MatchParent height; weight 1 lets the label
                // take the width left over by the buttons.
                mTxtCombo.LayoutParameters = new LinearLayout.LayoutParams(-2, -1, 1);
                mTxtCombo.Background = null;
                mTxtCombo.SetPadding(0,0,0,0);
                mTxtCombo.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                mTxtCombo.TextSize = 14;
                mTxtCombo.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                mTxtCombo.SetTextColor(Color.Black);
                mTxtCombo.Click += MTxtCombo_Click;

                AddView(mTxtCombo);

                LinearLayout ll = new LinearLayout(mContext);
                ll.LayoutParameters = new LinearLayout.LayoutParams(-2, -1);
                // Tapping the label, the wrapper or the lookup button all lead to ShowSelection.
                ll.Click += LlCombobox_Click;
                ll.SetGravity(GravityFlags.CenterVertical);
                AddView(ll);

                mBtnCombo = new SmartButton(mContext);
                // LinearLayout.LayoutParams sizes are in pixels, so the buttons are 70 by 70
                // pixels whatever the screen density.
                mBtnCombo.LayoutParameters = new LinearLayout.LayoutParams(70, 70);
                mBtnCombo.SetBackgroundResource(SolmeVik.Droid.Core.ResourcesUtils.GetIdentifier(mContext, "ic_lookup", "drawable"));
                mBtnCombo.Gravity = GravityFlags.Center;
                mBtnCombo.Click += LlCombobox_Click;

                ll.AddView(mBtnCombo);

                mBtnCancel = new SmartButton(mContext);
                mBtnCancel.LayoutParameters = new LinearLayout.LayoutParams(70, 70);
                mBtnCancel.Gravity = GravityFlags.Center;
                mBtnCancel.SetBackgroundResource(SolmeVik.Droid.Core.ResourcesUtils.GetIdentifier(mContext, "ic_cancel", "drawable"));
                mBtnCancel.SetBackgroundTint("@color/red");
                mBtnCancel.Visibility = ViewStates.Gone;
                mBtnCancel.Click += MBtnDelete_Click;
                
                ll.AddView(mBtnCancel);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Жагсаалтыг хоосолно
        /// </summary>
        public void Clear()
        {
            // Empties the list in place but leaves the label text as it was and raises no event.
            this.SelectedObjects.Clear();
        }

        /// <summary>
        /// Сонгогдсон утгуудыг ,(таслал) ашиглаж холбогдож буцаана
        /// </summary>
        /// <returns>Сонгогдсон утгууд</returns>
        public string GetSelectedValues()
        {
            try
            {
                List<string> texts = new List<string>();

                foreach (object item in this.SelectedObjects)
                {
                    object val = null;

                    // A null value is skipped. For example, items with values 3, null and 7 yield
                    // "3,7", and an empty selection yields "".
                    val = ReflectionUtils.GetPropertyValue(item, this.ValueMember);

                    if (val != null)
                        texts.Add(val.ToString());
                }

                return string.Join(",", texts);
            }
            catch(Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Сонгогдсон утгын дагуу жагсаалтыг дүүргэнэ
        /// </summary>
        /// <param name="values">Сонгогдсон утгууд</param>
        public async Task FillValues(string values)
        {
            try
            {
                // A null or empty string changes nothing, so an earlier selection is kept.
                if (!string.IsNullOrEmpty(values))
                {
                    string[] parts = values.Split(',');

                    if (string.IsNullOrEmpty(this.TableName))
                    {
                        // Without a table, matches are taken from the in-memory ItemSource. If
                        // ItemSource is null the LINQ call throws and the catch shows the error.
                        this.SelectedObjects = this.ItemSource.Where(x =>
                        {
                            object val = ReflectionUtils.GetPropertyValue(x, this.ValueMember);
                            return val != null && parts.Contains(val.ToString());
                        }).ToList();

                        // When no item matches, SelectedObjects becomes an empty list but the
                        // label keeps its old text.
                        if (this.SelectedObjects != null && this.SelectedObjects.Count > 0)
                            FillDatasource();
                    }
                    else
                    {
                        #region Set data from database

                        using (GenericBusinessLogic logic = new GenericBusinessLogic())
                        {
                            // Single quotes in each part are doubled before joining. With
                            // ValueMember "Id" and values "1,2", ids is "1','2" and the criteria
                            // is "Id IN ('1','2')".
                            string ids = string.Join("','", parts.Select(x => x.Replace("'", "''")));
                            // Empty ordering, and the last argument is true regardless of
                            // UseDataPermission.
                            List<object> ls = await logic.GetAll(this.TableName, string.Format("{0} IN ('{1}')", this.ValueMember, ids), "", true);

                            // If the query finds nothing, the previous selection and label stay.
                            if (ls != null && ls.Count > 0)
                            {
                                this.SelectedObjects = ls;
                                FillDatasource();
                            }
                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.mContext, ex, "Алдаа");
            }
        }

        public async void ShowSelection()
        {
            try
            {
                // A disabled control ignores taps.
                if (!this.Enabled)
                    return;

                Android.App.Dialog dialog = new Android.App.Dialog(this.mContext);

                dialog.SetContentView(Resource.Layout.ui_combo_list);

                LinearLayout llList = (LinearLayout)dialog.FindViewById(Resource.Id.llList);

                SmartTextView txtTitle = (SmartTextView)dialog.FindViewById(Resource.Id.txtTitle);

                txtTitle.Text = this.Title;

                // Snapshot taken before any checkbox edits SelectedObjects in place, so the close
                // button can restore it.
                List<object> previousSelection = new List<object>(this.SelectedObjects);

                // With a table, the item list is reloaded from the database on every opening and
                // replaces any assigned ItemSource. If loading fails, GetListData has already set
                // ItemSource to an empty list, so the dialog opens with no checkboxes.
                if (!string.IsNullOrEmpty(this.TableName))
                {
                    await this.GetListData();
                }

                if (this.ItemSource != null && this.ItemSource.Count > 0)
                {
                    foreach (var item in this.ItemSource)
                    {
                        var cb = new CheckBox(this.mContext);

                        object name = ReflectionUtils.GetPropertyValue(item, this.DisplayMember);
                        object val = ReflectionUtils.GetPropertyValue(item, this.ValueMember);

                        ((TextView)cb).Text = name != null ? name.ToString() : string.Empty;

                        // Each handler captures its own item and val. The IsSelected check keeps
                        // only one entry per value. Unchecking removes every entry whose
                        // ValueMember string equals val's.
                        cb.CheckedChange += (s, e) =>
                        {                   
                            bool isChecked = ((CompoundButton)s).Checked;

                            if (isChecked)
                            {
                                var selected = this.IsSelected(val);

                                if (!selected)
                                    this.SelectedObjects.Add(item);
                            }
                            else
                            {
                                var selected = this.IsSelected(val);

                                if (selected)
                                    this.SelectedObjects.RemoveAll(x =>
                                    {
                                        object v = ReflectionUtils.GetPropertyValue(x, this.ValueMember);
                                        return v != null && val.ToString() == v.ToString();
                                    });
                            }
                        };

                        ((View)cb).LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                        // The handler is attached before Checked is set, so setting it fires the
                        // handler. Because the value is already selected, nothing is added.
                        bool isSelected = this.IsSelected(val);

                        if (isSelected)
                           ((CompoundButton)cb).Checked = true ; 

                        llList.AddView(cb);
                    }
                }

                SmartButton btnSelect = (SmartButton)dialog.FindViewById(Resource.Id.btnSelect);

                Button btnClose = (Button)dialog.FindViewById(Resource.Id.btnClose);

                // Cancels the dialog by putting back the snapshot list. The label and listeners
                // are left untouched.
                btnClose.Click += (s, e) =>
                {
                    this.SelectedObjects = previousSelection;
                    dialog.Dismiss();
                };

                btnSelect.Click += (s, e) => {

                    // Listeners get the new value string before the label is refreshed.
                    if (this.SelectionChangedEvent != null)
                        this.SelectionChangedEvent(this, new ComboListSelectionChangedArg { Value = this.GetSelectedValues() });

                    this.FillDatasource();

                    dialog.Dismiss();
                };

                dialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                // -1 and -2 make the dialog window full width and only as tall as its content.
                dialog.Window.SetLayout(-1, -2);

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));

                dialog.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fetches rows into ItemSource, showing a loading indicator that the finally block closes
        /// on both success and failure. Errors are reported to the user rather than thrown.
        /// </summary>
        private async Task GetListData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this.mContext);

                using (GenericBusinessLogic logic = new GenericBusinessLogic())
                {
                    // Assigned before the await, so a failed fetch leaves an empty list rather
                    // than the old items.
                    this.ItemSource = new List<object>();
                    this.ItemSource = await logic.GetAll(this.TableName, this.Criteria, this.OrderBy, this.UseDataPermission);
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this.mContext, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Compares string forms, so a value of 5 matches "5". If a is null, its ToString throws
        /// once a non-null value is met, and the catch returns false.
        /// </summary>
        private bool IsSelected(object a)
        {
            try
            {
                return SelectedObjects.Any(x =>
                {
                    object v = ReflectionUtils.GetPropertyValue(x, ValueMember);
                    return v != null && a.ToString() == v.ToString();
                });
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the label from DisplayMember values joined with ", ", for example "Red, Blue".
        /// Without a DisplayMember the label is left unchanged.
        /// </summary>
        private void FillDatasource()
        {
            if (string.IsNullOrEmpty(DisplayMember))
                return;

            try
            {
                List<string> ls = new List<string>();

                foreach (object item in SelectedObjects)
                {
                    object val = ReflectionUtils.GetPropertyValue(item, DisplayMember);

                    if (val != null)
                        ls.Add(val.ToString());
                }

                mTxtCombo.Text = string.Join(", ", ls);
            }
            catch (Exception)
            {

            }
        }

        private void LlCombobox_Click(object sender, EventArgs e)
        {
            ShowSelection();
        }

        private void MTxtCombo_Click(object sender, EventArgs e)
        {
            ShowSelection();
        }

        /// <summary>
        /// Replaces the selection with a new empty list and clears the label without raising
        /// SelectionChangedEvent.
        /// </summary>
        private void MBtnDelete_Click(object sender, EventArgs e)
        {
            this.SelectedObjects = new List<object>();

            this.mTxtCombo.Text = "";
          
            this.mBtnCancel.Visibility = ViewStates.Gone;
        }
    }
}
