/*
 * Displays an employee's position definition document as a PDF. LoadData takes the employee id
 * from the cdeEmployee picker and fetches a FileDesign through the business logic. When that
 * result carries file bytes, they are loaded as a Word document, the Normal style is adjusted, and
 * the document is converted to PDF in memory for pdfViewer. Otherwise the viewer is hidden and
 * txtNull is shown. The picker's Filled and Cleared events both rerun LoadData, so every change of
 * employee refetches the document.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.CardView.Widget;
using Android.Widget;
using Syncfusion.DocIORenderer;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;
using Syncfusion.SfPdfViewer.Android;
using System.IO;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ажлын байрны тодорхойлолт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PositionDefinitionActivity : BaseAppCompatActivity
    {
        #region Property
        /// <summary>
        /// Result of the most recent fetch; each LoadData run overwrites it, and a null value or a
        /// null FileData selects the empty-state text.
        /// </summary>
        private FileDesign fileDesign;
        #endregion

        #region Control
        private SfPdfViewer pdfViewer;
        private SmartTextView txtNull;
        private CardView llFilter;
        private CodeEdit cdeEmployee;
        #endregion

        #region Constructor
        public PositionDefinitionActivity()
        {
            LayoutName = "position_definition";
        }

        #region Method
        /// <summary>
        /// Ажилтаны PkId-г авна.
        /// </summary>
        private long EmployeePkId
        {
            set
            {
                this.cdeEmployee.PkId = value;
            }
            get
            {
                // Maps a missing picker id to 0, so LoadData always passes a number: with no
                // employee chosen, GetPositionDefinitionFile receives 0.
                return this.cdeEmployee.GetPkId() == null ? 0 : (long)this.cdeEmployee.GetPkId();
            }
        }
        #endregion
        #endregion

        #region Event have controled
        public override void InitControls()
        {
            base.InitControls();

            #region Хэрэглэгчийн интерфэйсээс олдох контролыг эндээс олно
            this.pdfViewer = ResourcesUtils.FindViewById<SfPdfViewer>(this, "pdfviewer");
            this.txtNull = ResourcesUtils.FindViewById<SmartTextView>(this, "txtNull");
            this.cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            this.llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");
            #endregion

            #region Оруулж авсан контролуудыг бэлдэнэ(datasource, event г-м.)
            #endregion

            this.cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            // Keeps the soft keyboard hidden when the screen opens, even though the picker can
            // take input.
            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            // Toolbar and text selection are turned off, leaving the viewer as a read-only
            // display.
            this.pdfViewer.Toolbar.Enabled = false;
            this.pdfViewer.IsTextSelectionEnabled = false;

            this.cdeEmployee.Filled += new EventHandler(this.CdeEmployee_Filled);
            this.cdeEmployee.Cleared += new EventHandler(CdeEmployee_Cleared);
            // Hands the filter card and picker to a shared helper; the handlers attached just
            // above stay in place whatever it decides.
            HRMobileUtils.IsShowEmployeeFilter(this.llFilter, this.cdeEmployee);
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The business logic object is disposed right after the await, before any of
                    // the document work below.
                    this.fileDesign = await businessLogic.GetPositionDefinitionFile(this.EmployeePkId);
                }
                // Two separate cases lead to the empty state: no FileDesign at all, or one without
                // FileData.
                if (this.fileDesign != null)
                {
                    if (this.fileDesign.FileData != null)
                    {
                        this.pdfViewer.Visibility = ViewStates.Visible;
                        this.txtNull.Visibility = ViewStates.Gone;
                        // Copies the bytes into a fresh stream and rewinds it to 0, so
                        // WordDocument reads from the first byte; FormatType.Automatic lets DocIO
                        // detect the format.
                        MemoryStream stream = new MemoryStream();
                        stream.Write(this.fileDesign.FileData, 0, this.fileDesign.FileData.Length);
                        stream.Position = 0;
                        //Load an existing Word document into DocIO instance
                        WordDocument wordDocument = new WordDocument(stream, Syncfusion.DocIO.FormatType.Automatic);
                        // Makes sure the document has the minimal structure before its styles are
                        // looked up.
                        wordDocument.EnsureMinimal();
                        //Set locale and font in normal style.
                        WParagraphStyle style = wordDocument.Styles.FindByName("Normal") as WParagraphStyle;
                        // If no paragraph style named Normal exists, style is null here and this
                        // line throws, which ends in the catch and the error message.
                        style.CharacterFormat.LocaleIdASCII = 1104;
                        style.CharacterFormat.CharacterSpacing = 0.1f;
                        style.CharacterFormat.FontName = "Calibri";
                        // Writes the restyled document back into the input stream; the conversion
                        // below works from the wordDocument object, not from this stream.
                        wordDocument.Save(stream, Syncfusion.DocIO.FormatType.Automatic);
                        //Instantiate the DocIORenderer instance
                        DocIORenderer renderer = new DocIORenderer();
                        // Embedding fonts puts the font data into the PDF, so the Calibri set on
                        // the Normal style travels with the document.
                        renderer.Settings.EmbedFonts = true;
                        //Convert Word document into PDF document
                        PdfDocument pdfDocument = renderer.ConvertToPDF(wordDocument);
                        //Dispose the DocIORenderer instance
                        renderer.Dispose();
                        //Dispose the Word document
                        wordDocument.Dispose();
                        //Save the PDF file
                        MemoryStream memoryStream = new MemoryStream();
                        pdfDocument.Save(memoryStream);
                        // Rewinding after Save is required, otherwise the viewer would start
                        // reading at the end of the stream.
                        memoryStream.Position = 0;
                        this.pdfViewer.LoadDocument(memoryStream);
                    }
                    else
                    {
                        this.pdfViewer.Visibility = ViewStates.Gone;
                        this.txtNull.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    this.pdfViewer.Visibility = ViewStates.Gone;
                    this.txtNull.Visibility = ViewStates.Visible;
                }
                // The return still runs the finally block, so the loading indicator closes on
                // success as well.
                return;
            }
            catch (Exception ex)
            {
                // Catches failures of the fetch and of the Word-to-PDF conversion alike and
                // reports them with one message.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Runs on every path, including errors, so the ShowLoading at the start is always
                // paired with a close.
                UserInterfaceUtils.CloseLoading();
            }
        }
        #endregion

        #region Have event run (run event)
        /// <summary>
        /// cdeEmployee.Filled event
        /// </summary>
        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            // Reloads for the newly chosen employee; LoadData is async void, so this handler
            // returns before the fetch ends.
            this.LoadData();
        }

        /// <summary>
        /// cdeEmployee.Cleared event
        /// </summary>
        private void CdeEmployee_Cleared(object sender, EventArgs e)
        {
            // Clearing also reloads; EmployeePkId then gives whatever id the picker still reports,
            // 0 when it reports none.
            this.LoadData();
        }
        #endregion
    }
}
