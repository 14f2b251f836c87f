/*
 * Chart kinds; every alias name resolves to the value of Pie or Bar.
 */
namespace SolmeVik.Droid.Controls
{
    public enum ChartType
    {
        Pie,
        Bar,
        StackingBar100,
        BarChart = Bar, MixedBarChart = Bar, Column = Bar, COLUMN = Bar, PieChart = Pie, Arc = Pie, CONE = Pie
    }
}
