/*
 * Shared helpers for invoice screens: id and label lists for pickers, discount text, checks on
 * e-mail and registry-number input, and sending one push notification through Firebase Cloud
 * Messaging. CurrentOrganization and CurrentCustomer are static, so every caller sees and replaces
 * the same selection. The group and role ids are static fields rather than constants, so any code
 * can reassign them.
 */
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FirebaseAdmin;
using FirebaseAdmin.Messaging;
using Google.Apis.Auth.OAuth2;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public class InvoiceUtils
    {
        public class EventModel
        {
            public string Id { get; set; }
            public string Value { get; set; }
        }

        public static Organization CurrentOrganization { get; set; }
        public static Customer CurrentCustomer { get; set; }

        public static long UserGroupPkId = 1;
        public static long RolePkIdAdmin = 4;
        public static long RolePkIdUser = 5;

        public static List<EventModel> GetIsCitizenEvents()
        {
            var lst = new List<EventModel>();
            lst.Add(new EventModel { Id = "O", Value = "Байгууллага" });
            lst.Add(new EventModel { Id = "P", Value = "Хувь хүн" });
            return lst;
        }

        public static List<EventModel> GetPaymentStatus()
        {
            var lst = new List<EventModel>();
            lst.Add(new EventModel { Id = "T", Value = "Илгээгдсэн" });
            lst.Add(new EventModel { Id = "P", Value = "Төлөгдсөн" });
            lst.Add(new EventModel { Id = "S", Value = "Хадгалагдсан" });
            return lst;
        }

        public static EventModel GetIsCitizenEvent(string isCitizen)
        {
            // Finds the label for an id; an unknown or null id gives null.
            return GetIsCitizenEvents().Where(t => t.Id == isCitizen).SingleOrDefault();
        }

        public static string ShowDiscount(decimal discountPercent, decimal discountPrice)
        {
            // A positive percent wins over a price, so 10 and 500 show the percent; when neither
            // is above zero the text is empty.
            if (discountPercent > 0.00m)
            {
                return $"{discountPercent.ToCurrencyString(2)}%";
            }
            else if(discountPrice > 0.00m)
            {
                return $"{discountPrice.ToCurrencyString(2)}₮";
            }
            return string.Empty;
        }

        public static bool IsValidEmailAddress(string emailaddress)
        {
            try
            {
                string pattern = @"^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\.[a-zA-Z](-?[a-zA-Z0-9])*)+$";
                Regex re = new Regex(pattern);
                return re.IsMatch(emailaddress);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static bool IsValidRegisteryNumber(string registryNumber)
        {
            try
            {
                // The pattern is not anchored, so any string that contains two letters of any
                // script followed by eight digits passes, including longer text around them.
                string pattern = @"[\p{L}]{2}[0-9]{8}";
                Regex re = new Regex(pattern);
                return re.IsMatch(registryNumber);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Callers cannot await an async void method; errors are written to the console instead of
        /// thrown.
        /// </summary>
        public static async void SendNotification(string title, string body, string token)
        {
            FirebaseApp defaultApp = null;
            try
            {
                // Creates the default app from key.json in the base directory. Only one default
                // app may exist at a time, so it is deleted after sending and on failure to let
                // the next call create it again.
                defaultApp = FirebaseApp.Create(new AppOptions
                {
                    Credential = GoogleCredential.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "key.json"))
                });

                Console.WriteLine(defaultApp.Name);

                var message = new Message
                {
                    Notification = new Notification() { Title = title, Body = body },
                    Token = token,
                };
                // Send a message to the device corresponding to the provided
                // registration token.
                await FirebaseMessaging.DefaultInstance.SendAsync(message);
                defaultApp.Delete();
            }
            catch (Exception ex)
            {
                if(defaultApp != null)
                {
                    defaultApp.Delete();
                }
                Console.WriteLine($"{ex.Message}");
            }
        }
    }
}
