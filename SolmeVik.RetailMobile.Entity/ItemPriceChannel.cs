/*
 * Info entity with an optional parent key and a string flag for discount use.
 */
using SolmeVik.FENVOTRO.Common;
namespace SolmeVik.RetailMobile.Entity
{
    public class ItemPriceChannel : BaseInfoEntity
    {
        //Дээд ангилал
        public long? ParentPkId { get; set; }

        //Хямдрал ашиглахгүй эсэх
        public string NotUseDiscount { get; set; }
    }
}
