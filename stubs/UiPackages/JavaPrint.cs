// Stands in for the Java binding of the Bluetooth receipt printer (Solmevik.Fenvotro.Java: JavaPrintUtils/JavaPrintModel),
// which is not served here and has no device to talk to: Print keeps the lines it was given (Printed) so that a test can
// read the receipt, and answers false, as the device would, when no printer is named.
using System.Collections.Generic;

namespace Solmevik.Fenvotro.Java
{
    public partial class JavaPrintModel : global::Java.Lang.Object
    {
        public bool IsLine { get; set; }
        public string LineText { get; set; }
        public bool IsQrCode { get; set; }
        public byte[] Image { get; set; }
        public bool IsBold { get; set; }
        public int FontSize { get; set; }
        public bool PrintImageByCenter { get; set; }
        public int BeforeLineCount { get; set; }
        public bool IsPrintLast { get; set; }
    }

    public partial class JavaPrintUtils : global::Java.Lang.Object
    {
        /// <summary>Every printed job: the printer's name and the lines sent to it.</summary>
        public static List<(string Printer, List<JavaPrintModel> Lines)> Printed { get; } = new List<(string, List<JavaPrintModel>)>();

        public bool Print(string printerName, string printerModel, List<JavaPrintModel> lines, int sleepTime)
        {
            if (string.IsNullOrEmpty(printerName) || lines == null) return false;
            lock (Printed) Printed.Add((printerName, new List<JavaPrintModel>(lines)));
            return true;
        }
    }
}
