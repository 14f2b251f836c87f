/*
 * Shows one policy document, read-only, in a PDF viewer. InitControls takes the file id from the
 * intent and starts LoadData. LoadData fetches the file record, builds a download address from the
 * current connection settings and streams the file. A PDF is shown as it is. Any other file is
 * opened as a Word .doc, its Normal style is adjusted, and it is converted to PDF in memory.
 * OnCreate sets the secure window flag, which keeps the screen out of screenshots and non-secure
 * displays.
 */
using System;
using System.IO;
using System.Net;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIORenderer;
using Syncfusion.Pdf;
using Syncfusion.SfPdfViewer.Android;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Дүрэм, журам", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PolicyLineActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Taken from the intent extra "FileDesignPkId" before LoadData runs.
        /// </summary>
        long fileDesignPkId;
        SfPdfViewer pdfViewer;

        public PolicyLineActivity()
        {
            LayoutName = "policy_line";
        }

        #region ::::::::::::::::: Methods :::::::::::::

        public override void InitControls()
        {
            base.InitControls();

            pdfViewer = ResourcesUtils.FindViewById<SfPdfViewer>(this, "pdfviewer");

            Window.SetSoftInputMode(SoftInput.StateHidden);

            // Turns off the toolbar and text selection, so the document can only be viewed.
            pdfViewer.Toolbar.Enabled = false;
            pdfViewer.IsTextSelectionEnabled = false;

            fileDesignPkId = Intent.GetObject<long>("FileDesignPkId");

            LoadData();
        }

        #endregion ::::::::::::::::: Methods :::::::::::::

        #region ::::::::::::::::: Events ::::::::::::

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                FileDesign fileDesign = new FileDesign();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    fileDesign = await businessLogic.GetPolicyFiles(fileDesignPkId);
                }

                // A record without FileUrl loads nothing, and the loading indicator still closes.
                if (fileDesign.FileUrl != null)
                {
                    var path = $"{(!ApplicationController.CurrentConnectionInfo.ApplicationServer.Contains("http") ? "http://" : string.Empty)}{ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{fileDesign.FileUrl}";

                    WebRequest request = WebRequest.Create(path);

                    using (Stream FileStream = (await request.GetResponseAsync()).GetResponseStream())
                    {
                        // The check is case-sensitive, so a name ending in ".PDF" goes through the
                        // Word conversion.
                        if (fileDesign.FileUrl.EndsWith(".pdf"))
                        {
                            pdfViewer.LoadDocument((Stream)FileStream);
                        }
                        else
                        {
                            // The download is copied into a memory stream that can seek, then
                            // rewound so the Word reader starts at the beginning.
                            MemoryStream stream = new MemoryStream();
                            await FileStream.CopyToAsync(stream);
                            stream.Position = 0;

                            // Every non-PDF file is read as the older .doc format, whatever its
                            // extension.
                            WordDocument document = new WordDocument(stream, Syncfusion.DocIO.FormatType.Doc);

                            document.EnsureMinimal();
                            // EnsureMinimal makes sure the document has at least a section and a
                            // paragraph before the Normal style is looked up and changed.
                            WParagraphStyle style = document.Styles.FindByName("Normal") as WParagraphStyle;
                            style.CharacterFormat.LocaleIdASCII = 1104;
                            style.CharacterFormat.CharacterSpacing = 0.1f;
                            style.CharacterFormat.FontName = "Calibri";

                            document.Save(stream, Syncfusion.DocIO.FormatType.Doc);

                            //Convert Word document into PDF document 
                            DocIORenderer render = new DocIORenderer();

                           
                            // Fonts are embedded so the PDF renders the same on the device. The
                            // renderer and the Word document are disposed once conversion is done.
                            render.Settings.EmbedFonts = true;
                            PdfDocument pdfDocument = render.ConvertToPDF(document);
                            render.Dispose();
                            document.Dispose();
                            //Save the PDF file 
                            MemoryStream stream1 = new MemoryStream();
                            // The PDF is saved to a new stream and rewound before the viewer reads
                            // it.
                            pdfDocument.Save(stream1);
                            stream1.Position = 0;
                            pdfViewer.LoadDocument(stream1);
                            stream.Flush();
                            stream.Close();
                        }

                        FileStream.Flush();
                        FileStream.Close();
                    }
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

        #endregion ::::::::::::::::: Events ::::::::::::
    }
}
