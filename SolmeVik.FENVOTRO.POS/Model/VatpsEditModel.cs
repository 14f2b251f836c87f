/*
 * Pairs a document and bill with a tax date, input and output JSON text, and status and result
 * strings; it holds data only.
 */
using System;

namespace SolmeVik.FENVOTRO.POS.Model
{
    public class VatpsEditModel
    {
        public long DocumentPkId { get; set; }

        public string BillId { get; set; }
        
        public DateTime TaxDate { get; set; }

        public string InJson { get; set; }
        
        public string OutJson { get; set; }
        
        public string Status { get; set; }
        
        public string Result { get; set; }
    }
}
