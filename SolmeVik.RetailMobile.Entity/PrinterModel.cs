/*
 * Pairs an Id string with a Value string; both default to null.
 */
namespace SolmeVik.RetailMobile.Entity
{
    public class PrinterModel
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
