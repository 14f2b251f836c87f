using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Group tree node linked upward through ParentPkId; Id is a string code separate from the
    /// numeric PkId.
    /// </summary>
    public class ItemPickGroup : BaseAuditableEntity, IGroupTreeEntity, IGroupEntity
    {
        /// <summary>
        /// Дотоод код
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Эцэг бүлэг
        /// </summary>
        public long? ParentPkId { get; set; }

        /// <summary>
        /// Хэсэгчилсэн дараалал
        /// </summary>
        public string SortedOrder { get; set; }

        /// <summary>
        /// Эрэмбэлэх
        /// </summary>
        public int ViewOrder { get; set; }

        /// <summary>
        /// Өнгө
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Барааны өнгө
        /// </summary>
        public string ItemColor { get; set; }

        /// <summary>
        /// Цэсний ангиллын нэмэрт дугаар
        /// </summary>
        public long? MenuCategoryPkId { get; set; }

        /// <summary>
        /// Байдал
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Сонгогдсон эсэх
        /// </summary>
        public bool IsSelected { get; set; }

        public ItemPickGroup()
        {
        }
    }
}
