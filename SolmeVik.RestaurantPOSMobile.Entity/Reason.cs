using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Захиалга устгах шалтгаан
    /// </summary>
    public class Reason : BaseInfoEntity, IStatusable
    {
        /// <summary>
        /// Байдал
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Empty constructor; Status stays null until it is set.
        /// </summary>
        public Reason()
        {
        }
    }
}
