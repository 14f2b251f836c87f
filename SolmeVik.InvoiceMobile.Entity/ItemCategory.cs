/*
 * Item category belonging to an organization, optionally placed under a category group through
 * ItemCategoryGroupPkId.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class ItemCategory : BaseInfoEntity, IListViewInfo
    {
        public long? ItemCategoryGroupPkId { get; set; }
        public long OrganizationPkId { get; set; }
        public bool IsClicked { get; set; }
    }
}
