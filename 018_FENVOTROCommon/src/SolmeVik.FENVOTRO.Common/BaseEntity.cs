using SolmeVik.FENVOTRO.Common.Utils;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Utils.StringUtils;
using SQLite;

namespace SolmeVik.FENVOTRO.Common
{
    public class BaseEntity : BusinessObject
    {
        public long PkId { get; set; }
    }
}
