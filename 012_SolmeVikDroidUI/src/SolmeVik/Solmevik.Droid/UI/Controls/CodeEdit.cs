using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Droid.Controls;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Syncfusion.SfComboBox.Android;
using Syncfusion.SfRating.Android;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.Droid.UI.Forms.SetupForms;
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
