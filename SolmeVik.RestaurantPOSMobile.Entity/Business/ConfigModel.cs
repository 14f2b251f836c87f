/*
 * Bundles into one object the cashier document date and status, companies, the restaurant and POS,
 * items, menu categories, pick groups, tables and halls. None of the lists is initialized here, so
 * each stays null until assigned.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.RestaurantPOS;
using System;
using System.Collections.Generic;

namespace SolmeVik.RestaurantPOSMobile.Entity.Business
{
    public class ConfigModel
    {
        public DateTime CashierDocumentDate { get; set; }
        public string CashierStatus { get; set; }
        public List<Company> Companies { get; set; }
        public Restaurant Restaurant { get; set; }
        public POS POS { get; set; }
        public List<ItemView> Items { get; set; }
        public List<MenuCategory> MenuCategories { get; set; }
        public List<ItemPickGroup> ItemPickGroups { get; set; }
        public List<TableView> Tables { get; set; }
        public List<Hall> Halls { get; set; }
    }
}
