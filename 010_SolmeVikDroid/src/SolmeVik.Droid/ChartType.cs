namespace SolmeVik.Droid.Controls
{
    public enum ChartType
    {
        Pie,
        Bar,
        StackingBar100
    }
}
