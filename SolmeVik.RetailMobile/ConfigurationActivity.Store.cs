using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile.BusinessLogic;
using System;

namespace SolmeVik.RetailMobile
{
    public partial class ConfigurationActivity
    {
        /// <summary>
        /// Дэлгүүрийн хайлтаас сонгосон үед ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void CdeStore_Filled(object sender, EventArgs e)
        {
            try
            {
                // The selected store's PkId is saved under the control's Tag as the preference
                // key, and it also becomes the global RetailPkId.
                CodeEdit cdePage = sender as CodeEdit;
                SavePreferences(cdePage.Tag + "", cdePage.PkId);
                GeneralConfiguration.RetailPkId = cdePage.PkId;

                // The POS lookup is narrowed to the chosen store and is enabled only once a store
                // has been picked.
                cdePOS.SolmeVik.Criteria = string.Format("RetailPkId = {0}", cdePage.PkId);
                cdePOS.Enabled = true;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
