// Stands in for Syncfusion.Android.DataForm of the Syncfusion Xamarin.Android controls (a paid package that is not
// served): the event arguments a data form passes to its AutoGeneratingDataFormItem handlers (the item and its order).
namespace Syncfusion.Android.DataForm
{
    public partial class DataFormItem
    {
        public int Order { get; set; }
    }

    public partial class AutoGeneratingDataFormItemEventArgs : System.ComponentModel.CancelEventArgs
    {
        public AutoGeneratingDataFormItemEventArgs(DataFormItem dataFormItem) { DataFormItem = dataFormItem; }
        public DataFormItem DataFormItem { get; set; }
    }
}
