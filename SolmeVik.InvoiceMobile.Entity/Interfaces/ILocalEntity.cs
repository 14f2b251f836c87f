/*
 * Gives locally stored entities a LocalPkId key, which LocalConfiguration uses as its SQLite
 * primary key.
 */
namespace SolmeVik.InvoiceMobile.Entity.Interfaces
{
    public interface ILocalEntity
    {
        long LocalPkId { get; set; }
    }
}
