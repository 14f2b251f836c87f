// Stands in for Syncfusion.Android.ComboBox of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// the combo box keeps its data source, display/value paths, selection and text; a newly selected item, by the code or the
// user, raises SelectionChanged. Input from the host or a test: PerformSelection(index) picks an item of the drop-down
// as a user would (raising SelectionChanged even for the item already selected).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Syncfusion.Data;

namespace Syncfusion.Android.ComboBox
{
    public enum ComboBoxMode { Suggest, Append, SuggestAppend, Default = Suggest }
    public enum SuggestionMode { StartsWith, Contains }
    public enum OccurrenceMode { None, FirstOccurrence, MultipleOccurrence }
    public enum SuggestionBoxPlacement { Top, Bottom }

    public partial class SfComboBox : ViewGroup
    {
        object selectedItem;

        public SfComboBox(Context context) : base(context) { }
        public SfComboBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public float TextSize { get; set; }
        public Color TextColor { get; set; }
        public double DropDownWidth { get; set; }
        public float DropDownTextSize { get; set; }
        public Color DropDownTextColor { get; set; }
        public double DropDownItemHeight { get; set; }
        public double MaximumDropDownHeight { get; set; }
        public Color SelectedDropDownItemColor { get; set; }
        public Color DropDownBorderColor { get; set; }
        public double DropDownCornerRadius { get; set; }
        public Color BorderColor { get; set; }
        public bool ShowBorder { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public ComboBoxMode ComboBoxMode { get; set; }
        public bool IsEditableMode { get; set; }
        public SuggestionMode SuggestionMode { get; set; }
        public OccurrenceMode TextHighlightMode { get; set; }
        public Color HighlightedTextColor { get; set; }
        public TypefaceStyle HighlightedTextFontTypeFace { get; set; }
        public DropDownButtonSettings DropDownButtonSettings { get; set; }
        public SuggestionBoxPlacement SuggestionBoxPlacement { get; set; }
        public string Watermark { get; set; }
        public float IndicatorTextSize { get; set; }
        public double DropDownHeaderViewHeight { get; set; }
        public double DropDownFooterViewHeight { get; set; }
        public bool IsDropDownOpen { get; set; }
        public string DisplayMemberPath { get; set; }
        public string SelectedValuePath { get; set; }
        public IEnumerable<object> DataSource { get; set; }
        public string Text { get; set; }

        public object SelectedItem
        {
            get => selectedItem;
            set
            {
                var old = selectedItem;
                selectedItem = value;
                if (value == null) return;
                Text = DisplayText(value);
                if (!Equals(old, value)) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(value));
            }
        }

        public int SelectedIndex
        {
            get => Items.IndexOf(selectedItem);
            set => SelectedItem = value >= 0 && value < Items.Count ? Items[value] : null;
        }

        public object SelectedValue
        {
            get => selectedItem == null || string.IsNullOrEmpty(SelectedValuePath) ? selectedItem : DataValues.GetValue(selectedItem, SelectedValuePath);
            set => SelectedItem = Items.FirstOrDefault(i => Equals(Convert.ToString(string.IsNullOrEmpty(SelectedValuePath) ? i : DataValues.GetValue(i, SelectedValuePath)), Convert.ToString(value)));
        }

        List<object> Items => DataSource?.ToList() ?? new List<object>();

        /// <summary>An item's text in the drop-down (its DisplayMemberPath value).</summary>
        public string DisplayText(object item) =>
            Convert.ToString(string.IsNullOrEmpty(DisplayMemberPath) ? item : DataValues.GetValue(item, DisplayMemberPath));

        /// <summary>A pick from the drop-down (host input): selects the item at index and raises SelectionChanged.</summary>
        public void PerformSelection(int index)
        {
            if (index == SelectedIndex) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(SelectedItem));
            else SelectedIndex = index;
        }
    }

    public partial class DropDownButtonSettings : Java.Lang.Object
    {
        public string Image { get; set; }
    }

    public partial class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(object value) { Value = value; }
        public object Value { get; }
    }
}
