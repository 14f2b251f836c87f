/*
 * Shows a filterable report grid and exports its contents to an Excel workbook or a PDF document,
 * then asks the user to pick an app to view the written file. InitControls finds the filter panel
 * and grid, and a filter-button click reloads data through LoadData. The toolbar adds the export
 * items only when the export permission is held, plus a rotate item. OnOptionsItemSelected sends
 * item id 0 to the Excel export and id 1 to the PDF export. Both exports render the grid into a
 * MemoryStream, write it to a folder on external storage, replacing any file with the same name,
 * and then open a view chooser.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.IO;
using Syncfusion.Pdf;
using Syncfusion.SfDataGrid.Exporting;
using Syncfusion.XlsIO;
using static Syncfusion.Pdf.PdfDocument;
using Android.Webkit;
using System.IO;
using SolmeVik.Droid.Core;
using System;
using SolmeVik.Droid.Controls;
using System.Collections.Generic;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.Droid.UI
{
    public class ReportActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Both public view fields are assigned in InitControls, so they are null until it runs.
        /// </summary>
        public SmartDateView dteFilter;
        public GridControl gridControl;
        /// <summary>
        /// Columns left out of the Excel export, applied only when the list is non-null and
        /// non-empty; the PDF export does not use them.
        /// </summary>
        public List<string> ExcludedColumns;
        /// <summary>
        /// Copied into the grid once during InitControls, so a change made after that does not
        /// reach the grid.
        /// </summary>
        private bool isReport;

		public bool IsReport
		{
			get
			{
				return isReport;
			}
			set
			{
				isReport = value;
			}
		}
		
		/// <summary>
		/// Base name for exported files; ".xlsx" or ".pdf" is appended at export time, so the
		/// default gives Report.xlsx or Report.pdf.
		/// </summary>
		private string toFileName = "Report";
		public string FileName {
			get { return toFileName; }
            set { toFileName = value; }
		}	

        public ReportActivity() : base()
        {
            LayoutName = "ui_report";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                LinearLayout llMain = ResourcesUtils.FindViewById<LinearLayout>(this, "llMain");
                LinearLayout llFilter = ResourcesUtils.FindViewById<LinearLayout>(this, "llFilter");
                ExpandableControl ecFilter = ResourcesUtils.FindViewById<ExpandableControl>(this, "ecFilter");
                SmartButton btnFilter = ResourcesUtils.FindViewById<SmartButton>(this, "btnFilter");
                dteFilter = ResourcesUtils.FindViewById<SmartDateView>(this, "dteFilterDate");
                gridControl = ResourcesUtils.FindViewById<GridControl>(this, "gridControl");
                gridControl.IsReport = isReport;

                // The filter row is taken out of the main layout before it goes to the expandable
                // control, since an Android view can have only one parent; it is made visible
                // because it is now shown inside the expandable content.
                llMain.RemoveView(llFilter);
                llFilter.Visibility = ViewStates.Visible;
                ecFilter.SetContentLayout(llFilter);
                btnFilter.Click += (s, e) =>
                {
                    try
                    {
                        LinearLayout llContent = ecFilter.llContent;
                        // After the filter is applied, the panel collapses unless it is pinned, in
                        // which case it stays open.
                        llContent.Visibility = (ecFilter.isPinned) ? ViewStates.Visible : ViewStates.Gone;

                        LoadData();
                    }
                    catch (Exception ex)
                    {
                        // Errors from loading are shown in a dialog so they do not escape the
                        // click handler.
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        public override void InitPermissions()
        {
            permissions = ApplicationUtils.GetPermissions(ActivityId);
        }

        protected override void InitToolBar(IMenu menu)
        {
            // Export items get ids 0 (Excel) and 1 (PDF), matching the checks in
            // OnOptionsItemSelected; the rotate item with id 2 is added whether or not the export
            // permission is held.
            if (HasPermission(PermissionValue.EXPORT))
            {
                var eMenu = menu.Add(0, 0, 0, "basket");
                {
                    eMenu.SetIcon(Resource.Drawable.ic_excel);
                    eMenu.SetShowAsAction(ShowAsAction.Always);
                }

                var pdfMenu = menu.Add(0, 1, 0, "alert");
                {
                    pdfMenu.SetIcon(Resource.Drawable.ic_pdf);
                    pdfMenu.SetShowAsAction(ShowAsAction.Always);
                }
            }

            var rotateMenu = menu.Add(0, 2, 0, "rotate");
            {
                rotateMenu.SetIcon(Resource.Drawable.ic_page_rotate);
                rotateMenu.SetShowAsAction(ShowAsAction.Always);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Base handling runs for every item; only ids 0 and 1 are acted on below, so the
            // rotate item does nothing in this method.
            base.OnOptionsItemSelected(item);
            bool handled = false;

            if (item.ItemId >= 0 && item.ItemId <= 1)
            {
                if (item.ItemId == 0)
                {
                    DataGridExcelExportingController excelExportingController = new DataGridExcelExportingController();
                    {
                        DataGridExcelExportingOption excelExportingOption = new DataGridExcelExportingOption();
                        excelExportingOption.ExportRowHeight = true;
                        excelExportingOption.ApplyGridStyle = true;
                        excelExportingOption.AllowSortingAndFiltering = true;
                        excelExportingOption.ExportUnboundRows = false;

                        excelExportingOption.ExportTableSummary = true;
                        if (ExcludedColumns != null && ExcludedColumns.Count > 0)
                        {
                            excelExportingOption.ExcludedColumns = ExcludedColumns;
                        }

                        // The returned engine holds the grid as its first workbook; that workbook
                        // is saved to memory, and the engine is disposed before the bytes are
                        // written to disk.
                        var excelEngine = excelExportingController.ExportToExcel(gridControl, excelExportingOption);

                        IWorkbook workbook = excelEngine.Excel.Workbooks[0];
                        MemoryStream stream = new MemoryStream();
                        workbook.SaveAs(stream);
                        workbook.Close();
                        excelEngine.Dispose();

                        // The Excel file goes through OpenPdfFromStream, which writes into a
                        // SolmeVik folder.
                        OpenPdfFromStream($"{toFileName}.xlsx", "application/msexcel", stream);
                    }
                }
                else
                {
                    DataGridPdfExportingController pdfExportingController = new DataGridPdfExportingController();
                    {
                        PdfDocument pdfDocument = pdfExportingController.ExportToPdf(gridControl);
                        MemoryStream stream = new MemoryStream();
                        pdfDocument.Save(stream);
                        pdfDocument.Close(true);

                        // The PDF goes through Save, which writes into a Syncfusion folder
                        // instead.
                        Save($"{toFileName}.pdf", "application/pdf", stream, gridControl.Context);
                    }
                }
            }
            return handled;
        }

        private void OpenPdfFromStream(string fileName, string contentType, MemoryStream stream)
        {
            UserInterfaceUtils.ShowLoading(this);

            string errorString = string.Empty;
            // Output goes to a fixed SolmeVik folder under the external storage root; Mkdirs also
            // creates any missing parent folders.
            Java.IO.File externalStorageDirectory = Android.OS.Environment.ExternalStorageDirectory;
            Java.IO.File dir = new Java.IO.File(externalStorageDirectory.AbsolutePath + "/SolmeVik");

            if (!dir.Exists())
            {
                dir.Mkdirs();
            }

            Java.IO.File file = new Java.IO.File(dir, fileName);

            // An earlier export with the same name is deleted so the new bytes replace it. If the
            // delete fails, the file still exists, the write is skipped and the old file is
            // opened.
            if (file.Exists())
            {
                file.Delete();
            }

            bool exists = file.Exists();
            if (!exists)
            {
                try
                {
                    if (!file.Exists())
                    {
                        file.CreateNewFile();
                    }

                    // Opened with append set to false, so any content is overwritten. ToArray
                    // copies the whole buffer whatever the stream position, which is at the end
                    // after saving.
                    FileOutputStream fOut = new FileOutputStream(file, false);
                    fOut.Write(stream.ToArray());
                    fOut.Flush();
                    fOut.Close();

                    if (!dir.Exists())
                    {
                        dir.Mkdir();
                    }
                }
                catch (System.Exception ex)
                {
                    // A write failure is caught here, so the viewing step still runs whenever a
                    // file exists, for example an empty one made by CreateNewFile.
                    errorString = ex.ToString();
                }
            }


            // The contentType argument is used only to skip HTML. The MIME type comes from the
            // file's extension instead, so Report.xlsx resolves through the "xlsx" extension.
            if (file.Exists() && contentType != "application/html")
            {
                string mimeType = null;
                string extension;

                extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString());
                mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);

                Android.Net.Uri uri = Android.Net.Uri.FromFile(file);

                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(uri, mimeType);
                // A chooser is shown so the user picks the viewing app each time.
                StartActivity(Intent.CreateChooser(intent, "Choose App"));
            }

            UserInterfaceUtils.CloseLoading();
        }

        public void Save(string fileName, string contentType, MemoryStream stream, Context context)
        {
            string path = null;
            string errorString = string.Empty;

            // When external storage is emulated, its root is used; otherwise the MyDocuments
            // special folder is used. Mkdir then creates only the final Syncfusion folder.
            if (Android.OS.Environment.IsExternalStorageEmulated)
            {
                path = global::Android.OS.Environment.ExternalStorageDirectory.ToString();
            }
            else
            {
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            }

            Java.IO.File file = new Java.IO.File(path + "/Syncfusion");
            if (!file.Exists())
            {
                file.Mkdir();
            }
            
            Java.IO.File filePath = new Java.IO.File(file, fileName);

            // An existing file is deleted and recreated empty, so the write below starts from an
            // empty file.
            if (filePath.Exists())
            {
                filePath.Delete();
                filePath.CreateNewFile();
            }

            try
            {
                Java.IO.FileOutputStream outs = new Java.IO.FileOutputStream(filePath, false);
                outs.Write(stream.ToArray());
                outs.Flush();
                outs.Close();
            }
            catch (System.Exception ex)
            {
                errorString = ex.ToString();
            }

            // As in OpenPdfFromStream, the MIME type comes from the file extension, so Report.pdf
            // is opened as a PDF.
            if (filePath.Exists() && contentType != "application/html")
            {
                string mimeType = null;
                string extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(filePath).ToString());
                mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);

                Android.Net.Uri uri = Android.Net.Uri.FromFile(filePath);

                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(uri, mimeType);
                StartActivity(Intent.CreateChooser(intent, "Choose App"));
            }
        }
    }
}
