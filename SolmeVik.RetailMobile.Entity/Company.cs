using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    /// <summary>
    /// Company record. Address, phone, fax and registry values are plain strings, and no format is
    /// checked here.
    /// </summary>
    public class Company : BaseInfoEntity, IStatusable
    {
        //Хаяг
        public string Address { get; set; }

        //Захирлын нэр
        public string DirectorName { get; set; }

        //Ерөнхий нягтлан бодогчийн нэр
        public string GeneralAccountantName { get; set; }

        //Факс дугаар
        public string FaxNumber { get; set; }

        //Утасны дугаар
        public string PhoneNumber { get; set; }

        //Шуудангийн хайрцаг дугаар
        public string PostBoxNumber { get; set; }

        //Регистрийн дугаар
        public string RegistryNumber { get; set; }

        //Төлөв
        public string Status { get; set; }
    }
}
