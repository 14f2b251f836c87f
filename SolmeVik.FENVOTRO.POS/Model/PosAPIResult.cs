/*
 * Holds the result returned for a bill: its id, amounts split by VAT and by cash or non-cash,
 * date, lottery and QR data, and error, message and warning texts.
 */
using System;

namespace SolmeVik.FENVOTRO.POS.Model
{
    public class PosAPIResult
    {
        public string BillId { get; set; }
        public decimal NoneVatAmount { get; set; }
        public decimal CashAmount { get; set; }
        public decimal NonCashAmount { get; set; }
        public decimal VatAmount { get; set; }
        public DateTime Date { get; set; }
        public string InternalCode { get; set; }
        public string Lottery { get; set; }
        public string MerchantId { get; set; }
        public string QRData { get; set; }
        /// <summary>
        /// Unlike the other amounts, CityTaxAmount is a string, as are ErrorCode and Success, so
        /// callers compare text rather than numbers or booleans.
        /// </summary>
        public string CityTaxAmount { get; set; }
        public string ErrorCode { get; set; }
        public string Message { get; set; }
        public string Success { get; set; }
        public string WarningMsg { get; set; }
        public string LotteryWarningMsg { get; set; }
    }
}
