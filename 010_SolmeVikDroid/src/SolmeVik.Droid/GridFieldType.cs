using System;

namespace SolmeVik.Droid.Controls
{
    public enum GridFieldType
    {
        String,
        Number,
        Qty,
        Check = 4,
        DateTime,
        Combo,
        LookUp,
        MemoEx,
        None
    }
}
