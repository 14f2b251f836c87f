/*
 * Declares no members; all its data comes from the info-entity base.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.RetailMobile.Entity
{
    public class BillDesign : BaseInfoEntity
    {
    }
}
