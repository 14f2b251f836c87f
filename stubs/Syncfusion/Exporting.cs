// Stands in for Syncfusion.SfDataGrid.Exporting, Syncfusion.XlsIO and Syncfusion.Pdf (paid packages that are not served):
// a grid exports to a plain file - comma-separated rows for the "Excel" workbook, lines of text for the "PDF" document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Syncfusion.Data;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;

namespace Syncfusion.SfDataGrid.Exporting
{
    public partial class DataGridExcelExportingOption
    {
        /// <summary>
        /// Only ExcludedColumns and ExportTableSummary are read by ExportToExcel. The other options
        /// have no effect in this stub, unlike Syncfusion, which applies them.
        /// </summary>
        public bool ExportRowHeight { get; set; }
        public bool ApplyGridStyle { get; set; }
        public bool AllowSortingAndFiltering { get; set; }
        public bool ExportUnboundRows { get; set; }
        public bool ExportTableSummary { get; set; } = true;
        public List<string> ExcludedColumns { get; set; } = new List<string>();
    }

    public partial class DataGridExcelExportingController
    {
        public ExcelEngine ExportToExcel(SfDataGrid grid, DataGridExcelExportingOption option)
        {
            var rows = GridRows.Of(grid, option.ExcludedColumns, option.ExportTableSummary);
            var csv = string.Join("\r\n", rows.Select(r => string.Join(",", r.Select(Quote)))) + "\r\n";
            return new ExcelEngine(new Workbook(csv));
        }

        static string Quote(string s) => s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
    }

    public partial class DataGridPdfExportingController
    {
        public PdfDocument ExportToPdf(SfDataGrid grid) =>
            new PdfDocument(string.Join("\n", GridRows.Of(grid, null, true).Select(r => string.Join(" | ", r))) + "\n");
    }

    /// <summary>The grid as text rows: the headers, each record's cells, then the table summaries.</summary>
    static class GridRows
    {
        public static List<string[]> Of(SfDataGrid grid, List<string> excluded, bool summaries)
        {
            var columns = grid.Columns.Where(c => !c.IsHidden && (excluded == null || !excluded.Contains(c.MappingName))).ToList();
            var rows = new List<string[]> { columns.Select(c => c.HeaderText ?? c.MappingName ?? string.Empty).ToArray() };
            foreach (var record in grid.View?.Records ?? new RecordsList(Enumerable.Empty<RecordEntry>()))
                rows.Add(columns.Select(c => c.GetDisplayText(record.Data)).ToArray());
            if (summaries) rows.AddRange(grid.GetTableSummaryTexts().Select(s => new[] { s }));
            return rows;
        }
    }
}

namespace Syncfusion.XlsIO
{
    public partial interface IWorkbook
    {
        void SaveAs(Stream stream);
        void Close();
    }

    public partial interface IWorkbooks
    {
        int Count { get; }
        IWorkbook this[int index] { get; }
    }

    public partial interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public partial class ExcelEngine : IDisposable, IApplication, IWorkbooks
    {
        readonly List<IWorkbook> workbooks = new List<IWorkbook>();
        internal ExcelEngine(IWorkbook workbook) { workbooks.Add(workbook); }
        public IApplication Excel => this;
        IWorkbooks IApplication.Workbooks => this;
        int IWorkbooks.Count => workbooks.Count;
        IWorkbook IWorkbooks.this[int index] => workbooks[index];
        /// <summary>
        /// Dispose does nothing in this stub, whereas XlsIO's ExcelEngine releases the workbooks it
        /// holds.
        /// </summary>
        public void Dispose() { }
    }

    sealed class Workbook : IWorkbook
    {
        readonly string text;
        public Workbook(string text) { this.text = text; }
        public void SaveAs(Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
        public void Close() { }
    }
}

namespace Syncfusion.Pdf
{
    public partial class PdfDocument
    {
        readonly string text;
        internal PdfDocument(string text) { this.text = text; }
        public void Save(Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
        /// <summary>
        /// Closing does nothing in this stub, whereas Syncfusion's PdfDocument releases the
        /// document's resources.
        /// </summary>
        public void Close(bool completely) { }
    }
}
