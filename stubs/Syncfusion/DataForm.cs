// Stands in for Syncfusion.Android.DataForm of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// once a data object is set, the form makes an item per public property (after the current UI work, as the real form does
// when it is laid out), raises AutoGeneratingDataFormItem for each, and shows the visible ones by group: a group line, then
// "label value" lines (TextViews). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.StandIn;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Syncfusion.Android.DataForm
{
    public enum LabelPosition { Left, Top }

    public partial class SfDataForm : ViewGroup
    {
        object dataObject;
        public SfDataForm(Context context) : base(context) { }
        public SfDataForm(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LabelPosition LabelPosition { get; set; }
        public bool IsReadOnly { get; set; }
        public event EventHandler<AutoGeneratingDataFormItemEventArgs> AutoGeneratingDataFormItem;
        public List<DataFormItem> Items { get; } = new List<DataFormItem>();
        public object DataObject
        {
            get => dataObject;
            set { dataObject = value; MainThread.Post(Generate); }
        }

        void Generate()
        {
            Items.Clear();
            RemoveAllViews();
            if (dataObject == null) return;
            foreach (var p in dataObject.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var item = new DataFormItem { Name = p.Name, LabelText = p.Name, IsReadOnly = IsReadOnly || !p.CanWrite, Value = p.GetValue(dataObject) };
                var e = new AutoGeneratingDataFormItemEventArgs(item);
                AutoGeneratingDataFormItem?.Invoke(this, e);
                if (!e.Cancel && item.IsVisible) Items.Add(item);
            }
            foreach (var group in Items.GroupBy(i => i.GroupName))
            {
                if (group.Key != null) AddView(new TextView(Context) { Text = group.Key });
                foreach (var item in group)
                    AddView(new TextView(Context) { Text = item.LabelText + " " + Convert.ToString(item.Value, CultureInfo.CurrentCulture) });
            }
        }
    }

    public partial class DataFormItem : Java.Lang.Object
    {
        public string Name { get; set; }
        public string LabelText { get; set; }
        public string GroupName { get; set; }
        public string Editor { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsVisible { get; set; } = true;
        /// <summary>
        /// The stub never reads Order: items keep the order of the properties, unlike SfDataForm,
        /// which lays its items out by Order.
        /// </summary>
        public int Order { get; set; }
        public object Value { get; internal set; }
    }

    public partial class AutoGeneratingDataFormItemEventArgs : System.ComponentModel.CancelEventArgs
    {
        public AutoGeneratingDataFormItemEventArgs(DataFormItem dataFormItem) { DataFormItem = dataFormItem; }
        public DataFormItem DataFormItem { get; set; }
    }
}
