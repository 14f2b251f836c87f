/*
 * Adds a Name to group entities; PkId comes through both base interfaces as one member.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IListEntity : IPrimaryKeyEntity, IGroupEntity
    {
        string Name { get; set; }
    }
}
