/*
 * Grid field kinds with explicit numbering; the many alias names fold into a few base members, so
 * Money or Integer compare equal to Number.
 */
using System;

namespace SolmeVik.Droid.Controls
{
    public enum GridFieldType
    {
        String,
        Number,
        Qty,
        /// <summary>
        /// Check is pinned to 4, so no member has value 3 and DateTime through None take 5 to 9.
        /// </summary>
        Check = 4,
        DateTime,
        Combo,
        LookUp,
        MemoEx,
        None,
        /// <summary>
        /// Image is an alias of None (9), not a separate kind.
        /// </summary>
        Image = None, Text = String, TextField = String, StringField = String, TextView = String, TEXT = String, TEXT_COLUMN = String, NO_FORMAT_NUMBER = String,
        Numeric = Number, NUMBER = Number, NUMERIC = Number, NumericField = Number, NumericTextView = Number, NumericTextBox = Number, Decimal = Number, Double = Number, Integer = Number, Money = Number, GridCurrency = Number,
        Date = DateTime, GridDateTime = DateTime, CheckBox = Check
    }
}
