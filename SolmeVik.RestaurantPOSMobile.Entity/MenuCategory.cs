using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Цэсний ангилал - Цагаан цэс, Ресторан, Шөнө нээгдэх цэс гэх мэт
    /// </summary>
    public class MenuCategory : BaseInfoEntity, IStatusable
    {
        /// <summary>
        /// өнгө цэстэд харагдах
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Цэсэнд байрлах дараалал
        /// </summary>
        public int ViewOrder { get; set; }

        /// <summary>
        /// байдал
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Selection flag held on the entity beside the data fields; nothing here resets it.
        /// </summary>
        public bool IsSelected { get; set; }

        public MenuCategory()
        {
        }
    }
}
