/*
 * Adds only a Status string to the info-entity base for IStatusable sellers.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    public class BaseSeller : BaseInfoEntity, IStatusable
    {
        //Төлөв
        public string Status { get; set; }
    }
}
