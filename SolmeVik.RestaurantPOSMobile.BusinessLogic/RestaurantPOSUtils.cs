/*
 * Gatekeeper that decides whether a bill may be saved, based on the cashier's open status and
 * business date. It refreshes the shared cashier info from the server before reading
 * GeneralConfiguration.ConfigModel.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.Threading.Tasks;

namespace SolmeVik.RestaurantPOSMobile.BusinessLogic
{
    public class RestaurantPOSUtils
    {
        /// <summary>
        /// The status argument is an entity status: only new bills (EntityStatus.ADDED) are
        /// checked, and the rest are allowed at once. It returns false when no restaurant is
        /// configured and throws when the cashier is not open or the previous day has not been
        /// closed.
        /// </summary>
        public async static Task<bool> AllowSaveBill(DateTime cashierDate, string status, string message = "Өмнөх өдрийн хаалт хийгдээгүй байна.")
        {
            DateTime systemDate = DateTime.Now.Date;

            using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
            {
                // Runs before every check, even for bills that are not new, so the CashierStatus
                // read below is fresh. The date compared afterwards is the cashierDate argument.
                await businessLogic.RefreshCashierInfo();
            }

            if (!string.Equals(status, EntityStatus.ADDED))
                return true;

            if (GeneralConfiguration.ConfigModel.Restaurant == null)
                return false;

            if (!Equals(GeneralConfiguration.ConfigModel.CashierStatus, "Y"))
                throw new Exception("Хаалттай байна, өдрийн нээлтээ хийнэ үү!");

            if (GeneralConfiguration.ConfigModel.Restaurant.OpenTime == null && cashierDate < systemDate)
                throw new Exception(message);

            // Grace period: an earlier cashier date is accepted until today's OpenTime. Example:
            // with a cashier date of yesterday and OpenTime 06:00, saving at 03:00 passes but
            // saving at 07:00 throws.
            if (GeneralConfiguration.ConfigModel.Restaurant.OpenTime != null && cashierDate < systemDate)
            {
                var cashierTime = DateTime.Now.Date
                     .AddHours(GeneralConfiguration.ConfigModel.Restaurant.OpenTime.Value.Hour)
                     .AddMinutes(GeneralConfiguration.ConfigModel.Restaurant.OpenTime.Value.Minute)
                     .AddSeconds(GeneralConfiguration.ConfigModel.Restaurant.OpenTime.Value.Second);

                if (cashierTime < DateTime.Now)
                    throw new Exception(message);
            }

            return true;
        }
    }
}
