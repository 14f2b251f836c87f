/*
 * Loads the point-of-sale configuration from the business layer, trims its menu to categories and
 * pick groups that actually lead to items, and copies tax settings into BillUtils. It also deletes
 * orders, either after a confirmation dialog or silently, and then reloads the caller's data and
 * the main screen. Cashier permission checks come in two forms: own orders use the bare role, and
 * other cashiers' orders use the role plus "Other". The file also declares the launcher splash
 * screen, which starts the application and opens login, and thin activities that only set list,
 * entry and document layout and model names for their base classes.
 */
using System;
using System.Collections.Generic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using Android.Content;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.RestaurantPOSMobile.Entity;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Application;
using Android.Util;
using Android.Support.V4.App;
using Android.Views;
using Android.Support.V7.App;
using SolmeVik.FENVOTRO.POS;
using Android.OS;
using SolmeVik.RestaurantPOS;
using Android.App;
using Android.Media;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
using Android.Graphics;
using ZXing.Mobile;
using System.Net.Sockets;
using Android.OS.Storage;
using Android.Hardware.Usb;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Text.Format;
using Android.Bluetooth;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using Path = System.IO.Path;
using Android.Text;
using Android.Text.Style;
using Android.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using ZXing;
using Android.Provider;
using Android.Webkit;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using System.Linq;
using System.Reflection.Emit;
using Android.Icu.Util;

namespace SolmeVik.RestaurantPOSMobile
{
    public class RestaurantPOSDroidUtils
    {
        /// <summary>
        /// Declared async void, so callers cannot await it. Any failure, whether fetching or
        /// filtering, is caught and only logged, and BillUtils then keeps whatever values it had
        /// before.
        /// </summary>
        public async static void RefreshInfo()
        {
            try
            {
            using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
            {
                GeneralConfiguration.ConfigModel = await businessLogic.GetPOSData();
            }
            // Keeps only categories that have a pick group with at least one item. For example,
            // category A with group G1 holding two items gives two joined rows, which Distinct
            // collapses to one. A category with no groups, or only empty groups, is dropped.
            GeneralConfiguration.ConfigModel.MenuCategories = GeneralConfiguration.ConfigModel.MenuCategories.Join(GeneralConfiguration.ConfigModel.ItemPickGroups, a => a.PkId, b => b.MenuCategoryPkId, (a, b) => new { a, b }).Join(GeneralConfiguration.ConfigModel.Items, a => a.b.PkId, c => c.ItemPickGroupPkId, (a, c) => a.a).Distinct().ToList();
            // This line must run after the category filter because it joins against the already
            // trimmed MenuCategories. It keeps pick groups that belong to a surviving category and
            // contain items, with repeats removed the same way as above.
            GeneralConfiguration.ConfigModel.ItemPickGroups = GeneralConfiguration.ConfigModel.MenuCategories.Join(GeneralConfiguration.ConfigModel.ItemPickGroups, a => a.PkId, b => b.MenuCategoryPkId, (a, b) => new { a, b }).Join(GeneralConfiguration.ConfigModel.Items, a => a.b.PkId, c => c.ItemPickGroupPkId, (a, c) => a.b).Distinct().ToList();

            // The tax settings are copied only after the new configuration is in place.
            // IsConfigLoaded is set last, so it becomes true only once every tax field has been
            // assigned.
            BillUtils.IsCityTaxPayer = GeneralConfiguration.IsCityTaxPayer(false) == EntityValue.YES;
            BillUtils.IsVatPayer = GeneralConfiguration.IsVatPayer;
            BillUtils.ItemTaxCalcMethod = GeneralConfiguration.ItemTaxMethod;
            BillUtils.VatPercent = GeneralConfiguration.VatPercent;
            BillUtils.CityTaxPercent = GeneralConfiguration.CityTaxPercent;
            BillUtils.IsConfigLoaded = true;
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("RestaurantPOSMobile", ex.ToString());
            }
        }

