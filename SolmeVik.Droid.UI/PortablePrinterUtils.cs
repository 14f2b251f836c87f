/*
 * Turns a receipt layout (a list of PortableBillDesign rows) and bill data (either a DataSet or a
 * dictionary of objects) into printable text lines, and sends them to a Bluetooth printer through
 * JavaPrintUtils. The first Print overload checks Bluetooth, sets PrintCharCount, builds
 * POSPrintLine items with GetPrintModels, copies them into JavaPrintModel items, rewrites
 * characters with FillCharset, and repeats the lines for extra copies. GetPrintModels groups
 * layout rows into lines, skips groups whose visibility field is zero or empty, and fills each
 * row's FieldValue with FillFieldValue. GetLineText then pads each field and wraps the line at
 * PrintCharCount. The adapter, the print helper and PrintCharCount are static, so PrintCharCount
 * must be set before lines are built.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.Res;
using Android.Provider;
using Android.Widget;
using Newtonsoft.Json;

using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.POS.Model;
using SolmeVik.FENVOTRO.Utils;
using Solmevik.Fenvotro.Java;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using SolmeVik.FENVOTRO.POS;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// All state lives in static members, so every caller in the process shares one adapter, one
    /// print helper and one line width.
    /// </summary>
    public class PortablePrinterUtils
    {
        /// <summary>
        /// Бэлдсэн JSON-сын загвар
        /// </summary>
        public static Dictionary<string, object> TestBillModels { get; set; }
        /// <summary>
        /// Stays null until CreatePrinter runs; CheckBluetoothPrinter uses that null as its signal
        /// to create the adapter lazily.
        /// </summary>
        private static BluetoothAdapter mBluetoothAdapter;
        /// <summary>
        /// Хэвлэгч рүү 1мөр дээр хэвлэх үсгийн тоо. (ajwd. 58mm бол 32) 
        /// </summary>
        public static int PrintCharCount { get; set; } = 32;
        /// <summary>
        /// Created only by CreatePrinter, together with the adapter, so both Print overloads depend
        /// on CheckBluetoothPrinter having run first.
        /// </summary>
        private static JavaPrintUtils javaPrintUtils;
        /// <summary>
        /// Returns false without printing when Bluetooth is off or unavailable; otherwise it
        /// returns whatever JavaPrintUtils.Print reports.
        /// </summary>
        public static bool Print(Activity activity, string printerName, string printerModel, List<PortableBillDesign> portablePrintConfig, DataSet billModels, bool isLatin, int printCount = 1, int emptyLineCount = 0, List<string> notLastPrintFields = null, int sleepTime = 0)
        {
            if (CheckBluetoothPrinter(activity))
            {
                // Takes the width from the layout row with the lowest ViewOrder among rows with a
                // positive Length. For example, rows with Length 0, 32 and 48 at ViewOrder 1, 2
                // and 3 give 32. It must run before GetPrintModels, because GetLineText wraps at
                // this value.
                PrintCharCount = portablePrintConfig.Where(p => p.Length > 0).OrderBy(x => x.ViewOrder).FirstOrDefault().Length;
                List<POSPrintLine> printLines = GetPrintModels(portablePrintConfig, billModels, notLastPrintFields);

                // Collects every copy into one list, so the printer receives a single job.
                List<JavaPrintModel> javaPrintLines = new List<JavaPrintModel>();

                List<JavaPrintModel> javaPrint = GetJavaModel(printLines);
                // Runs after the lines are already wrapped, so a letter that becomes two Latin
                // letters makes a wrapped line longer than PrintCharCount.
                FillCharset(javaPrint, isLatin);

                // A zero count prints one copy; a negative count skips the loop, and an empty list
                // is sent.
                if (printCount == 0)
                    printCount = 1;

                // The first copy gets every line, and each later copy gets a fixed header line
                // plus only the lines marked IsPrintLast. With printCount 2 and emptyLineCount 3
                // the job is: full bill, 3 blanks, header, IsPrintLast lines, 3 blanks.
                for (int i = 0; i < printCount; i++)
                {
                    if (i != 0)
                    {
                        javaPrintLines.Add(new JavaPrintModel { LineText = "2-р хувь" });
                        javaPrintLines.AddRange(javaPrint.Where(x => x.IsPrintLast).ToList());
                    }
                    else
                        javaPrintLines.AddRange(javaPrint);
                    // Blank lines are added after FillCharset, so Latin mode does not turn them
                    // into the underscore placeholder.
                    for (int j = 0; j < emptyLineCount; j++)
                        javaPrintLines.Add(new JavaPrintModel { LineText = string.Empty });
                }
                return javaPrintUtils.Print(printerName, printerModel, javaPrintLines, sleepTime);
            }
            return false;
        }

        /// <summary>
        /// Changes the LineText of the given objects in place and returns the same list.
        /// </summary>
        private static List<JavaPrintModel> FillCharset(List<JavaPrintModel> javaPrintModels, bool isLatin = false)
        {
            if (javaPrintModels == null || javaPrintModels.Count == 0)
                return javaPrintModels;
            if (isLatin)
            {
                javaPrintModels.ForEach(y => y.LineText = PortablePrinterUtils.CharSetEnglish(y.LineText));
            }
            else
            {
                // In non-Latin mode only these four letters are replaced; every other character is
                // sent unchanged.
                List<JavaPrintModel> printLastLines = javaPrintModels.Where(x => !string.IsNullOrEmpty(x.LineText) && (x.LineText.Contains("Ө") || x.LineText.Contains("ө") || x.LineText.Contains("Ү") || x.LineText.Contains("ү"))).ToList();
                printLastLines.ForEach(x => x.LineText = x.LineText.Replace("Ө", "E").Replace("ө", "e").Replace("Ү", "V").Replace("ү", "v"));
            }
            return javaPrintModels;
        }
        /// <summary>
        /// REPORT-Оос бэлдсэн PortableBill-т тохируулсан taймплэйтийг ашиглах
        /// </summary>
        public static bool Print(Activity activity, string printerName, string printerModel, List<JavaPrintModel> javaPrintLines, int sleepTime = 0)
        {
            if (CheckBluetoothPrinter(activity))
            {
                // isLatin is left at its default of false here, so only the four-letter
                // substitution is applied.
                FillCharset(javaPrintLines);
                return javaPrintUtils.Print(printerName, printerModel, javaPrintLines, sleepTime);
            }
            return false;
        }

        public static void CreatePrinter()
        {
            // On Android this is null on a device without Bluetooth; IsEnabled then throws in
            // CheckBluetoothPrinter, and the catch turns that into false.
            mBluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            javaPrintUtils = new JavaPrintUtils();
        }
        /// <summary>
        /// Тохиргууд дууссан эсэхийг шалгана
        /// </summary>
        public static bool CheckBluetoothPrinter(Activity activity)
        {
            // Any exception, including a failed adapter lookup or a failed intent launch, makes
            // the check return false instead of reaching the caller.
            try
            {
                bool isNull = mBluetoothAdapter == null;
                if (isNull)
                {
                    CreatePrinter();
                    // A fixed one-second pause that blocks the calling thread, which on an
                    // Activity call is the UI thread.
                    System.Threading.Thread.Sleep(1000);
                }
                // The variable is true when Bluetooth is switched off.
                bool isenable = !mBluetoothAdapter.IsEnabled;
                if (isenable)
                {
                    Intent enableIntent = new Intent(BluetoothAdapter.ActionRequestEnable);
                    // Asks the system to turn Bluetooth on with request code 2 and returns false
                    // at once. The current print is abandoned, so the caller has to print again
                    // after the user agrees.
                    activity.StartActivityForResult(enableIntent, 2);
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static JavaPrintModel ConvertToJavaModel(POSPrintLine clsPrintLine)
        {
            JavaPrintModel javaPrintModel = new JavaPrintModel();
            // Relies on ReflectionUtils.CopyPropertyValues to move the POSPrintLine values, such
            // as LineText, IsQrCode, IsPrintLast and Image, onto the Java model.
            ReflectionUtils.CopyPropertyValues(clsPrintLine, javaPrintModel);
            return javaPrintModel;
        }

        private static List<JavaPrintModel> GetJavaModel(List<POSPrintLine> posPrintLines)
        {
            List<JavaPrintModel> javaPrintModels = new List<JavaPrintModel>();
            posPrintLines.ForEach(x => javaPrintModels.Add(ConvertToJavaModel(x)));
            return javaPrintModels;
        }

        /// <summary>
        /// BillTemplate-р тохиргоо бэлтгээд өгдөг
        /// </summary>
        /// <param name="notLastPrintFields">Сүүлийн хувьд хэвлэхгүй байх талбарууд</param>
        public static List<POSPrintLine> GetPrintModels(List<PortableBillDesign> portablePrintConfig, DataSet billModels, List<string> notLastPrintFields = null)
        {
            if (notLastPrintFields == null)
                notLastPrintFields = new List<string>();
            List<POSPrintLine> list = new List<POSPrintLine>();
            // Groups layout rows into output lines. Non-list rows are keyed by model and
            // ViewOrder. List rows are keyed with ViewOrder 0, so all rows of one list model form
            // one group, which is then ordered by its highest ViewOrder. Example: Header rows at 1
            // and 2 and list rows of BillLine at 5 and 6 give (Header,1), (Header,2),
            // (BillLine,6).
            var gr = portablePrintConfig.GroupBy(x => new { x.FieldModel, ViewOrder = x.IsList == EntityValue.YES ? 0 : x.ViewOrder }).Select(x => new { FieldModel = x.Key.FieldModel, ViewOrder = x.Max(y => y.ViewOrder) }).Distinct().OrderBy(x => x.ViewOrder).ToList();
            foreach (var cfg in gr)
            {
                string tableName = cfg.FieldModel + string.Empty;
                // Collects this group's fields, including every list row of the model, in
                // left-to-right FieldViewOrder.
                var arr = portablePrintConfig.Where(x => x.FieldModel == tableName && (x.ViewOrder == cfg.ViewOrder || x.IsList == EntityValue.YES)).OrderBy(x => x.FieldViewOrder).ToList();

                // Only the first row that names a visibility field decides, and only row 0 of the
                // table is inspected.
                if (arr.Any(a => !string.IsNullOrEmpty(a.VisibleCheckFieldName)))
                {
                    PortableBillDesign printConfig = arr.FirstOrDefault(a => !string.IsNullOrEmpty(a.VisibleCheckFieldName));
                    DataColumn dc = billModels.Tables[cfg.FieldModel]?.Columns[printConfig.VisibleCheckFieldName];
                    // When a visibility field is named, a missing or empty table drops the whole
                    // group. Groups without a visibility field go on and may print static text.
                    if (billModels.Tables[cfg.FieldModel] == null || billModels.Tables[cfg.FieldModel].Rows.Count == 0)
                        continue;

                    // A missing column, or a column type other than decimal, int or string, leaves
                    // the group visible.
                    if (dc != null)
                    {
                        if (dc.DataType == typeof(decimal) && Convert.ToDecimal(billModels.Tables[cfg.FieldModel].Rows[0][printConfig.VisibleCheckFieldName]) == decimal.Zero)
                            continue;
                        if (dc.DataType == typeof(int) && Convert.ToInt32(billModels.Tables[cfg.FieldModel].Rows[0][printConfig.VisibleCheckFieldName]) == 0)
                            continue;
                        if (dc.DataType == typeof(string) && string.IsNullOrEmpty(billModels.Tables[cfg.FieldModel].Rows[0][printConfig.VisibleCheckFieldName]?.ToString() + string.Empty))
                            continue;
                        // A string column also hides the group when its value equals
                        // EntityValue.NO.
                        if (dc.DataType == typeof(string) && billModels.Tables[cfg.FieldModel].Rows[0][printConfig.VisibleCheckFieldName]?.ToString() + string.Empty == EntityValue.NO)
                            continue;
                    }
                }
                // A non-list group containing a QR row prints the value of the first field in
                // FieldViewOrder from row 0 as a single QR line.
                if (arr.Any(a => a.IsQrCode == EntityValue.YES) && !arr.Any(a => a.IsList == EntityValue.YES))
                {
                    PortableBillDesign printConfig = arr.FirstOrDefault();
                    if (billModels.Tables[cfg.FieldModel] != null && billModels.Tables[cfg.FieldModel].Rows.Count > 0)
                        list.Add(new POSPrintLine { LineText = billModels.Tables[cfg.FieldModel].Rows[0][printConfig.FieldName]?.ToString() + string.Empty, IsQrCode = true, IsPrintLast = !notLastPrintFields.Contains(printConfig.FieldName) });
                }
                else if (arr.Any(a => a.Image != null))
                {
                    // Uses the Image of the first row in arr, in FieldViewOrder.
                    var config = arr.FirstOrDefault();
                    list.Add(new POSPrintLine { Image = config.Image });
                }
                else
                {
                    if (arr.Any(a => a.IsList == EntityValue.YES))
                    {
                        var dt = billModels.Tables[tableName];
                        if (dt != null)
                        {
                            // Each data row yields one line per distinct ViewOrder of the list
                            // layout. Three rows with layout lines at ViewOrder 5 and 6 produce
                            // six lines: 5, 6, 5, 6, 5, 6.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                var grr = arr.GroupBy(x => new { x.FieldModel, x.ViewOrder }).Select(x => new { FieldModel = x.Key.FieldModel, ViewOrder = x.Key.ViewOrder }).Distinct().OrderBy(x => x.ViewOrder).ToList();
                                foreach (var lst in grr)
                                {
                                    // Returns the same shared PortableBillDesign objects for every
                                    // data row. FillFieldValue overwrites their FieldValue each
                                    // time, so GetLineText must run before the next row is filled.
                                    var portableConfigs = portablePrintConfig.Where(c => c.FieldModel == lst.FieldModel && c.ViewOrder == lst.ViewOrder).ToList();
                                    if (portableConfigs.Any(a => a.IsQrCode == EntityValue.YES))
                                    {
                                        PortableBillDesign printConfig = portableConfigs.FirstOrDefault();
                                        list.Add(new POSPrintLine { LineText = dt.Rows[i][printConfig.FieldName]?.ToString() + string.Empty, IsQrCode = true, IsPrintLast = !notLastPrintFields.Contains(printConfig.FieldName) });
                                    }
                                    else
                                    {
                                        FillFieldValue(portableConfigs, dt.Rows[i]);

                                        // A line is left out of later copies if any of its fields
                                        // is listed in notLastPrintFields.
                                        list.Add(new POSPrintLine { LineText = GetLineText(portableConfigs), IsPrintLast = !portableConfigs.Any(z => notLastPrintFields.Contains(z.FieldName)) });
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        // When the table is missing or empty, FieldValue keeps its current
                        // content: static text set in the layout, or a value left from an earlier
                        // call.
                        bool printLast = true;
                        if (billModels.Tables.Contains(tableName))
                            if (billModels.Tables[tableName].Rows.Count > 0)
                                FillFieldValue(arr, billModels.Tables[tableName].Rows[0]);
                        if (arr.Any(z => notLastPrintFields.Contains(z.FieldName)))
                            printLast = false;

                        list.Add(new POSPrintLine
                        {
                            LineText = GetLineText(arr),
                            IsPrintLast = printLast
                        });
                    }

                }
            }
            return list;
        }

        /// <summary>
        /// Works like the DataSet overload, but reads values by reflection from objects stored by
        /// model name. Here list groups are recognised by a model name ending in "Line" instead of
        /// IsList. The visibility check has no EntityValue.NO case, and IsPrintLast keeps its
        /// default.
        /// </summary>
        public static List<POSPrintLine> GetPrintModels(List<PortableBillDesign> portablePrintConfig, Dictionary<string, object> billModels)
        {
            List<POSPrintLine> list = new List<POSPrintLine>();
            var gr = portablePrintConfig.GroupBy(x => new { x.FieldModel, ViewOrder = x.IsList == EntityValue.YES ? 0 : x.ViewOrder }).Select(x => new { FieldModel = x.Key.FieldModel, ViewOrder = x.Max(y => y.ViewOrder) }).Distinct().OrderBy(x => x.ViewOrder).ToList();
            foreach (var cfg in gr)
            {
                var arr = portablePrintConfig.Where(x => x.FieldModel == cfg.FieldModel && (x.ViewOrder == cfg.ViewOrder || x.IsList == EntityValue.YES)).OrderBy(x => x.FieldViewOrder).ToList();

                if (arr.Any(a => !string.IsNullOrEmpty(a.VisibleCheckFieldName)))
                {
                    PortableBillDesign printConfig = arr.FirstOrDefault(a => !string.IsNullOrEmpty(a.VisibleCheckFieldName));
                    // Returns the PropertyInfo, or null when the property does not exist.
                    // PropertyType is then read from it through reflection.
                    object dc = GetProperty(billModels[cfg.FieldModel], printConfig.VisibleCheckFieldName);
                    if (dc != null)
                    {
                        if ((Type)GetValue(dc, "PropertyType") == typeof(decimal) && (decimal)GetValue(billModels[cfg.FieldModel], printConfig.VisibleCheckFieldName) == decimal.Zero)
                            continue;
                        if ((Type)GetValue(dc, "PropertyType") == typeof(int) && (int)GetValue(billModels[cfg.FieldModel], printConfig.VisibleCheckFieldName) == 0)
                            continue;
                        if ((Type)GetValue(dc, "PropertyType") == typeof(string) && string.IsNullOrEmpty(GetValue(billModels[cfg.FieldModel], printConfig.VisibleCheckFieldName)?.ToString() + string.Empty))
                            continue;
                    }
                }
                if (arr.Any(a => a.IsQrCode == EntityValue.YES))
                {

                }
                else
                {
                    if ((cfg.FieldModel + string.Empty).EndsWith("Line"))
                    {
                        // Each item of the collection is read by reflection, one group of lines
                        // per item, in the same way as the DataSet list branch.
                        var lists = billModels[cfg.FieldModel] as IEnumerable<object>;
                        foreach (var item in lists)
                        {
                            var grr = arr.GroupBy(x => new { x.FieldModel, x.ViewOrder }).Select(x => new { FieldModel = x.Key.FieldModel, ViewOrder = x.Key.ViewOrder }).Distinct().OrderBy(x => x.ViewOrder).ToList();
                            foreach (var lst in grr)
                            {
                                var portableConfigs = portablePrintConfig.Where(c => c.FieldModel == lst.FieldModel && c.ViewOrder == lst.ViewOrder).ToList();
                                FillFieldValue(portableConfigs, item);

                                list.Add(new POSPrintLine { LineText = GetLineText(portableConfigs) });
                            }
                        }
                    }
                    else
                    {
                        // When the key is absent, the fields keep their current FieldValue, as in
                        // the DataSet branch.
                        if (billModels.ContainsKey(cfg.FieldModel + string.Empty))
                            FillFieldValue(arr, billModels[cfg.FieldModel]);

                        list.Add(new POSPrintLine
                        {
                            LineText = GetLineText(arr),
                        });
                    }

                }
            }

            return list;
        }

        private static object GetProperty(object billModels, PortableBillDesign ert)
        {
            object prop = null;
            if (billModels.GetType().GetProperty(ert.FieldName + string.Empty) != null)
                prop = billModels.GetType().GetProperty(ert.FieldName).GetValue(billModels);

            if (prop != null)
                return prop;

            return ert.FieldValue;
        }

        /// <summary>
        /// Returns a PropertyInfo, or null when the object has no public property with that name.
        /// </summary>
        private static object GetProperty(object billModels, string propertyName)
        {
            return billModels.GetType().GetProperty(propertyName);
        }
        /// <summary>
        /// Reads a property by name; it throws when the property is missing, so callers check with
        /// GetProperty first.
        /// </summary>
        private static object GetValue(object billModels, string propertyName)
        {
            return billModels.GetType().GetProperty(propertyName).GetValue(billModels);
        }
        /// <summary>
        /// Хэвлэгч рүү хэвлэхэд бэлдсэн 1мөр
        /// </summary>
        public static string GetLineText(List<PortableBillDesign> list)
        {
            string text = string.Empty;
            int lastPosition = 0;
            foreach (var item in list)
            {
                // Writes back to the layout object, so a null FieldValue is stored as an empty
                // string.
                item.FieldValue = item.FieldValue + string.Empty;
                string fieldValue = item.FieldValue.Length <= item.Length ? item.FieldValue : (item.FieldValue + string.Empty).Substring(0, item.Length);
                if (fieldValue.Length < item.Length)
                {
                    int lengthToPad = item.Length - fieldValue.Length;
                    string padChar = item.PadChar;
                    if (string.IsNullOrEmpty(padChar))
                        padChar = " ";
                    // char.Parse needs a one-character string, so a PadChar of two or more
                    // characters throws FormatException. Right alignment pads on the left and
                    // pushes the value to the end of its column.
                    fieldValue = item.Alignment == "Right" ? fieldValue.PadLeft(item.Length, char.Parse(padChar)) : fieldValue.PadRight(item.Length, char.Parse(padChar));
                }
                lastPosition += item.Length;
                text += fieldValue;
            }
            return setLengthForLine(text, PrintCharCount);
        }

        /// <summary>
        /// Breaks the text into chunks of wordsPerLine characters joined by "\r", with no separator
        /// after the last one. For example, 40 characters at width 32 become 32 characters, "\r"
        /// and 8 characters. A width of 0 or empty text gives an empty string.
        /// </summary>
        private static string setLengthForLine(string str, int wordsPerLine)
        {
            string returnStr = string.Empty;
            if (wordsPerLine == 0)
                return returnStr;
            var chunks = SplitInParts(str, wordsPerLine).ToList();
            for (int lineCount = 0; lineCount < chunks.Count; lineCount++)
            {
                if (lineCount < chunks.Count - 1)
                {
                    returnStr += chunks[lineCount];
                    returnStr += "\r";
                }
                else
                    returnStr += chunks[lineCount].PadRight(chunks[lineCount].Length, char.Parse(" "));
            }
            return returnStr;
        }

        /// <summary>
        /// Yields consecutive slices, with a shorter last slice: "abcdefg" with 3 gives "abc",
        /// "def", "g". The loop needs a positive partLength, which setLengthForLine ensures by
        /// returning early on 0.
        /// </summary>
        private static IEnumerable<string> SplitInParts(string s, int partLength)
        {
            for (var i = 0; i < s.Length; i += partLength)
                yield return s.Substring(i, Math.Min(partLength, s.Length - i));
        }

        /// <summary>
        /// Fields without a FieldName, or whose property is missing, keep their FieldValue, which
        /// lets static text live in the layout. A null property value becomes an empty string.
        /// </summary>
        public static void FillFieldValue(List<PortableBillDesign> list, object objValue)
        {
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.FieldName))
                {
                    continue;
                }

                if (objValue.GetType().GetProperty(item.FieldName) != null)
                {
                    var value = objValue.GetType().GetProperty(item.FieldName).GetValue(objValue) ?? string.Empty;
                    if (value != null)
                    {
                        // An empty Format prints the value as is. A Format containing braces is
                        // used as a full composite format, such as "{0:N2} MNT". Any other Format
                        // is wrapped as "{0:Format}", so 1500m with "N0" gives "1,500" under a
                        // culture that uses commas.
                        if (string.IsNullOrEmpty(item.Format))
                            item.FieldValue = string.Format("{0}", value);
                        else if (item.Format.Contains("}") && item.Format.Contains("{"))
                            item.FieldValue = string.Format(item.Format, value);
                        else
                            item.FieldValue = string.Format("{0:" + item.Format + "}", value);
                    }
                }
            }
        }

        /// <summary>
        /// Same formatting rules as the reflection overload. A missing column leaves FieldValue
        /// unchanged, and DBNull formats as an empty string.
        /// </summary>
        public static void FillFieldValue(List<PortableBillDesign> list, DataRow objValue)
        {
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.FieldName))
                {
                    continue;
                }

                if (objValue.Table.Columns.Contains(item.FieldName) && objValue[item.FieldName] != null)
                {
                    var value = objValue[item.FieldName];
                    if (value != null)
                    {
                        if (string.IsNullOrEmpty(item.Format))
                            item.FieldValue = string.Format("{0}", value);
                        else if (item.Format.Contains("}") && item.Format.Contains("{"))
                            item.FieldValue = string.Format(item.Format, value);
                        else
                            item.FieldValue = string.Format("{0:" + item.Format + "}", value);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each Cyrillic capital and small letter to Latin text, leaving all other characters
        /// as they are. Some letters become two characters, for example "Ш" becomes "Sh", so the
        /// result can be longer than the input.
        /// </summary>
        public static string CharSetEnglish(string str)
        {
            string value;

            // A null or empty input gives a ten-underscore placeholder instead of an empty string.
            if (str == null || str == "")
            {
                value = "__________";
            }
            else
            {
                //Монгол үсгийг англи руу хөрвүүлэх
                value = str;
                // Each replacement runs over the whole string in this order; the Latin output
                // contains no Cyrillic, so later replacements never act on earlier results.
                value = value.Replace("А", "A");
                value = value.Replace("Б", "B");
                value = value.Replace("В", "V");
                value = value.Replace("Г", "G");
                value = value.Replace("Д", "D");
                value = value.Replace("Е", "O");
                value = value.Replace("Ё", "Yo");
                value = value.Replace("Ж", "J");
                value = value.Replace("З", "Z");
                value = value.Replace("И", "I");
                value = value.Replace("Й", "I");
                value = value.Replace("К", "K");
                value = value.Replace("Л", "L");
                value = value.Replace("М", "M");
                value = value.Replace("Н", "N");
                value = value.Replace("О", "O");
                value = value.Replace("Ө", "U");
                value = value.Replace("П", "P");
                value = value.Replace("Р", "R");
                value = value.Replace("С", "S");
                value = value.Replace("Т", "T");
                value = value.Replace("У", "U");
                value = value.Replace("Ү", "U");
                value = value.Replace("Ф", "F");
                value = value.Replace("Х", "X");
                value = value.Replace("Ц", "Ts");
                value = value.Replace("Ч", "Ch");
                value = value.Replace("Ш", "Sh");
                value = value.Replace("Щ", "Sh");
                value = value.Replace("Ъ", "I");
                value = value.Replace("Ы", "I");
                value = value.Replace("Ь", "I");
                value = value.Replace("Э", "E");
                value = value.Replace("Ю", "Yu");
                value = value.Replace("Я", "Ya");

                // Small letters are handled separately from capitals, so the case of each letter
                // is kept.
                value = value.Replace("а", "a");
                value = value.Replace("б", "b");
                value = value.Replace("в", "v");
                value = value.Replace("г", "g");
                value = value.Replace("д", "d");
                value = value.Replace("е", "e");
                value = value.Replace("ё", "yo");
                value = value.Replace("ж", "j");
                value = value.Replace("з", "z");
                value = value.Replace("и", "i");
                value = value.Replace("й", "i");
                value = value.Replace("к", "k");
                value = value.Replace("л", "l");
                value = value.Replace("м", "m");
                value = value.Replace("н", "n");
                value = value.Replace("о", "o");
                value = value.Replace("ө", "u");
                value = value.Replace("п", "p");
                value = value.Replace("р", "r");
                value = value.Replace("с", "s");
                value = value.Replace("т", "t");
                value = value.Replace("у", "u");
                value = value.Replace("ү", "u");
                value = value.Replace("ф", "f");
                value = value.Replace("х", "x");
                value = value.Replace("ц", "ts");
                value = value.Replace("ч", "ch");
                value = value.Replace("ш", "sh");
                value = value.Replace("щ", "sh");
                value = value.Replace("ъ", "i");
                value = value.Replace("ы", "i");
                value = value.Replace("ь", "i");
                value = value.Replace("э", "e");
                value = value.Replace("ю", "yu");
                value = value.Replace("я", "ya");
            }

            return value;
        }
    }
}
