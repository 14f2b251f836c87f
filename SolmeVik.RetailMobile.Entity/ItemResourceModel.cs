/*
 * Item row with a type, quantity and end quantity, a warehouse name and a balance status and
 * count; unlike most models here, its PkId is nullable.
 */
using System;

namespace SolmeVik.RetailMobile.Entity
{
    public class ItemResourceModel
    {
        public string Type { get; set; }
        public decimal Qty { get; set; }

        public long? PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public decimal EndQty { get; set; }
        public string WarehouseName { get; set; }
        public string BalanceStatus { get; set; }
        public decimal BalanceCount { get; set; }
    }
}
