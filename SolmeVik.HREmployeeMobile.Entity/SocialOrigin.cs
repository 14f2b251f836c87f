/*
 * Info entity that adds no members to its base.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class SocialOrigin : BaseInfoEntity
    { 
    }
}
