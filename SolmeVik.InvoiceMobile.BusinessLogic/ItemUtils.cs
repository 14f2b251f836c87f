/*
 * Fills an item line's totals from price and quantity. The amount is treated as VAT-inclusive and
 * the VAT share is split out of it. Refund lines use the same formula.
 */
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public class ItemUtils
    {
        public static void FillItemLine(Item itemLine)
        {
            itemLine.Amount = itemLine.BasePrice * itemLine.Qty;
            // With BasePrice 1100, Qty 1 and VatPercent 10, VAT is 1100*10/110 = 100 and
            // AmountNonVat is 1000. Lines without VAT keep the full amount as non-VAT.
            itemLine.VatAmount = itemLine.HasVat == EntityStatus.YES ? ApplicationUtils.Round((itemLine.Amount * GeneralConfiguration.VatPercent) / (GeneralConfiguration.VatPercent + 100)) : 0.00m;
            itemLine.AmountNonVat = itemLine.Amount - itemLine.VatAmount;
        }

        public static void FillItemRefundLine(Item line)
        {
            line.Amount = line.BasePrice * line.Qty;
            line.VatAmount = line.HasVat == EntityStatus.YES ? 
                ApplicationUtils.Round((line.Amount * GeneralConfiguration.VatPercent) / (GeneralConfiguration.VatPercent + 100)) : 
                0.00m;
            line.AmountNonVat = line.Amount - line.VatAmount;
        }
    }
}
