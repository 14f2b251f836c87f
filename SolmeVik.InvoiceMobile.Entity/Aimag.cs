/*
 * Extends BaseInfoEntity with a nullable ParentPkId, a SortedOrder string and optional decimal
 * Latitude and Longitude values; because SortedOrder is a string, ordering by it is textual, so
 * "10" comes before "9".
 */
using SolmeVik.FENVOTRO.Common;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class Aimag : BaseInfoEntity
    {
        public long? ParentPkId { get; set; }
        public string SortedOrder { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }
}