        /// <summary>
        /// Returns as soon as the dialog is shown when isShowMessage is true, because the deletion
        /// then runs in the dialog's callback. With isShowMessage false there is no prompt and no
        /// loading indicator, and errors go to the Android log instead of the screen.
        /// </summary>
        public async static void DelOrder(long documentPkId, Activity context, bool isShowMessage = true, Action LoadData = null)
        {
            try
            {
                if (isShowMessage)
                {
                    UserInterfaceUtils.ShowQuestion(context, "Устгахдаа итгэлтэй байна уу?", "Асуулт", async () => {
                        try
                        {
                            if (isShowMessage)
                            {
                                UserInterfaceUtils.ShowLoading(context);
                            }
                            using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                            {
                                await businessLogic.DelOrder(documentPkId);
                            }
                            if (isShowMessage)
                            {
                                UserInterfaceUtils.CloseLoading();
                            }
                            // The caller's refresh runs first, then the main screen reloads. Both
                            // happen only after the deletion has been awaited.
                            if (LoadData != null)
                            {
                                LoadData();
                            }
                            MainFragment.MainLoadData();
                        }
                        catch (Exception ex)
                        {
                            if (isShowMessage)
                            {
                                UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    });
                }
                else
                {
                    // Silent path, used when isShowMessage is false. It deletes immediately and
                    // refreshes the same way as the confirmed path.
                    using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                    {
                        await businessLogic.DelOrder(documentPkId);
                    }
                    if (LoadData != null)
                    {
                        LoadData();
                    }
                    MainFragment.MainLoadData();
                }
            }
            catch (Exception ex)
            {
                if (isShowMessage)
                {
                    UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                }
                else
                {
                    Android.Util.Log.Error("RestaurantPOSMobile", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Each Allow method below only supplies a role name to CheckCashierPermission.
        /// </summary>
        public static bool AllowPayment(long? cashierPkId)
        {
            return CheckCashierPermission(cashierPkId, "Payment", "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.");
        }

        public static bool AllowSplitGuest(long? cashierPkId)
        {
            return CheckCashierPermission(cashierPkId, "SplitGuest", "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.");
        }

        public static bool AllowChangeCashier(long? cashierPkId)
        {
            return CheckCashierPermission(cashierPkId, "ChangeCashier", "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.");

        }

        public static bool AllowChangeTable(long? cashierPkId)
        {
            return CheckCashierPermission(cashierPkId, "ChangeTable", "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.");

        }

        public static bool AllowEditOrder(long? cashierPkId)
        {
            return CheckCashierPermission(cashierPkId, "EditOrder", "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.");

        }

        public static bool AllowDeleteSale(long? cashierPkId)
        {
            return CheckCashierPermission(cashierPkId, "DeleteSale", "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.");

        }

        public static bool AllowJoinOrder(long? cashierPkId)
        {
            return CheckCashierPermission(cashierPkId, "JoinOrder", "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.");
        }

        /// <summary>
        /// Resolves in this order: an order with no cashier is allowed, then any admin is allowed.
        /// Otherwise the order's cashier is compared with the current user. For example, role
        /// "Payment" is checked as "Payment" on the user's own order and as "PaymentOther" on
        /// someone else's, both under the "MainFragment" screen. The message parameter is not read
        /// here.
        /// </summary>
        public static bool CheckCashierPermission(long? cashierPkId, string role, string message = "Өөр хэрэглэгчийн баримт өөрчлөх боломжгүй.")
        {
            if (!cashierPkId.HasValue) { return true; }
            if (ApplicationController.HasAdminRole) { return true; }
            if (cashierPkId == ApplicationController.CurrentUser.PkId)
            {
                //own order change/delete
                if (ApplicationUtils.HasPermission("MainFragment", role))
                {
                    return true;
                }
            }
            else
            {
                //others order change/delete
                if (ApplicationUtils.HasPermission("MainFragment", role + "Other"))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// NoHistory keeps the splash screen off the back stack once login opens, so Back does not
    /// return to it.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.Splash", MainLauncher = true, NoHistory = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SplashActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Startup runs in OnResume, and its await must finish before login opens. The route map
        /// passed in tells the application controller which activity serves "Login" and which
        /// serves "Main".
        /// </summary>
        protected async override void OnResume()
        {
            base.OnResume();
            ActivityUtils.ManifestPermissions.Add("android.permission.READ_PHONE_STATE");
            await ApplicationController.StartApplicationAsync(
                new ApplicationConfig()
                {
                    DevelopmentType = FENVOTRO.Common.Enums.DevelopmentType.Demo,
                    ApplicationName = "RestaurantPOSMobile",
                    ProductName = "RestaurantPOSMobile"
                },
                new Dictionary<string, Type>() {
                    { "Login", typeof(LoginActivity) },
                    { "Main", typeof(MainActivity) },
            },
                null);
            StartActivity(new Intent(Android.App.Application.Context, typeof(LoginActivity)));
        }
    }

    [Activity(Label = "Шалтгааны жагсаалт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ReasonListActivity : BaseInfoListActivity
    {
        /// <summary>
        /// Reuses the generic BaseInfoActivity as its entry form rather than a dedicated reason
        /// screen.
        /// </summary>
        public ReasonListActivity()
        {
            ActivityId = "ReasonList";
            ListModelName = "Reason";
            ModelName = "Reason";
            LayoutName = "reason_list";
            EntryFormType = typeof(BaseInfoActivity);
        }
    }

    [Activity(Label = "Бараа", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ItemActivity : BaseInfoActivity
    {
        public ItemActivity()
        {
            ActivityId = "Item";
            LayoutName = "item";
            ModelName = "Item";
            // ItemView is the type the base entry form binds the "Item" model to.
            ModelType = typeof(ItemView);
        }
    }

    public class DocumentActivity : BaseDocumentActivity
    {
        public DocumentActivity()
        {
            LayoutName = "minibar_document";
        }

        protected override FENVOTRO.BusinessLogic.Interfaces.IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        protected override List<Type> GetDocumentModelTypes(string documentType)
        {
            return GetBusinessLogic().GetDocumentModelTypes(documentType);
        }

        /// <summary>
        /// Assumes Models["Document"] already holds a Document, which PrepareDataSource or SetModel
        /// supply. Otherwise the cast fails.
        /// </summary>
        protected override void FillDocument()
        {
            var document = (Document)Models["Document"];
            document.PkId = PkId;
            document.DocumentType = this.DocumentType;
            document.DocumentDate = this.DocumentDate;
            document.DocumentDesc = this.DocumentDesc;
            document.DocumentNumber = this.DocumentNumber;
            document.Status = GetEntryStatus();
        }

        protected override void PrepareDataSource()
        {
            // Rebuilds the model dictionary with an empty Document and an empty "Deleted" list
            // before PrepareModelTypes runs.
            Models = null;
            Models = new Dictionary<string, object>();
            Models.Add("Document", new Document());
            Models.Add("Deleted", new List<object>());
            PrepareModelTypes();
        }

        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "Document")
            {
                // The "Document" model arrives as a list whose first element's text is JSON, and
                // only that element is deserialized. An empty list throws here.
                Models[modelName] = JsonConvert.DeserializeObject<Document>((model as List<object>)[0].ToString());
            }
            else
            {
                base.SetModel(modelName, model);
            }
        }
    }

    [Activity(Label = "Барааны жагсаалт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ItemListActivity : BaseInfoListActivity
    {
        public ItemListActivity()
        {
            ActivityId = "ItemList";
            ListModelName = "Item";
            ModelName = "Item";
            LayoutName = "item_list";
            EntryFormType = typeof(ItemActivity);
        }
    }
}
