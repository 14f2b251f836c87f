/*
 * Info entity that adds no members to its base class.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class StatusTag: BaseInfoEntity
    {
         
    }
}
