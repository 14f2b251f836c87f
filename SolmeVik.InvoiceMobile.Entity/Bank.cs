/*
 * Bank record that adds an ActiveStatus string, optional Picture bytes and an IsClicked flag to
 * BaseInfoEntity, and also implements IListViewInfo.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class Bank : BaseInfoEntity, IListViewInfo
    {
        public string ActiveStatus { get; set; }
        public byte[] Picture { get; set; }
        public bool IsClicked { get; set; }
    }
}
