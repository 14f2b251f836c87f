using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    //Банкны бүртгэл
    public class Bank : BaseInfoEntity, IStatusable
    {
        //Төлөв
        public string Status { get; set; }
    }
}
