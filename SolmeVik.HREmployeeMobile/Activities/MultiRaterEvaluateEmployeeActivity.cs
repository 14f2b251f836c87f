/*
 * Lets the signed-in user score one employee against a list of evaluation properties and save the
 * scores as a document. InitControls reads a MultiRaterEvaluationLine from the intent, builds the
 * grid and wires the events. LoadInfo depends on the grid and on that line, both set in
 * InitControls. SetModel turns the incoming header and line models from JSON into entities, and
 * BindDataSources passes the line list to LoadInfo. LoadInfo either fills in property names for
 * lines that already exist or creates one zero-valued line per template property, then binds the
 * list to the grid. Double-tapping a row opens a rating dialog that writes the score back into the
 * list. Saving checks that lines exist, and FillModel copies the header fields and the average
 * score into the header model.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Com.Syncfusion.Rating;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Data;
using Syncfusion.SfDataGrid;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Үнэлгээ өгөх", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MultiRaterEvaluateEmployeeActivity : DocumentActivity
    {
        #region ::::::::::::::::: Fields ::::::::::::

        /// <summary>
        /// This is the same list object as the "MultiRaterEvaluationSaveLine" model, taken in
        /// BindDataSources. Lines added in LoadInfo and ratings set in the dialog therefore change
        /// the model directly.
        /// </summary>
        List<MultiRaterEvaluationSaveLine> saveLines;
        MultiRaterEvaluationSaveHeader saveHeader;

        /// <summary>
        /// Read from the intent extra "MultiRaterLine". It supplies the employee, the template, the
        /// evaluation header and any existing saved-header id.
        /// </summary>
        MultiRaterEvaluationLine evaluationLine;

        GridControl gridControl;

        SmartEditText txtEmployeeName, txtDocumentNumber;
        SmartButton btnSave;
        SmartDateEdit dteDocumentDate;

        #endregion :::::::::::::::: Fields ::::::::::::

        #region ::::::::::::::::: Properties :::::::::::::

        public override DateTime DocumentDate
        {
            get
            {
                return dteDocumentDate.DateTime;
            }
            set
            {
                dteDocumentDate.EditValue = value;
            }
        }

        public override string DocumentNumber
        {
            get
            {
                return txtDocumentNumber.Text;
            }

            set
            {
                txtDocumentNumber.Text = value;
            }
        }

        #endregion :::::::::::::::: Properties :::::::::::::

        #region ::::::::::::::::: Constructors :::::::::::::::::::::::

        /// <summary>
        /// DocumentType is also copied into the saved header by FillModel.
        /// </summary>
        public MultiRaterEvaluateEmployeeActivity()
        {
            this.LayoutName = "evaluate_employee_line";
            this.DocumentType = "MultiRaterEvaluationSave";
        }

        #endregion :::::::::::::::::::::: Constructors :::::::::::::::::::::::

        #region :::::::::::::::::: Methods ::::::::::::::::::

        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            // Registers an empty header and an empty line list, so that later lookups under these
            // keys find an entry even when nothing is loaded.
            this.Models.Add("MultiRaterEvaluationSaveHeader", new MultiRaterEvaluationSaveHeader());
            this.Models.Add("MultiRaterEvaluationSaveLine", new List<MultiRaterEvaluationSaveLine>());
        }

        /// <summary>
        /// Both custom models arrive as List&lt;object&gt; whose items give JSON through ToString.
        /// For the header only the first item is used, so an empty list throws here.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "MultiRaterEvaluationSaveHeader")
            {
                this.Models[modelName] = JsonConvert.DeserializeObject<MultiRaterEvaluationSaveHeader>((model as List<object>)[0].ToString());
            }
            else if (modelName == "MultiRaterEvaluationSaveLine")
            {
                var list = model as List<object>;
                // Each item is deserialized on its own, and the result replaces the model with a
                // new typed list.
                this.Models[modelName] = list.Select(a =>
                {
                    var temp = JsonConvert.DeserializeObject<MultiRaterEvaluationSaveLine>(a.ToString());
                    a = temp;
                    return temp;
                }).Cast<MultiRaterEvaluationSaveLine>().ToList();
            }
            else
            {
                base.SetModel(modelName, model);
            }
        }

        public override void InitControls()
        {
            base.InitControls();

            this.gridControl = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.Inherited.GridControl>(this, "gridControl");
            this.txtEmployeeName = ResourcesUtils.FindViewById<SmartEditText>(this, "txtEmployeeName");
            this.dteDocumentDate = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteDocumentDate");
            this.txtDocumentNumber = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDocumentNumber");

            this.btnSave = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");

            Window.SetSoftInputMode(SoftInput.StateHidden);

            // Columns bind by property name. The value column is numeric and never narrower than
            // 120.
            GridUtils.AddColumn(this.gridControl, "MultiRaterPropertyName", "Үзүүлэлт", true, ColumnSizer.Star, GridFieldType.Text);
            var colEvaluationValue = GridUtils.AddColumn(this.gridControl, "MultiRaterEvaluationValue", "Үнэлгээ", true, ColumnSizer.SizeToHeader, GridFieldType.Number);
            colEvaluationValue.MinimumWidth = 120;

            this.gridControl.GridDoubleTapped += GridControl_GridDoubleTapped;

            //create new table summary row for the grid.
            GridTableSummaryRow tableSummaryRow = new GridTableSummaryRow();
            // ShowSummaryInRow false places the average under the value column in a row at the top
            // of the grid. The format keeps at most two decimals, so scores 3, 4 and 4 show an
            // average of 3.67.
            tableSummaryRow.ShowSummaryInRow = false;
            tableSummaryRow.Position = Position.Top;
            tableSummaryRow.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "MultiRaterEvaluationValue",
                MappingName = "MultiRaterEvaluationValue",
                Format = "Дундаж: {Average:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
            });

            this.gridControl.TableSummaryRows.Add(tableSummaryRow);
            this.gridControl.QueryRowHeight += GridControl_QueryRowHeight;

            evaluationLine = Intent.GetObject<MultiRaterEvaluationLine>("MultiRaterLine");

            // A positive saved-header id means this employee was already evaluated, so that id
            // becomes the document PkId. Otherwise PkId is left as it was.
            if (evaluationLine.MultiRaterSaveHeaderPkId > 0)
            {
                this.PkId = this.evaluationLine.MultiRaterSaveHeaderPkId;
            }

            this.btnSave.Click += BtnSave_Click;

            // Each change of date asks for a new document number.
            dteDocumentDate.EditValueChanged += (a, b) =>
            {
                this.GetNextDocumentNumber();
            };

            // A long press regenerates the number only when the field is empty, so an existing
            // number is never overwritten this way.
            txtDocumentNumber.LongClick += (a, b) =>
            {
                if (string.IsNullOrEmpty(DocumentNumber))
                {
                    this.GetNextDocumentNumber();
                }
            };
        }

        /// <summary>
        /// The dataSources argument is not used. The lines come from the model registered in
        /// PrepareDataSource or replaced in SetModel.
        /// </summary>
        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            try
            {
                this.saveLines = this.Models["MultiRaterEvaluationSaveLine"] as List<MultiRaterEvaluationSaveLine>;
                this.LoadInfo();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        public override void ClearControls()
        {
            try
            {
                base.ClearControls();
                // A new empty header replaces the old one. The employee name is then shown again
                // from the intent line.
                this.saveHeader = new MultiRaterEvaluationSaveHeader();
                this.txtEmployeeName.Text = evaluationLine.EmployeeName;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        protected override void FillControls()
        {
            try
            {
                base.FillControls();
                this.ActionInProgress = true;

                // The header model's date and number are pushed into the controls through the
                // DocumentDate and DocumentNumber properties.
                saveHeader = (MultiRaterEvaluationSaveHeader)this.Models["MultiRaterEvaluationSaveHeader"];

                DocumentDate = this.saveHeader.DocumentDate;
                DocumentNumber = this.saveHeader.DocumentNumber;

                this.txtEmployeeName.Text = evaluationLine.EmployeeName;

                this.ActionInProgress = false;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        public override bool ValidateControls()
        {
            var isValid = base.ValidateControls();

            // Fails when there are no lines, even if the base checks passed, and shows a warning.
            if (saveLines == null || saveLines.Count() < 1)
            {
                isValid = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Үзүүлэлтүүд хоосон байх боломжгүй.", "Анхааруулга");
            }

            return isValid;
        }

        public override void FillModel()
        {
            try
            {
                base.FillModel();

                Document document = (Document)this.Models["Document"];

                this.saveHeader = (MultiRaterEvaluationSaveHeader)this.Models["MultiRaterEvaluationSaveHeader"];
                // The header takes its fields from three places: the activity (id, date, number,
                // type), the intent line (employee, evaluation header, template) and the current
                // user as the evaluator.
                this.saveHeader.DocumentPkId = this.PkId;
                this.saveHeader.DocumentDate = DocumentDate;
                this.saveHeader.DocumentNumber = DocumentNumber;
                this.saveHeader.DocumentType = this.DocumentType;
                this.saveHeader.EmployeePkId = this.evaluationLine.EmployeePkId;
                this.saveHeader.MultiRaterEvaluationHeaderPkId = this.evaluationLine.HeaderPkId;
                this.saveHeader.EvaluateEmployeePkId = ApplicationController.CurrentUser.PkId;
                // Value throws when the template id is null. The exception is caught below and
                // shown to the user.
                this.saveHeader.MultiRaterTemplatePkId = evaluationLine.MultiRaterTemplatePkId.Value;
                // Average over nullable decimals skips null values. For example, 3, 4 and 5 give
                // 4. An empty list gives null.
                this.saveHeader.MultiRaterEvaluationValue = saveLines.Average(a => a.MultiRaterEvaluationValue);

                this.saveHeader.Status = this.EntryMode == EntryMode.New ? EntityStatus.ADDED : EntityStatus.MODIFIED;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Because this is async void, callers do not wait for it. Errors are shown through the
        /// catch, and the loading indicator is always closed.
        /// </summary>
        public async void LoadInfo()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // Existing lines arrive without property names, so each name is fetched with its
                // own request, one after another.
                if (saveLines != null && saveLines.Count > 0)
                {
                    foreach (var line in saveLines)
                    {
                        if (line.MultiRaterPropertyPkId.HasValue)
                        {
                            using (var businessLogic = new HREmployeeMobileBusinessLogic())
                            {
                                var result = await businessLogic.GetByPkId("MultiRaterProperty", line.MultiRaterPropertyPkId.Value) as MultiRaterProperty;

                                if (result != null) { line.MultiRaterPropertyName = result.Name; }
                            }
                        }
                    }
                }
                else
                {
                    using (var businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        // A missing template id becomes 0 here. The (long) cast below still throws
                        // if the id is null and any properties come back.
                        var lines = await businessLogic.GetMultiRaterProperties(evaluationLine.MultiRaterTemplatePkId.GetValueOrDefault());

                        foreach (var temp in lines)
                        {
                            MultiRaterEvaluationSaveLine line = new MultiRaterEvaluationSaveLine()
                            {
                                DocumentPkId = PkId,
                                MultiRaterTemplatePkId = (long)evaluationLine.MultiRaterTemplatePkId,
                                MultiRaterPropertyPkId = temp.PkId,
                                MultiRaterPropertyName = temp.Name,
                                MultiRaterEvaluationValue = 0,
                                Status = EntityStatus.ADDED
                            };

                            // Adding to saveLines also adds to the line model, because they are
                            // the same list.
                            saveLines.Add(line);
                        }
                    }

                }

                // The grid shows the same list object. The refresh makes it redraw after the names
                // or the new lines are set.
                this.gridControl.ItemsSource = saveLines;

                this.RefreshData();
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

        public void RefreshData()
        {
            try
            {
                this.gridControl.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        #endregion ::::::::::::::::: Methods ::::::::::::

        #region :::::::::::::::::: Events :::::::::::::

        private void GridControl_GridDoubleTapped(object sender, GridDoubleTappedEventArgs e)
        {
            try
            {
                var selectedLine = gridControl.SelectedItem as MultiRaterEvaluationSaveLine;

                if (selectedLine == null)
                {
                    return;
                }

                // An existing line is marked MODIFIED as soon as the dialog opens, even if the
                // user then cancels. New lines keep ADDED.
                if (selectedLine.Status != EntityStatus.ADDED)
                {
                    selectedLine.Status = EntityStatus.MODIFIED;
                }

                var evaluationDialog = new Dialog(this);
                evaluationDialog.SetContentView(Resource.Layout.rate_employee);
                SmartTextView lblMultiRaterProperty = (SmartTextView)evaluationDialog.FindViewById(Resource.Id.lblMultiRaterProperty);
                SfRating sfRating = (SfRating)evaluationDialog.FindViewById(Resource.Id.sfRating);
                sfRating.ItemSpacing = 15;
                // Exact precision allows fractional ratings, and the tooltip shows one decimal.
                sfRating.Precision = Com.Syncfusion.Rating.Precision.Exact;
                sfRating.TooltipPrecision = 1;
                sfRating.TooltipPlacement = TooltipPlacement.BottomRight;
                sfRating.ItemSize = 40;
                SmartButton btnOK = (SmartButton)evaluationDialog.FindViewById(Resource.Id.btnOK);
                var btnNo = (Button)evaluationDialog.FindViewById(Resource.Id.btnNo);
                // Cancel closes the dialog without touching the line.
                btnNo.Click += (a, b) =>
                {
                    evaluationDialog.Dismiss();
                };

                btnOK.Click += delegate
                {
                    // The line is looked up again in saveLines by property id, and the first match
                    // gets the rating. A rating of 3.5 is stored as the decimal 3.5.
                    var line = saveLines.Where(c => c.MultiRaterPropertyPkId == selectedLine.MultiRaterPropertyPkId).FirstOrDefault();
                    line.MultiRaterEvaluationValue = (decimal?)sfRating.Value;
                    this.RefreshData();
                    evaluationDialog.Dismiss();
                };

                evaluationDialog.Window.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);
                evaluationDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                // A transparent window background lets the layout's own background and shape show.
                evaluationDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                lblMultiRaterProperty.Text = selectedLine.MultiRaterPropertyName;
                // A line with no value opens the rating at 0.
                sfRating.Value = (double)(selectedLine.MultiRaterEvaluationValue.HasValue ? selectedLine.MultiRaterEvaluationValue : 0);

                evaluationDialog.Show();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            // Row index 0 keeps the grid's default height. Other rows grow to fit their text, with
            // the value column left out of the measurement.
            if (e.RowIndex != 0)
            {
                GridRowSizingOptions options = new GridRowSizingOptions();
                options.ExcludeColumns.Add("MultiRaterEvaluationValue");
                e.Height = gridControl.GetRowHeight(e.RowIndex, options);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The activity closes only after a valid save completes. A failed validation leaves the
        /// screen open.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ValidateControls())
                {
                    await this.Save();
                    this.Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        #endregion ::::::::::::::::: Events ::::::::::::
    }
}
