/*
 * One row of a user profile screen with an icon, title, field name, value and type, plus an
 * AllowEdit flag that defaults to false.
 */
using System;
namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class UserProfileModel
    {
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
        public bool AllowEdit { get; set; }
    }
}
