/*
 * Audited entity with a string Id and a Name, exposed through the info and list entity interfaces.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Utils;

namespace SolmeVik.FENVOTRO.Common
{
    public class BaseInfoEntity : BaseAuditableEntity, IInfoEntity, IListEntity
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
