namespace SolmeVik.InvoiceMobile.BusinessLogic.Common
{
    public static class ToolsExtensions
    {
        public static string QtyToText(this decimal value)
        {
            return Tools.QtyToText(value);
        }

        public static string AmountToText(this decimal value)
        {
            return Tools.AmountToText(value);
        }
    }
}
