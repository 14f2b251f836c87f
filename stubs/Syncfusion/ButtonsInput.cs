// Stands in for a tap on a segment of Syncfusion's SfSegmentedControl (host or test input: "item <control> <index>").
namespace Syncfusion.Android.Buttons
{
    public partial class SfSegmentedControl
    {
        /// <summary>A tap on the segment at index: selects it (SelectionChanged).</summary>
        public void PerformSelection(int index) => SelectedIndex = index;
    }
}
