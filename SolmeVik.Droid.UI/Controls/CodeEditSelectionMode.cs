/*
 * Names the two selection modes of this enum: One for choosing a single entry and Many for
 * choosing several.
 */
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using Android.Views.InputMethods;
using AutoCompleteTextView = Android.Widget.AutoCompleteTextView;

namespace SolmeVik.Droid.UI.Controls
{
    public enum CodeEditSelectionMode
    {
        One,
        Many
    }
}
