// Stands in for Syncfusion's PDF viewer (Syncfusion.SfPdfViewer.Android), Word library (Syncfusion.DocIO) and Word-to-PDF
// renderer (Syncfusion.DocIORenderer) of the Syncfusion Xamarin.Android packages (paid, not served): a Word document is
// read as the text of its paragraphs (a .docx package; any other file as plain text), the renderer makes a PDF of that
// text, and the viewer keeps the loaded document's text (Text), which the screen print shows. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Syncfusion.SfPdfViewer.Android
{
    using global::Android.Content;
    using global::Android.Util;

    public partial class SfPdfViewer : global::Android.Views.View
    {
        public SfPdfViewer(Context context) : base(context) { }
        public SfPdfViewer(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar Toolbar { get; } = new Toolbar();
        public bool IsTextSelectionEnabled { get; set; } = true;
        /// <summary>The loaded document's text.</summary>
        public string Text { get; private set; } = "";
        public void LoadDocument(Stream stream)
        {
            if (stream.CanSeek) stream.Position = 0;
            using var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true);
            Text = reader.ReadToEnd();
        }
        public void Unload() => Text = "";
    }

    public partial class Toolbar : Java.Lang.Object
    {
        public bool Enabled { get; set; } = true;
    }
}

namespace Syncfusion.DocIO
{
    public enum FormatType { Automatic, Doc, Docx, Dot, Dotx, Rtf, Txt, Html }
}

namespace Syncfusion.DocIO.DLS
{
    using Syncfusion.DocIO;

    /// <summary>A Word document: its paragraphs' text.</summary>
    public partial class WordDocument : IDisposable
    {
        readonly byte[] bytes;
        /// <summary>
        /// The format argument is ignored in this stub, unlike DocIO, which opens the stream in the
        /// given format. Here a zip package is read as .docx by its content.
        /// </summary>
        public WordDocument(Stream stream, FormatType type)
        {
            if (stream.CanSeek) stream.Position = 0;
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            bytes = copy.ToArray();
            Paragraphs = Read(bytes);
        }
        public List<string> Paragraphs { get; }
        public WStyleCollection Styles { get; } = new WStyleCollection();
        public void EnsureMinimal() { if (Paragraphs.Count == 0) Paragraphs.Add(""); }
        /// <summary>
        /// Save ignores the format and writes back the bytes as they were read, so changes to
        /// Paragraphs or Styles are lost. DocIO instead writes the current document in the
        /// requested format.
        /// </summary>
        public void Save(Stream stream, FormatType type) => stream.Write(bytes, 0, bytes.Length);
        public void Close() { }
        public void Dispose() { }

        static List<string> Read(byte[] bytes)
        {
            try
            {
                using var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read);
                var entry = zip.GetEntry("word/document.xml") ?? throw new InvalidDataException("not a Word document");
                using var s = entry.Open();
                XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                return XDocument.Load(s).Descendants(w + "p").Select(p => string.Concat(p.Descendants(w + "t").Select(t => t.Value))).ToList();
            }
            catch (InvalidDataException) when (bytes.Length < 2 || bytes[0] != 'P' || bytes[1] != 'K')
            {
                return Encoding.UTF8.GetString(bytes).Replace("\r\n", "\n").Split('\n').ToList();
            }
        }
    }

    public partial class WStyleCollection
    {
        readonly Dictionary<string, WParagraphStyle> styles = new Dictionary<string, WParagraphStyle>();
        public object FindByName(string name) => styles.TryGetValue(name, out var s) ? s : styles[name] = new WParagraphStyle(name);
    }

    public partial class WParagraphStyle
    {
        public WParagraphStyle(string name) { Name = name; }
        public string Name { get; }
        public WCharacterFormat CharacterFormat { get; } = new WCharacterFormat();
    }

    public partial class WCharacterFormat
    {
        public short LocaleIdASCII { get; set; }
        public float CharacterSpacing { get; set; }
        public string FontName { get; set; }
    }
}

namespace Syncfusion.DocIORenderer
{
    using Syncfusion.DocIO.DLS;
    using Syncfusion.Pdf;

    public partial class DocIORenderer : IDisposable
    {
        public DocIORendererSettings Settings { get; } = new DocIORendererSettings();
        public PdfDocument ConvertToPDF(WordDocument document) => new PdfDocument(string.Join("\n", document.Paragraphs));
        public void Dispose() { }
    }

    public partial class DocIORendererSettings
    {
        /// <summary>
        /// EmbedFonts is never read by ConvertToPDF in this stub, unlike DocIORenderer, which
        /// embeds the fonts when it is set.
        /// </summary>
        public bool EmbedFonts { get; set; }
    }
}
