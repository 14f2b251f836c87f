/*
 * Info entity with an optional parent key and a sort-order string.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.RetailMobile.Entity
{
    public class CustomerGroup : BaseInfoEntity
    {
        public long? ParentPkId { get; set; }
        public string SortedOrder { get; set; }
    }
}
