/*
 * Spells decimal money amounts out in Mongolian words, and also offers small stateless helpers for
 * hex and byte conversion, reading a date from a registry number, Cyrillic-to-Latin
 * transliteration and number formatting. For an amount, ConvertAmountToString calls
 * ConvertDecimalToString twice: once for the integer part and once for the two fraction digits.
 * That method reverses the digit string, cuts it into three-digit groups and spells each nonzero
 * group with ConvertGroupToWords. It then appends the scale word for the group's position, taken
 * from the shared word table that the static constructor fills once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SolmeVik.FENVOTRO.Utils
{
    public static class Conversion
    {
        /// <summary>
        /// Word table keyed by short codes. Each array is indexed by a digit minus one, or by a
        /// group position minus one for "sne". It is written only in the static constructor and
        /// only read afterwards.
        /// </summary>
        private static Dictionary<string, string[]> unitOfMnt;
        static Conversion()
        {
            unitOfMnt = new Dictionary<string, string[]>();
            // Scale words for the three-digit groups. Entry 0 is used for group 1 (thousands),
            // entry 1 for group 2, and so on. The largest decimal has 29 digits, so the highest
            // index ever reached is 9.
            unitOfMnt.Add("sne", new string[]{"мянга", "сая", "тэр бум", "наяд", "маш дэлгэмэл", "тунамал", "ингүүмэл", "хямралгүй", "ялгаруулагч", "өвөр дээр", "хөөн удирдагч", "хязгаар үзэгдэл ", "шалтгааны зүйл", "үзэсгэлэнт гэрэлт", "эрхэт", "сайтар хүргэсэн", "онон одох", "живэх тоосон", "бэлэг тэмдэг", "хүчин нөхөр", "дохио мэдэхүй", "тийн болсон", "хүчин нүдэн", "асрангуй", "нигүүлсэнгүй", "баясангуй", "тэгш", "тоомьгүй", "хэмжээлшгүй", "цаглашгүй", "өгүүлшгүй", "хирлэшгүй", "үлэшгүй", "үлэж дуусашгүй", "сэтгэшгүй"});
            // "un" is used only for a group that is exactly 1 or for a leading hundreds digit of
            // 1. "unb" is used for every other unit and hundreds digit in ConvertGroupToWords.
            unitOfMnt.Add("un", new string[]{"нэг", "хоёр", "гурав", "дөрөв", "тав", "зургаа", "долоо", "найм", "ес"});
            unitOfMnt.Add("unb", new string[]{"нэгэн", "хоёр", "гурван", "дөрвөн", "таван", "зургаан", "долоон", "найман", "есөн"});
            // Ten entries indexed by tens digit minus one. Only ConvertGroupToFinalWords reads
            // this, when the tens word ends the group.
            unitOfMnt.Add("dn", new string[]{"арав", "хорь", "гуч", "дөч", "тавь", "жар", "дал", "ная", "ер", "зуу"});
            unitOfMnt.Add("cn", new string[]{"зуу"});
            unitOfMnt.Add("cnb", new string[]{"зуун"});
            // Tens forms that ConvertGroupToWords always uses for the middle digit of a group.
            unitOfMnt.Add("dnb", new string[]{"арван", "хорин", "гучин", "дөчин", "тавин", "жаран", "далан", "наян", "ерэн"});
        }
        public static string ConvertAmountToString(decimal value, string unit = "төгрөг", string subUnit = "мөнгө")
        {
            // The integer part comes first, then the sub-unit part, which brings its own leading
            // space. If both parts are zero, both calls return "" and the result is empty.
            string result = ConvertDecimalToString(value, false, unit) + ConvertDecimalToString(value, true, subUnit);
            // Only the first character is upper-cased. When the integer part is zero, that
            // character is the sub-unit's leading space, so nothing visible changes.
            return result.Length == 0 ? string.Empty : (char.ToUpper(result[0]).ToString() + result.Substring(1));
        }

        private static string ConvertDecimalToString(decimal value, bool isSubUnit, string unitName) {
            string words = "";

            // Rounding to two places first means a fraction like .999 carries into the integer
            // part before the split.
            value = Math.Round(value, 2);
            if (isSubUnit) {
                // A rounded value with no decimal point in its invariant text, such as 5, has no
                // sub-unit part at all.
                if ((value.ToString(CultureInfo.InvariantCulture) + string.Empty).Contains(".") == false) {
                    value = decimal.Zero;
                } else {
                    // "##.00" forces exactly two fraction digits. For example, 0.5 becomes ".50",
                    // whose right side parses to 50, and 5.07 gives "07", which parses to 7.
                    value = decimal.Parse(value.ToString("##.00", CultureInfo.InvariantCulture).Split('.')[1], CultureInfo.InvariantCulture);
                }
            } else {
                // The integer part is the text before the invariant decimal point. For 1234.56
                // this is 1234.
                value = decimal.Parse((value.ToString(CultureInfo.InvariantCulture) + string.Empty).Split('.')[0], CultureInfo.InvariantCulture);
            }
            value = Math.Round(value, 0);

            if (value == decimal.Zero) {
                return "";
            }

            // Reversing the digits lets each group be read from the low end. For 1234567 the
            // reversed text is "7654321".
            string reversed = ReverseString(value.ToString() + string.Empty);
            // The bound is inclusive, so lengths that are a multiple of 3 get one extra pass. That
            // pass produces an empty group, which is skipped.
            for (int groupIndex = 0; groupIndex <= reversed.Length / 3; groupIndex++) {
                int start = groupIndex * 3;
                // This reads three reversed positions backwards to restore normal digit order.
                // With "7654321", group 0 is "567", group 1 is "234" and group 2 is "1".
                string group = (reversed.Length > start + 2 ? reversed[start + 2].ToString() : "")
                    + (reversed.Length > start + 1 ? reversed[start + 1].ToString() : "")
                    + (reversed.Length > start ? reversed[start].ToString() : "");

                // All-zero groups add nothing. So 1000000 is spelled with the millions word only,
                // and no thousands word.
                if (!string.IsNullOrEmpty(group) && decimal.Parse(group) != decimal.Zero) {
                    // Groups are prepended, so after the loop the highest group comes first. Each
                    // group is followed by its scale word (none for group 0) and a space.
                    words = ConvertGroupToWords(decimal.Parse(group))
                        + (groupIndex == 0 ? "" : " " + unitOfMnt["sne"][groupIndex - 1])
                        + (reversed.Length > start ? " " : "")
                        + words;
                }
            }

            // This drops the space left after the last group.
            if (words.EndsWith(" ")) {
                words = words.Substring(0, words.Length - 1);
            }
            // This applies when the last three digits are zero but not the last six, as in 1000 or
            // 25000. The final scale word then gets an "н" ending before the unit name.
            if (reversed.StartsWith("000") && !reversed.StartsWith("000000")) {
                words += "н";
            }
            words += " ";

            // The sub-unit text starts with a space so it separates from the integer text that
            // ConvertAmountToString puts in front of it.
            return (isSubUnit ? " " : "") + words + unitName;
        }

        /// <summary>
        /// Spells a number from 1 to 999 digit by digit, skipping zero digits and putting " зуун"
        /// after the hundreds digit. Anything longer than three digits, or with a fraction, returns
        /// an error text instead of throwing.
        /// </summary>
        private static string ConvertGroupToWords(decimal number) {
            string text = number.ToString() + string.Empty, result = "";
            if (decimal.Parse(text) != number || text.Length > 3) {
                return "Error: " + number.ToString() + " is not integer number";
            }

            // position counts digits left from the end, so 3 is hundreds, 2 is tens and 1 is
            // units. This holds even for shorter texts, because text[text.Length - position] picks
            // the matching digit.
            int position = text.Length;
            while (position > 0) {
                char digit = text[text.Length - position];
                bool isNonZero = int.Parse(digit.ToString() + string.Empty) != 0;
                if (isNonZero) {
                    string separator = position == text.Length ? "" : " ";
                    // Tens always come from "dnb". Units and hundreds come from "un" only when the
                    // whole group is 1 or the hundreds digit is 1, and from "unb" otherwise. For
                    // example, 567 gives "таван зуун жаран долоон", and 100 gives "нэг зуун".
                    string[] words = unitOfMnt[position == 2 ? "dnb" : (((position == 1 && number == decimal.One) || (position == 3 && text.Length == 3 && text.StartsWith("1"))) ? "un" : "unb")];
                    int index = int.Parse(digit.ToString() + string.Empty) - 1;
                    string hundreds = (position == 3) ? (" " + unitOfMnt["cnb"][0]) : "";
                    result = result + separator + words[index] + hundreds;
                }

                position--;
            }
            return result;
        }

        /// <summary>
        /// Works like ConvertGroupToWords, but uses the free-standing forms for the last word. The
        /// units digit always comes from "un". A tens digit comes from "dn" when the units digit is
        /// zero. The hundreds word is "зуу" when the last two digits are zero.
        /// </summary>
        private static string ConvertGroupToFinalWords(decimal number) {
            string text = number.ToString() + string.Empty, result = "";
            if (decimal.Parse(text) != number || text.Length > 3) {
                return "Error: " + number.ToString() + " is not integer number";
            }

            int position = text.Length;
            while (position > 0) {
                char digit = text[text.Length - position];
                bool isNonZero = int.Parse(digit.ToString() + string.Empty) != 0;
                if (isNonZero)
                {
                    string separator = position == text.Length ? "" : " ";
                    string key;
                    switch (position)
                    {
                        case 2:
                            // number % 10 == 0 means the tens word is the group's last word. For
                            // example, 40 takes "dn", while 45 takes "dnb".
                            key = number % 10 == 0 ? "dn" : "dnb";
                            break;
                        case 1:
                            key = "un";
                            break;
                        default:
                            key = "unb";
                            break;
                    }
                    string[] words = unitOfMnt[key];
                    int index = int.Parse(digit.ToString() + string.Empty) - 1;
                    // For 300, number % 100 is 0, so "cn" gives "гурван зуу". For 305, "cnb" gives
                    // "гурван зуун тав".
                    string hundreds = (position == 3) ? (" " + unitOfMnt[number % 100 == 0 ? "cn" : "cnb"][0]) : "";
                    result = result + separator + words[index] + hundreds;
                }

                position--;
            }
            return result;
        }

        // Replaces the character at the given index; returns the text unchanged if the index is out of range
        private static string ReplaceCharAt(string text, int index, char replacement) {
            string result;
            // Only an index past the end is tolerated. A negative index still reaches Substring.
            if (index > text.Length - 1)
            {
                result = text;
            }
            else
            {
                result = text.Substring(0, index) + replacement + text.Substring(index + 1);
            }
            return result;
        }
        
        /// <summary>
        /// Swaps characters from both ends toward the middle. A middle character in odd-length text
        /// stays in place.
        /// </summary>
        private static string ReverseString(string text) {
            //019 => 910
            for (int index = 0; index < text.Length / 2; index++) {
                char current = text[index];
                text = ReplaceCharAt(text, index, text[text.Length - index - 1]);
                text = ReplaceCharAt(text, text.Length - index - 1, current);
            }
            return text;
        }

        // Byte массивыг Hex текст болгох
        public static string ByteArrayToHexString(byte[] Bytes) {
            // Output is upper-case, two characters per byte, high nibble first. For example, 0x3C
            // gives "3C". An empty array gives "".
            StringBuilder Result = new StringBuilder(Bytes.Length * 2);
            const string HexAlphabet = "0123456789ABCDEF";
            for (int i = 0; i < Bytes.Length; i++) {
                byte b = Bytes[i];
                Result.Append(HexAlphabet[(int)(b >> 4)]);
                Result.Append(HexAlphabet[(int)(b & 0xF)]);
            }
            string output = Result.ToString();
            return output;
        }

        public static DateTime ConvertRegistryNoToDate(string registryNo)
        {
            try
            {
                // Characters 2–3 are read as a two-digit year, 4–5 as the month and 6–7 as the
                // day.
                string centuryString = registryNo.Substring(2, 2);
                string monthString = registryNo.Substring(4, 2);
                string dayString = registryNo.Substring(6, 2);

                // A month field above 20 marks a year in the 2000s, and 20 is subtracted to get
                // the real month. For example, "XX052315" gives year 2005, month 3, day 15.
                if (Convert.ToInt16(monthString) > 20)
                {
                    centuryString = "20" + centuryString;
                    monthString = (Convert.ToInt16(monthString) - 20).ToString();
                }
                else
                {
                    centuryString = "19" + centuryString;
                }

                // The year-month-day text is parsed with the current culture through
                // Convert.ToDateTime.
                return Convert.ToDateTime(string.Format("{0}-{1}-{2}", centuryString, monthString, dayString));
            }
            catch
            {
                // Any failure returns the minimum date instead of throwing. This includes null or
                // short input, non-digit fields and impossible dates.
                return DateTime.MinValue.Date;
            }
        }

        // Parse hex string to byte array
        public static byte[] ConvertHexStringToByteArray(string hexString)
        {
            // An odd length throws ArgumentException before any parsing. A pair that is not hex
            // makes byte.Parse throw a FormatException.
            if (hexString.Length % 2 != 0)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The binary key cannot have an odd number of digits: {0}", hexString));
            }

            byte[] HexAsBytes = new byte[hexString.Length / 2];
            for (int index = 0; index < HexAsBytes.Length; index++)
            {
                // Each pair of characters becomes one byte. For example, "0A1F" gives {0x0A,
                // 0x1F}.
                string byteValue = hexString.Substring(index * 2, 2);
                HexAsBytes[index] = byte.Parse(byteValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return HexAsBytes;
        }

        // Converts each character to its three-digit decimal code
        public static string ConvertTextToHexString(string asciiString)
        {
            string str = "";
            string str2 = "";
            for (int index = 0; index < asciiString.Length; index++)
            {
                int num2 = asciiString[index];
                // Padding with "000" and keeping the last three digits gives 'A' (65) as "065". A
                // code above 999 keeps only its low three digits, so 'А' (1040) becomes "040".
                str2 = "000" + num2.ToString();
                str = str + str2.Substring(str2.Length - 3, 3);
            }

            return str;
        }

        public static string ConvertByteArrayToHexString(byte[] byteArray)
        {
            // BitConverter gives "0A-1F". Removing the dashes yields the same upper-case text as
            // ByteArrayToHexString.
            var result = BitConverter.ToString(byteArray);
            result = result.Replace("-", "");
            return result;
        }

        // int ийн утгыг 4 байтын массив руу хөрвүүлж өгнө
        public static byte[] ConvertIntToByteArray(int intValue) {
            var result = BitConverter.GetBytes(intValue);
            // BitConverter uses the machine's byte order. On a little-endian machine, reversing
            // makes the result big-endian, so 258 becomes {0x00, 0x00, 0x01, 0x02}.
            Array.Reverse(result);

            return result;
        }

        // int ийн утгыг хекс текст руу хөрвүүлж өгнө
        public static string ConvertIntToHexString(int intValue) {
            // Upper-case with no padding, so 255 gives "FF". Negative values show their 32-bit
            // two's complement, so -1 gives "FFFFFFFF".
            var result = intValue.ToString("X");
            return result;
        }

        // convert string value to latin, length is the maximum number of characters
        public static string ConvertStringToLatin(string value, int length) {
            string result = "";
            string latin = "";
            try {
                // length limits the number of source characters, not the output. Some letters map
                // to two Latin letters and Ъ/ъ map to nothing, so the result can be longer or
                // shorter than length. A negative length returns "".
                for (int i = 0; i < length && i < value.Length; i++) {
                    string chr = value.Substring(i, 1);

                    switch (chr) {
                        case "А": latin = "A"; break;
                        case "Б": latin = "B"; break;
                        case "В": latin = "V"; break;
                        case "Г": latin = "G"; break;
                        case "Д": latin = "D"; break;
                        case "Е": latin = "Ye"; break;
                        case "Ё": latin = "Yo"; break;
                        case "Ж": latin = "J"; break;
                        case "З": latin = "Z"; break;
                        case "И": latin = "I"; break;
                        case "Й": latin = "I"; break;
                        case "К": latin = "K"; break;
                        case "Л": latin = "L"; break;
                        case "М": latin = "M"; break;
                        case "Н": latin = "N"; break;
                        case "О": latin = "O"; break;
                        case "Ө": latin = "U"; break;
                        case "П": latin = "P"; break;
                        case "Р": latin = "R"; break;
                        case "С": latin = "S"; break;
                        case "Т": latin = "T"; break;
                        case "У": latin = "U"; break;
                        case "Ү": latin = "U"; break;
                        case "Ф": latin = "F"; break;
                        case "Х": latin = "H"; break;
                        case "Ц": latin = "Ts"; break;
                        case "Ч": latin = "Ch"; break;
                        case "Ш": latin = "Sh"; break;
                        case "Щ": latin = "Sh"; break;
                        case "Ъ": latin = ""; break;
                        case "Ы": latin = "I"; break;
                        case "Ь": latin = "I"; break;
                        case "Э": latin = "E"; break;
                        case "Ю": latin = "Yu"; break;
                        case "Я": latin = "Ya"; break;
                        case "а": latin = "a"; break;
                        case "б": latin = "b"; break;
                        case "в": latin = "v"; break;
                        case "г": latin = "g"; break;
                        case "д": latin = "d"; break;
                        case "е": latin = "ye"; break;
                        case "ё": latin = "yo"; break;
                        case "ж": latin = "j"; break;
                        case "з": latin = "z"; break;
                        case "и": latin = "i"; break;
                        case "й": latin = "i"; break;
                        case "к": latin = "k"; break;
                        case "л": latin = "l"; break;
                        case "м": latin = "m"; break;
                        case "н": latin = "n"; break;
                        case "о": latin = "o"; break;
                        case "ө": latin = "u"; break;
                        case "п": latin = "p"; break;
                        case "р": latin = "r"; break;
                        case "с": latin = "s"; break;
                        case "т": latin = "t"; break;
                        case "у": latin = "u"; break;
                        case "ү": latin = "u"; break;
                        case "ф": latin = "f"; break;
                        case "х": latin = "h"; break;
                        case "ц": latin = "ts"; break;
                        case "ч": latin = "ch"; break;
                        case "ш": latin = "sh"; break;
                        case "щ": latin = "sh"; break;
                        case "ъ": latin = ""; break;
                        case "ы": latin = "i"; break;
                        case "ь": latin = "i"; break;
                        case "э": latin = "e"; break;
                        case "ю": latin = "yu"; break;
                        case "я": latin = "ya"; break;
                        default: {
                            // Any character not in the table is copied unchanged, including
                            // digits, spaces and Latin letters.
                            latin = value.Substring(i, 1);
                            break;
                        }
                    }

                    result += latin;
                }

            }
            catch {
                // The exception is rethrown as is. A null value, for example, still reaches the
                // caller.
                throw;
            }
            return result;
        }
        
        // CurrencyFormat
        public static string ToCurrencyString(this decimal dec, int precision = 2) {
            string str = "";
            // The integer part always gets group separators from the current culture. Decimals
            // appear only when the value has a fraction, so 1234.5m gives "1,234.5" in an
            // invariant-like culture, and 1234m gives "1,234".
            str = dec.ToString("#,##0" + ConvertDecimalToPrecisionString(dec, precision));
            return str;
        }

        // Formats the value with two digits after the decimal point
        public static string VatFormat(decimal dec)
        {
            string str = "";
            // With "#.00" there is no leading zero, so 0.5 gives ".50" and 0 gives ".00".
            str = dec.ToString("#.00");
            return str;
        }

        // helper method
        private static string ConvertDecimalToPrecisionString(decimal value, int precision)
        {
            string str = "";
            try
            {

                // Returns ".##" and so on (precision times '#') only for a nonzero precision and a
                // value with a fraction. A negative precision makes PadRight throw, the empty
                // catch swallows it, and the result is "".
                if (precision != 0 && value % 1 != 0)
                {
                    str = "." + "".PadRight(precision, '#');
                }

            }
            catch
            {
            }

            return str;
        }

        public static decimal ConvertObjectToDecimal(object obj) {
            decimal decData;
            // Null becomes an empty string. The text is parsed with the current culture, and
            // TryParse leaves 0 when it fails, so null or unparseable input returns 0.
            var strObj = string.Empty + (obj != null ? obj.ToString() : null);
            decimal.TryParse(strObj, out decData);

            return decData;
        }
    }
}
