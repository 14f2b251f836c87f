/*
 * Plain data holder for a log entry tied to a taxpayer and bill, with date and amount plus
 * free-text warning and information; HasLottery is a string flag, and nothing here validates
 * values.
 */
using System;

namespace SolmeVik.FENVOTRO.POS.Model
{
    public class VatpsLogModel
    {
        public string TaxPayerId { get; set; }

        public DateTime Date { get; set; }
        
        public decimal Amount { get; set; }
        
        public string BillId { get; set; }
        
        public string Warning { get; set; }
        
        public string HasLottery { get; set; }
        
        public string Information { get; set; }
        
        public string SystemName { get; set; }
    }
}
