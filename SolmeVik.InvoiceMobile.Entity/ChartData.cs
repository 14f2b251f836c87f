/*
 * Holds two chart shapes. ChartData is a typed point with a decimal Value, a decimal Month and a
 * GroupValue string, and ChartDataModel is a plain Id, Name and Value text triple.
 */
namespace SolmeVik.InvoiceMobile.Entity 
{
    public class ChartData
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Invoice { get; set; }
        public decimal Value { get; set; }
        public decimal Month { get; set; }
        public string GroupValue { get; set; }
    }
    public class ChartDataModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
