/*
 * Wraps one document's raw bytes in File, which is null until assigned.
 */
namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class DocumentModel
    {
        public byte[] File { get; set; }
    }
}
