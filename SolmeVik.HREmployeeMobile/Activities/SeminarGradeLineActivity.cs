/*
 * Shows one seminar's details and its grade lines, and lets the employee edit a line's grade and
 * note while grading is open. InitControls reads the SeminarListModel from the intent extra
 * EmployeeSeminar and builds the grid. When SeminarGrade is Open, it also wires swipe and
 * double-tap editing before calling LoadData. LoadData fills the header texts, fetches the lines
 * and attached files, and binds the grid. Swipe or double tap stores the chosen row in lineModel,
 * GetDialog builds an edit dialog from it, and BtnSaveRow_Click validates the input, updates the
 * stored entity and reloads.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Syncfusion.SfDataGrid;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Droid.Utils;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Сургалтын үнэлгээ өгөх", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SeminarGradeLineActivity : BaseAppCompatActivity
    {
        #region Controls
        /// <summary>
        /// Grid source; LoadData replaces it with the fetched list on every run.
        /// </summary>
        private List<EmployeeSeminarGradeLineModel> gradeLineModels;
        /// <summary>
        /// Attached seminar and certificate files; the click handlers read it, so a null value
        /// throws inside their try and is reported by ShowError.
        /// </summary>
        private SeminarFileDataModel fileDataModel;
        /// <summary>
        /// Row picked by the last swipe or double tap; GetDialog fills the dialog from it and the
        /// save reads its SeminarGradeLinePkId.
        /// </summary>
        private EmployeeSeminarGradeLineModel lineModel;
        private SeminarListModel seminarModel;
        /// <summary>
        /// Entity fetched by key and updated by the save handler.
        /// </summary>
        private SeminarGradeLine gradeLineModel;

        private SmartTextView txtSeminarName;
        private SmartTextView txtCompanyName;
        private SmartTextView txtWarehouse;
        private SmartTextView txtBeginDate;
        private SmartTextView txtEndDate;
        private SmartTextView txtSeminarState;
        private SmartTextView txtTotalTime;
        private SmartTextView txtBeginTime;
        private SmartTextView txtAmount;
        private SmartTextView txtSeminarFileName;
        private SmartTextView txtCertificate;

        private SmartEditText txeTypeName;
        private SmartEditText txeLineName;
        private SmartEditText txeGrade;
        private SmartEditText txeNote;
        private SfDataGrid sdgSeminarLine;

        /// <summary>
        /// Rebuilt by every GetDialog call, so each edit gets a fresh dialog with its own button
        /// handlers.
        /// </summary>
        private Dialog gradeLineDialog;
        #endregion

        #region Constructor
        public SeminarGradeLineActivity()
        {
            LayoutName = "seminar_grade_line";
        }
        #endregion

        #region Event have controlled
        public override void InitControls()
        {
            base.InitControls();

            #region Хэрэглэгчийн интерфэйсээс олдох контролыг эндээс олно
            this.txtSeminarName = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSeminarName");
            this.txtCompanyName = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCompanyName");
            this.txtWarehouse = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWarehouse");
            this.txtBeginDate = ResourcesUtils.FindViewById<SmartTextView>(this, "txtBeginDate");
            this.txtEndDate = ResourcesUtils.FindViewById<SmartTextView>(this, "txtEndDate");
            this.txtSeminarState = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSeminarState");
            this.txtTotalTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtTotalTime");
            this.txtBeginTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtBeginTime");
            this.txtAmount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAmount");
            this.txtSeminarFileName = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSeminarFileName");
            this.txtCertificate = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCertificate");
            this.sdgSeminarLine = ResourcesUtils.FindViewById<SfDataGrid>(this, "sdgSeminarLine");
            #endregion

            #region Оруулж авсан контролуудыг бэлдэнэ(datasource, event г-м.)
            this.Window.SetSoftInputMode(SoftInput.StateHidden);
            // Width 0 keeps this column from taking space; its value still appears as the group
            // caption from the grouping added below.
            this.sdgSeminarLine.Columns.Add(new GridTextColumn
            {
                MappingName = "TypeName",
                HeaderText = "Төрөл",
                Width = 0,
                AllowSorting = false
            });

            this.sdgSeminarLine.Columns.Add(new GridTextColumn
            {
                MappingName = "LineName",
                HeaderText = "Нэр",
                AllowSorting = false,
                TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left
            });
            this.sdgSeminarLine.Columns.Add(new GridTextColumn
            {
                MappingName = "Note",
                HeaderText = "Тайлбар, санал",
                TextAlignment = GravityFlags.CenterVertical | GravityFlags.Left
            });
            // N0 shows grades without decimals, such as 85.
            this.sdgSeminarLine.Columns.Add(new GridNumericColumn
            {
                MappingName = "Grade",
                HeaderText = "Үнэлгээ",
                Format = "N0"
            });

            // Groups rows by TypeName; with GroupCaptionTextFormat {Key} set in LoadData, each
            // caption shows just the type value.
            this.sdgSeminarLine.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "TypeName" });

            this.txtSeminarFileName.Click += this.TxtSeminarFileName_Click;
            this.txtCertificate.Click += this.TxtCertificate_Click;

            // LoadData reads this model's fields, so it must be set before LoadData runs at the
            // end of this method.
            this.seminarModel = this.Intent.GetObject<SeminarListModel>("EmployeeSeminar");
            // Editing is wired only when SeminarGrade equals Open exactly; any other value leaves
            // a read-only grid with no swipe or double-tap handlers.
            if (this.seminarModel.SeminarGrade == "Open")
            {
                this.sdgSeminarLine.AllowSwiping = true;
                LinearLayout detailsLL = new LinearLayout(BaseContext);
                detailsLL.Orientation = Orientation.Horizontal;
                var ScreenSize = this.BaseContext.Resources.DisplayMetrics;
                var width = ScreenSize.WidthPixels;
                // MaxSwipeOffset is the screen width in pixels, and both the swipe view and its
                // inner layout get half of it; on a 1080-pixel-wide screen that is 540 pixels.
                this.sdgSeminarLine.MaxSwipeOffset = width;
                TextView detailsTV = new TextView(BaseContext);
                detailsTV.Text = "Дэлгэрэнгүй";
                detailsTV.Gravity = GravityFlags.Center;
                detailsTV.SetTextColor(Color.White);
                detailsTV.SetBackgroundColor(Color.ParseColor("#009EDA"));
                // The Details text fills the height of one grid row.
                detailsLL.AddView(detailsTV, ViewGroup.LayoutParams.MatchParent, (int)this.sdgSeminarLine.RowHeight);
                LinearLayout editLL = new LinearLayout(BaseContext);
                editLL.Orientation = Orientation.Horizontal;
                editLL.AddView(detailsLL, this.sdgSeminarLine.MaxSwipeOffset / 2, (int)this.sdgSeminarLine.RowHeight);
                SwipeView editSwipeView1 = new SwipeView(BaseContext);
                editSwipeView1.AddView(editLL, this.sdgSeminarLine.MaxSwipeOffset / 2, (int)this.sdgSeminarLine.RowHeight);
                this.sdgSeminarLine.LeftSwipeView = editSwipeView1;
                // SwipeStarted stores the swiped row, which the Details click then edits; without
                // it lineModel would still hold an earlier row.
                this.sdgSeminarLine.SwipeStarted += this.SdgSeminarLine_SwipeStarted;
                detailsLL.Click += this.EditView_Click;
                this.sdgSeminarLine.GridDoubleTapped += this.SdgSeminarLine_GridDoubleTapped;
            }
            #endregion
            // Runs after all grid setup, whether or not editing was wired.
            this.LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // Header texts come from the intent model and are set before the fetch starts.
                this.txtSeminarName.Text = this.seminarModel.DocumentDesc;
                this.txtCompanyName.Text = this.seminarModel.SeminarCompanyName;
                this.txtWarehouse.Text = this.seminarModel.Warehouse;
                // The custom format gives year, month and day, with the culture's date separator
                // in place of each slash.
                this.txtBeginDate.Text = this.seminarModel.BeginDate.ToString("yyyy/MM/dd");
                this.txtEndDate.Text = this.seminarModel.EndDate.ToString("yyyy/MM/dd");
                this.txtSeminarState.Text = this.seminarModel.SeminarState;
                this.txtBeginTime.Text = this.seminarModel.BeginTime;
                // #0.# keeps at least one integer digit and at most one decimal: 8 gives 8, 1.5
                // gives 1.5 and 0.5 gives 0.5.
                this.txtTotalTime.Text = string.Format("{0:#0.#}", this.seminarModel.TotalTime);
                this.txtAmount.Text = Conversion.ToCurrencyString(this.seminarModel.EmployeeAmount, 2);
                // Grid options are reapplied on every load; with AutoGenerateColumns off, only the
                // four columns added in InitControls are shown.
                this.sdgSeminarLine.AutoGenerateColumns = false;
                this.sdgSeminarLine.AutoGenerateColumnsMode = AutoGenerateColumnsMode.SmartReset;
                this.sdgSeminarLine.VerticalOverScrollMode = VerticalOverScrollMode.None;
                this.sdgSeminarLine.ScrollingMode = ScrollingMode.PixelLine;
                // Every second row gets the light gray set by AlternatingRowColor.
                this.sdgSeminarLine.AlternationCount = 2;
                this.sdgSeminarLine.GroupCaptionTextFormat = "{Key}";
                this.sdgSeminarLine.ColumnSizer = ColumnSizer.Star;
                this.sdgSeminarLine.AllowEditing = false;
                this.sdgSeminarLine.NavigationMode = NavigationMode.Row;
                this.sdgSeminarLine.GridStyle.AlternatingRowColor = Color.ParseColor("#F8F8F8");
                this.gradeLineModels = new List<EmployeeSeminarGradeLineModel>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Both keys are read with the indexer, so a missing key throws
                    // KeyNotFoundException and lands in the catch; a value of another type becomes
                    // null through as.
                    Dictionary<string, object> dictionary = await businessLogic.GetSeminarGradeLines(this.seminarModel.DocumentPkId);
                    this.fileDataModel = dictionary["SeminarDocument"] as SeminarFileDataModel;
                    this.gradeLineModels = dictionary["EmployeeGradeLine"] as List<EmployeeSeminarGradeLineModel>;

                    // Underlining marks the two file names as clickable only when file data came
                    // back.
                    if (this.fileDataModel != null)
                    {
                        this.txtSeminarFileName.PaintFlags = (PaintFlags)(this.txtSeminarFileName.PaintFlags | PaintFlags.UnderlineText);
                        this.txtCertificate.PaintFlags = (PaintFlags)(this.txtCertificate.PaintFlags | PaintFlags.UnderlineText);
                        this.txtSeminarFileName.Text = this.fileDataModel.SeminarFileName;
                        this.txtCertificate.Text = this.fileDataModel.CertificateName;
                    }
                }
                // Binds the fetched list; if the cast above gave null, the grid is bound to null.
                this.sdgSeminarLine.ItemsSource = this.gradeLineModels;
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
        /// <summary>
        /// Builds a new dialog from row_edit_layout and fills it from lineModel, so lineModel must
        /// be non-null before the call.
        /// </summary>
        private void GetDialog()
        {
            gradeLineDialog = new Dialog(this);
            gradeLineDialog.SetContentView(Resource.Layout.row_edit_layout);

            #region Хэрэглэгчийн интерфэйсээс олдох контролыг эндээс олно
            this.txeTypeName = (SmartEditText)gradeLineDialog.FindViewById(Resource.Id.txeTypeName);
            this.txeLineName = (SmartEditText)gradeLineDialog.FindViewById(Resource.Id.txeLineName);
            this.txeGrade = (SmartEditText)gradeLineDialog.FindViewById(Resource.Id.txeGrade);
            this.txeNote = (SmartEditText)gradeLineDialog.FindViewById(Resource.Id.txeNote);
            #endregion

            #region Оруулж авсан контролуудыг бэлдэнэ(datasource, event г-м.)
            this.txeTypeName.Text = this.lineModel.TypeName;
            this.txeLineName.Text = this.lineModel.LineName;
            // Grade is shown without decimals, the same N0 format as the grid column.
            this.txeGrade.Text = this.lineModel.Grade.ToString("N0");
            this.txeNote.Text = this.lineModel.Note;

            SmartButton btnSaveRow = (SmartButton)gradeLineDialog.FindViewById(Resource.Id.btnSaverow);
            Button btnClose = (Button)gradeLineDialog.FindViewById(Resource.Id.btnClose);
            // Close only dismisses the dialog; nothing is saved.
            btnClose.Click += (object sender, EventArgs e) => gradeLineDialog.Dismiss();
            btnSaveRow.Click += this.BtnSaveRow_Click;

            // AdjustResize lets the dialog shrink when the soft keyboard opens, keeping the fields
            // reachable.
            gradeLineDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
            gradeLineDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // A transparent window background leaves only the layout's own background visible.
            gradeLineDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            gradeLineDialog.Show();
            #endregion
        }

        #endregion

        #region Have event run (run event)

        private void SdgSeminarLine_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            this.lineModel = new EmployeeSeminarGradeLineModel();
            // The object created on the previous line is replaced at once; RowData that is not a
            // grade line gives null here.
            this.lineModel = e.RowData as EmployeeSeminarGradeLineModel;
        }

        private void EditView_Click(object sender, EventArgs e)
        {
            this.GetDialog();
            this.gradeLineDialog.Show();
        }

        private void SdgSeminarLine_GridDoubleTapped(object sender, GridDoubleTappedEventArgs e)
        {
            this.lineModel = new EmployeeSeminarGradeLineModel();
            // Any row whose data is not a grade line gives null, and the handler stops without
            // opening the dialog.
            this.lineModel = e.RowData as EmployeeSeminarGradeLineModel;
            if (this.lineModel == null)
            {
                return;
            }
            this.GetDialog();
            this.gradeLineDialog.Show();
        }

        private async void BtnSaveRow_Click(object sender, EventArgs e)
        {
            int gradeLineValue;
            // Validation runs before any server call: 85 passes, while 101, -1, 8.5 or empty text
            // show the warning and keep the dialog open.
            bool isNumber = int.TryParse(this.txeGrade.Text, out gradeLineValue);
            // The primary key comes from the row chosen by swipe or double tap, not from the
            // dialog fields.
            long seminarPkId = this.lineModel.SeminarGradeLinePkId;
            this.gradeLineModel = new SeminarGradeLine();
            if (!isNumber || gradeLineValue > 100 || gradeLineValue < 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "0-с 100-ийн хооронд үнэлгээ өгнө үү.", "Анхааруулга");
                return;
            }
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Fetches the stored line by key and changes only Note and Grade on it, so its
                    // other fields are sent back as they were read.
                    this.gradeLineModel = await businessLogic.GetByPkId("SeminarGradeLine", seminarPkId) as SeminarGradeLine;
                    this.gradeLineModel.Note = this.txeNote.Text;
                    // The text already parsed as an int in the range 0 to 100, so this conversion
                    // yields that same value.
                    this.gradeLineModel.Grade = Convert.ToInt32(this.txeGrade.Text);
                    // MODIFIED marks the entity so that Update applies it as a change.
                    this.gradeLineModel.Status = EntityStatus.MODIFIED;
                    await businessLogic.Update("SeminarGradeLine", this.gradeLineModel);
                }
                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгалалаа", "Амжилттай.");
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
            }
            // Dismiss and reload run after a successful and after a failed save alike, since the
            // catch does not return.
            this.gradeLineDialog.Dismiss();
            // Reloading refetches the lines so the grid shows the saved grade.
            this.LoadData();
        }

        private void TxtCertificate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Preview starts only when certificate bytes exist; with null data the click does
                // nothing.
                if (this.fileDataModel.CertificateData != null)
                {
                    byte[] byteData = this.fileDataModel.CertificateData;
                    ActivityUtils.PreviewFile(this, byteData, fileDataModel.CertificateName);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void TxtSeminarFileName_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same pattern for the seminar file: its bytes and name go to the preview helper
                // only when the bytes are present.
                if (this.fileDataModel.SeminarFileData != null)
                {
                    byte[] byteData = this.fileDataModel.SeminarFileData;
                    ActivityUtils.PreviewFile(this, byteData, fileDataModel.SeminarFileName);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        #endregion
    }
}
