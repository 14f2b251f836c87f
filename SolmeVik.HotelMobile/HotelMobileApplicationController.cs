/*
 * Static helpers for the hotel app: a lazily loaded company read from the application's additional
 * model JSON, date truncation and a compact amount formatter.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.HotelMobile.Entity;
using Newtonsoft.Json;
using System.Globalization;
using SolmeVik.HotelMobile.Entity.BusinessModel;

namespace SolmeVik.HotelMobile
{
    public  class HotelMobileApplicationController
    {
        private static Company company;
        public static Company Company
        {
            get
            {
                // Loads only while no company is cached; a missing model or company leaves the
                // field null, so the next access tries again.
                if (company == null)
                {
                    var additionalModelString = ApplicationController.AdditionalModel?.ToString() ?? string.Empty;
                    var additionalModel = JsonConvert.DeserializeObject<AdditionalModel>(additionalModelString);
                    company = additionalModel?.Company;
                }
                // Returns a fresh, uncached empty Company, so callers never get null.
                if (company == null)
                    return new Company();

                return company;
            }
        }
        public static DateTime getDate(DateTime date)
        {
            // Drops the time of day: 14:35 becomes 00:00 on the same day, with Kind Unspecified.
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
        }
        /// <summary>
        /// Each comma before the point divides by 1000 and the letter is literal, so 1500 gives
        /// 1.5K and 1234567 gives 1.23M; magnitudes up to 999 print as they are, always in
        /// invariant culture.
        /// </summary>
        public static string  AmountFormatter(decimal num)
        {
            if (num > 999999999999 || num < -999999999999)
                return num.ToString("0,,,,.####T", CultureInfo.InvariantCulture);
            if (num > 999999999 || num < -999999999)
                return num.ToString("0,,,.###B", CultureInfo.InvariantCulture);
            if (num > 999999 || num < -999999)
                return num.ToString("0,,.##M", CultureInfo.InvariantCulture);
            if (num > 999 || num < -999)
                return num.ToString("0,.#K", CultureInfo.InvariantCulture);
            return num.ToString(CultureInfo.InvariantCulture);
        }

    }
}
