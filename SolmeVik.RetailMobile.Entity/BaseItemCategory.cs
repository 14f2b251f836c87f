/*
 * Adds only a Status string to the info-entity base for IStatusable item categories.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    public class BaseItemCategory : BaseInfoEntity, IStatusable
    {
       
        //Төлөв Статусын төрөлд хамаарна.
        public string Status { get; set; }
    }
}
