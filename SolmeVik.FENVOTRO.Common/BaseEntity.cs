/*
 * Root entity giving every derived record a 64-bit PkId on top of BusinessObject.
 */
using SolmeVik.FENVOTRO.Common.Utils;
using SolmeVik.FENVOTRO.Common.Validation;
using SQLite;

namespace SolmeVik.FENVOTRO.Common
{
    public class BaseEntity : BusinessObject
    {
        public long PkId { get; set; }
    }
}
