/*
 * A document entity that also carries a document number string.
 */
namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IDocumentNumberEntity : IDocumentEntity
    { 
        string DocumentNumber { get; set; }
    }
}
