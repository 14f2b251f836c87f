/*
 * Marks records keyed by a long LocalPkId, which LocalConfiguration uses as its SQLite primary
 * key.
 */
namespace SolmeVik.RetailMobile.Entity.Interfaces
{
    public interface ILocalEntity
    {
        long LocalPkId { get; set; }
    }
}
