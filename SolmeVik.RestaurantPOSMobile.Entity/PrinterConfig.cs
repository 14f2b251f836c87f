/*
 * Assigns a printer to a POS and a hall through nullable keys. It stores the printer name and a
 * separate DeletedPrinterName string. All fields are unvalidated auto-properties.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Принтерийн тохиргоо
    /// </summary>
    public class PrinterConfig : BaseInfoEntity, IStatusable
    {
        public string PrinterName { get; set; }

        public string DeletedPrinterName { get; set; }

        public long? POSPkId { get; set; }

        public long? PrinterPkId { get; set; }

        public long? HallPkId { get; set; }

        public string Status { get; set; }

        public PrinterConfig()
        {
        }
    }
}
