/*
 * Plain bank model, not derived from any entity base, that pairs bank identity (PkId, Id, Name and
 * Image bytes) with an Account string and a CustomerName; Image stays null when no picture is set.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class BankModel
    {
        public long PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Account { get; set; }
        public string CustomerName { get; set; }
        public byte[] Image { get; set; }
    }
}
