/*
 * An entity identified by a 64-bit primary key, PkId.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IPrimaryKeyEntity : IEntity
    {
        long PkId { get; set; }
    }
}
