/*
 * Displays a document handed over through the launching intent in a portrait-only screen.
 * InitControls finds the viewer control, reads the DocumentModel extra and passes its file to
 * ActivityUtils.PreviewFile under a fixed name; any exception along the way is shown to the user
 * as an error.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using Syncfusion.SfPdfViewer.Android;
using System;
using System.IO;
using Android.OS;
using Android.Runtime;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "Баримт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PDFViewerActivity : BaseAppCompatActivity
    {
        private SfPdfViewer pdfViewer;
        private DocumentModel document = new DocumentModel();

        public PDFViewerActivity()
        {
            this.LayoutName = "pdf_viewer";
            this.ActivityId = "PDFViewer";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                this.pdfViewer = FindViewById<SfPdfViewer>(Resource.Id.pdfViewer);
                // This replaces the default instance set on the field.
                document = this.Intent.GetObject<DocumentModel>("DocumentModel");

                // With no model or no file, nothing is previewed and no error is shown.
                if (this.document != null && this.document.File != null)
                {
                    ActivityUtils.PreviewFile(this, this.document.File, "invoice.pdf");
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps a failed lookup or preview from escaping InitControls.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
