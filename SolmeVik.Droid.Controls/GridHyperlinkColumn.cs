using Syncfusion.SfDataGrid;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    /// A distinct column type that behaves exactly like GridTextColumn.
    /// </summary>
    public class GridHyperlinkColumn : GridTextColumn
    {
    }
}
