/*
 * Adds a document key to entities that have a primary key and audit fields.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IDocumentEntity : IPrimaryKeyEntity, IEntity, IAuditableEntity
    {
        long DocumentPkId { get; set; }
    }
}
