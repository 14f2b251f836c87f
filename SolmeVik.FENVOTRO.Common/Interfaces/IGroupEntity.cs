/*
 * A primary-key entity that also has a string Id.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IGroupEntity : IPrimaryKeyEntity
    {
        string Id { get; set; }
    }
}
