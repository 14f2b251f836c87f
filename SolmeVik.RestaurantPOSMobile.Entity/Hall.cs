using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Танхим
    /// </summary>
    public class Hall : BaseInfoEntity
    {
        /// <summary>
        /// Дэлгэцэнд харагдах дугаар
        /// </summary>
        public int ViewOrder { get; set; }

        /// <summary>
        /// Рестораны нэмэрт дугаар
        /// </summary>
        public long? RestaurantPkId { get; set; }

        /// <summary>
        /// Ширээний зохиомж /jpg/
        /// </summary>
        public string TableDesign { get; set; }

        /// <summary>
        /// Байдал
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Selection flag held on the entity; nothing here clears it, so it lasts as long as the
        /// instance.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Hall has a Status but does not implement IStatusable, so code that works through that
        /// interface does not see halls.
        /// </summary>
        public Hall()
        {
        }
    }
}
