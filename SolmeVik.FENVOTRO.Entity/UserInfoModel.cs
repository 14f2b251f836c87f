/*
 * Gathers a user, a token and many settings lists into one object with no logic; every list starts
 * null because the constructor sets nothing.
 */
using System.Collections.Generic;
using System;

using SolmeVik.FENVOTRO.Entity;

namespace SolmeVik.FENVOTRO.Entity
{
    public class UserInfoModel
    {
        public DateTime ServerDate { get; set; }
        public User User { get; set; }
        public string Token { get; set; }
        public string LicenseWarning { get; set; }
        public string UserInfoKey { get; set; }
        public List<Menu> Menus { get; set; }
        public List<MenuPermission> MenuPermissions { get; set; }
        public List<Constant> Constants { get; set; }
        /// <summary>
        /// Typed as object, so readers must cast it to whatever type was stored.
        /// </summary>
        public object AdditionalModel { get; set; }
        public List< CodeEditConfig> CodeEditConfigs { get; set; }
        public List<CodeEditProperty> CodeEditProperties { get; set; }
        public List<Configuration> Configurations { get; set; }
        public List<SolmeVik.FENVOTRO.Entity.Business.GreetingModel> Greetings { get; set; }
        public UserInfoModel() { }
    }
}
