using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Компани
    /// </summary>
    public class Company : BaseInfoEntity, IStatusable
    {
        /// <summary>
        /// Хаяг
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Захирлын нэр
        /// </summary>
        public string DirectorName { get; set; }

        /// <summary>
        /// Ерөнхий нягтлан бодогчийн нэр
        /// </summary>
        public string GeneralAccountantName { get; set; }

        /// <summary>
        /// Факс
        /// </summary>
        public string FaxNumber { get; set; }

        /// <summary>
        /// Утас
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Шуудангийн хайрцаганы дугаар
        /// </summary>
        public string PostBoxNumber { get; set; }

        /// <summary>
        /// Регистрийн дугаар
        /// </summary>
        public string RegistryNumber { get; set; }

        /// <summary>
        /// A string code, not a bool or enum, so checks must match the exact codes written
        /// elsewhere in the program.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Empty constructor: every string field starts null and nothing here fills defaults.
        /// </summary>
        public Company()
        {
        }
    }
}
