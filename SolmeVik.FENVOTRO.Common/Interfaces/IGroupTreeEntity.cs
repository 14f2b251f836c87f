/*
 * Adds a nullable parent key and a sort-order string, so groups can nest.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IGroupTreeEntity : IGroupEntity
    {
        long? ParentPkId { get; set; }
        string SortedOrder { get; set; }
    }
}
