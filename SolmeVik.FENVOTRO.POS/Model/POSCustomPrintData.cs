/*
 * Two plain data holders for printed output: caption and value pairs whose header and bold flags
 * are strings, and print lines that can carry text, a QR flag or image bytes as well as font size
 * and spacing.
 */
namespace SolmeVik.FENVOTRO.POS.Model
{
    public class POSCustomPrintData
    {
        
        public string Caption { get; set; }
        public string Value { get; set; }
        public string IsHeader { get; set; }
        public int FontSize { get; set; }
        public string IsBold { get; set; }
    }

    public class POSPrintLine
    {
        public bool IsLine { get; set; }
        public string LineText { get; set; }
        public bool IsQrCode { get; set; }
        public byte[] Image { get; set; }
        public bool IsBold { get; set; }
        public int FontSize { get; set; }
        public bool PrintImageByCenter { get; set; }
        public int BeforeLineCount { get; set; }
        /// <summary>
        /// Each new line starts with IsPrintLast set to true unless the caller sets it otherwise.
        /// </summary>
        public bool IsPrintLast { get; set; } = true;
    }

}
