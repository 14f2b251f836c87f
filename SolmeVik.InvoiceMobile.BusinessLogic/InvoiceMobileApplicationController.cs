/*
 * Holds application-wide product text and the additional model parsed from
 * ApplicationController.AdditionalModel, and exposes that model's company, employee and item. Init
 * must run after ApplicationController.AdditionalModel has been set; until then the accessors
 * return empty objects.
 */
using Newtonsoft.Json;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public class InvoiceMobileApplicationController
    {
        public static string ProductName { get; set; }
        public static string ProductTitle { get; set; } = "Нэхэмжлэлийн систем";
        public static AdditionalModel AdditionalModel { get; set; }

        public static void Init()
        {
            // Appending string.Empty turns a null source into an empty string before parsing.
            AdditionalModel = JsonConvert.DeserializeObject<AdditionalModel>(ApplicationController.AdditionalModel + string.Empty);
        }

        public static Company Company
        {
            get
            {
                // Missing data yields a new empty instance on every call, so callers never get
                // null, but any edits to that instance are not kept.
                if (AdditionalModel == null || AdditionalModel.Company == null)
                    return new Company();
                return AdditionalModel.Company;
            }
        }
        public static Employee Employee
        {
            get
            {
                if (AdditionalModel == null || AdditionalModel.Employee == null)
                    return new Employee();
                return AdditionalModel.Employee;
            }
        }
        public static Item Item
        {
            get
            {
                if (AdditionalModel == null || AdditionalModel.Item == null)
                    return new Item();
                return AdditionalModel.Item;
            }
        }
    }
}
