/*
 * Client-side retail logic for a mobile point of sale. Most methods serialize their arguments into
 * a JSON body, together with the stored database connection info and often the current retail and
 * user ids, and post it to the "Retail" remote service under an action name. They then deserialize
 * the reply or throw its message as an Exception. Several lookups go through a generic "ExecQuery"
 * action that names a stored procedure and returns a DataSet, whose first table is mapped to a
 * model list. GetItemPrice and GetItemDiscount work locally instead, over item, price, channel and
 * discount lists reached through ConfigModel, and record the channel or discount template they
 * chose on an optional SaleLine.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.RetailMobile.Entity.Business;

namespace SolmeVik.RetailMobile.BusinessLogic
{
    /// <summary>
    /// Inherits GenericBusinessLogic. Only GetPOSInfo uses that base type's Query, and it does so
    /// through a separate instance. Every other remote call opens its own ServiceProxy per request,
    /// so the class keeps no per-call state of its own.
    /// </summary>
    public class RetailMobileBusinessLogic : GenericBusinessLogic
    {
        /// <summary>
        /// Fetches the POS configuration for one retail outlet and one terminal as a single
        /// ConfigModel object.
        /// </summary>
        public async Task<ConfigModel> GetPOSData(long retailPkId, long posPkId)
        {
            // Both ids go out as strings here, because concatenating with string.Empty turns them
            // into text. Other methods in this class send ids as JSON numbers.
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    retailPkId = retailPkId + string.Empty,
                    posPkId = posPkId + string.Empty
                });

            // Each request names the service ("Retail") and the action, and passes the JSON body.
            // The result carries Success, Content and Message, and that shape is checked the same
            // way in every remote method below.
            var result = await new ServiceProxy().PostAsync("Retail", "GetPOSData", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<ConfigModel>(result.Content);
                // The value is already deserialized at this point, and Task.Run only hands it back
                // as the awaited result.
                return await Task.Run(() => { return list; });
            }
            else
            {
                // A failed call is not turned into a null or empty result; the server's message
                // becomes the text of a plain Exception, so callers must catch it.
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Runs the "GetPOSInfo" query locally through GenericBusinessLogic rather than through the
        /// remote service, and returns the raw DataSet.
        /// </summary>
        public async Task<DataSet> GetPOSInfo(long retailPkId, long posPkId)
        {
            // The using block ends only after the awaited Query completes, so the helper instance
            // is disposed after the data has been read, not before.
            using (var businessLogic = new GenericBusinessLogic())
            {
                // typeof(long).Name is "Int64", and that text is passed as the parameter type name
                // for both ids.
                return await businessLogic.Query("GetPOSInfo",
                    new FENVOTRODbParameter { Name = "retailPkId", Value = retailPkId, TypeName = typeof(long).Name },
                    new FENVOTRODbParameter { Name = "posPkId", Value = posPkId, TypeName = typeof(long).Name });
            }
        }
        /// <summary>
        /// Lists order sheet documents for a date range, filtered by warehouse and customer. Both
        /// ids are plain longs, so a caller wanting no filter has to pass whatever value the server
        /// treats as "all".
        /// </summary>
        public async Task<List<OrderSheetDocumentListModel>> GetOrderSheetDocumentList(DateTime beginDate, DateTime endDate, long warehousePkId, long customerPkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    beginDate = beginDate,
                    endDate = endDate,
                    warehousePkId = warehousePkId,
                    customerPkId = customerPkId
                });

            // Unlike GetSaleDocumentList, no retail id or current user id is added to this
            // request.
            var result = await new ServiceProxy().PostAsync("Retail", "GetOrderSheetDocumentList", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<List<OrderSheetDocumentListModel>>(result.Content);
                return await Task.Run(() => { return list; });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Sends a whole sale in one request: document, header, lines, payment lines, the inventory
        /// header and lines, and the hasEbarimt flag. The server does the saving and returns a
        /// SaleHeader, which callers should use in place of the one they passed in.
        /// </summary>
        public async Task<SaleHeader> SaveSale(Document document,SaleHeader saleHeader, List<SaleLine> saleLine, List<SalePaymentLine> salePaymentLine, InventoryHeader inventoryHeader, List<InventoryLine> inventoryLine, bool hasEbarimt)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    document = document,
                    saleHeader = saleHeader,
                    saleLine = saleLine,
                    salePaymentLine = salePaymentLine,
                    inventoryHeader = inventoryHeader,
                    inventoryLine = inventoryLine,
                    hasEbarimt = hasEbarimt
                });

            // If the server reports failure, nothing is returned and the exception below carries
            // its message. Whether any part of the sale was stored in that case is decided by the
            // server.
            var result = await new ServiceProxy().PostAsync("Retail", "SaveSale", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<SaleHeader>(result.Content);
                return await Task.Run(() => { return list; });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Every filter except the dates is nullable. Newtonsoft writes unset ones as JSON nulls,
        /// so the server receives every key whether or not a filter was chosen.
        /// </summary>
        public async Task<List<SaleDocumentListModel>> GetSaleDocumentList(DateTime beginDate, DateTime endDate, long? cashierPkId, long? warehousePkId,
            long? customerPkId, long? brandPkId, long? itemCategoryPkId, long? itemGroupPkId)
        {
            // The retail id comes from GeneralConfiguration and filterPkId from the logged-in
            // user, so ApplicationController.CurrentUser must be set before this is called.
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    beginDate = beginDate,
                    endDate = endDate,
                    retailPkId = GeneralConfiguration.RetailPkId,
                    cashierPkId = cashierPkId,
                    warehousePkId = warehousePkId,
                    customerPkId = customerPkId,
                    brandPkId = brandPkId,
                    itemCategoryPkId = itemCategoryPkId,
                    itemGroupPkId = itemGroupPkId,
                    filterPkId = ApplicationController.CurrentUser.PkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetSaleDocumentList", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<List<SaleDocumentListModel>>(result.Content);
                return await Task.Run(() => { return list; });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Fetches the saleable item list. The body carries only the connection info, so the server
        /// decides which items are returned.
        /// </summary>
        public async Task<List<ItemView>> GetSaleItemList()
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetSaleItemList", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<List<ItemView>>(result.Content);
                return await Task.Run(() => { return list; });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Item filter values for one object name, fetched via ExecQuery with the
        /// "GetItemFilterMobile" procedure. The fixed setting name and code are passed along with
        /// the user and retail ids for the server to apply.
        /// </summary>
        public async Task<List<ItemFilterModel>> GetItemFilter(string objectName)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemFilterMobile",
                    objectName = objectName,
                    userPkId = ApplicationController.CurrentUser.PkId,
                    settingName = "ItemFilter",
                    settingCode = "ShowOnlyOwnWarehouse",
                    retailPkId = GeneralConfiguration.RetailPkId
                });

            // ExecQuery replies with a serialized DataSet rather than typed JSON, so the content
            // is read back as a DataSet first.
            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                // Only the first table of the DataSet is mapped to models; any further tables are
                // ignored.
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemFilterModel>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Fetches one item's detail for a lookup value and returns several result sets at once,
        /// keyed in a dictionary.
        /// </summary>
        public async Task<Dictionary<string, object>> GetItemDetail(long itemPkId, string value)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemDetailMobile",
                    itemPkId = itemPkId,
                    value = value,
                    userPkId = ApplicationController.CurrentUser.PkId,
                    settingName = "ItemFilter",
                    settingCode = "ShowOnlyOwnWarehouse",
                    retailPkId = GeneralConfiguration.RetailPkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                // The three types are matched to the returned tables in this order: item, balance,
                // then price. ToList's result is cast to Dictionary<string, object>, so callers
                // read each part by key and cast it to its list type.
                return await Task.Run(() => { return (Dictionary<string, object>)DataSetUtils.ToList((new List<Type> { typeof(ItemModel), typeof(ItemBalanceModel), typeof(ItemPriceModel) }), list, true); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Pictures for one item. The reply is plain JSON, so it is deserialized directly without
        /// going through a DataSet.
        /// </summary>
        public async Task<List<ItemPicture>> GetItemPicture(long itemPkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    itemPkId = itemPkId,
                    userPkId = ApplicationController.CurrentUser.PkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetItemPicture", param);
            if (result.Success)
            {
                return await Task.Run(() => { return JsonConvert.DeserializeObject<List<ItemPicture>>(result.Content); });
            }
            else { throw new Exception(result.Message); }
        }
        /// <summary>
        /// Item list narrowed by a filter type and filter id, using the "GetItemListMobileNew"
        /// procedure with the same ItemFilter/ShowOnlyOwnWarehouse setting pair as the other item
        /// lookups.
        /// </summary>
        public async Task<List<ItemModel>> GetItemList(string filterType, long filterPkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemListMobileNew",
                    filterType = filterType,
                    filterPkId = filterPkId,
                    userPkId = ApplicationController.CurrentUser.PkId,
                    settingName = "ItemFilter",
                    settingCode = "ShowOnlyOwnWarehouse",
                    retailPkId = GeneralConfiguration.RetailPkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemModel>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// itemPkIds is a single string passed through as-is; how several ids are separated within
        /// it is decided by the "GetItemDetailListMobile" procedure.
        /// </summary>
        public async Task<List<ItemModel>> GetItemDetailList(string itemPkIds)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemDetailListMobile",
                    itemPkIds = itemPkIds,
                    userPkId = ApplicationController.CurrentUser.PkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemModel>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Active bank payment types for the configured retail outlet, returned as typed JSON.
        /// </summary>
        public async Task<List<BankPaymentModel>> GetActiveBankPaymentList()
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    retailPkId = GeneralConfiguration.RetailPkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetActiveBankPaymentList", param);
            if (result.Success)
            {
                return await Task.Run(() => { return JsonConvert.DeserializeObject<List<BankPaymentModel>>(result.Content); });
            }
            else { throw new Exception(result.Message); }
        }
        /// <summary>
        /// Materials of one item, returned as ItemView rows.
        /// </summary>
        public async Task<List<ItemView>> GetItemMaterials(long itemPkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    itemPkId = itemPkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetItemMaterials", param);
            if (result.Success)
            {
                return await Task.Run(() => { return JsonConvert.DeserializeObject<List<ItemView>>(result.Content); });
            }
            else { throw new Exception(result.Message); }
        }
        /// <summary>
        /// A single ItemView for one item id. If the server returns an empty reply, deserialization
        /// yields null.
        /// </summary>
        public async Task<ItemView> GetItemViews(long itemPkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    itemPkId = itemPkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetItemViews", param);
            if (result.Success)
            {
                return await Task.Run(() => { return JsonConvert.DeserializeObject<ItemView>(result.Content); });
            }
            else { throw new Exception(result.Message); }
        }
        /// <summary>
        /// Looks up a warehouse by id but returns it as a Retail entity.
        /// </summary>
        public async Task<Retail> GetWarehouse(long warehousePkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    warehousePkId = warehousePkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetWarehouse", param);
            if (result.Success)
            {
                return await Task.Run(() => { return JsonConvert.DeserializeObject<Retail>(result.Content); });
            }
            else { throw new Exception(result.Message); }
        }
        /// <summary>
        /// Prices of all items in one price channel, mapped from the first table into ItemModel
        /// rows.
        /// </summary>
        public async Task<List<ItemModel>> GetItemPriceList(long priceChannelPkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemPriceListMobile",
                    priceChannelPkId = priceChannelPkId,
                    userPkId = ApplicationController.CurrentUser.PkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemModel>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Price channels visible to the current user. They share ItemFilterModel with
        /// GetItemFilter, so the same list control can show either.
        /// </summary>
        public async Task<List<ItemFilterModel>> GetItemPriceChannelList()
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemPriceChannelListMobile",
                    userPkId = ApplicationController.CurrentUser.PkId
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemFilterModel>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Items together with their departments for the configured retail outlet, via the
        /// "GetItemWithDepartmentMobileNew" procedure.
        /// </summary>
        public async Task<List<ItemView>> GetItemWithDepartmentMobile()
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemWithDepartmentMobileNew",
                    retailPkId = GeneralConfiguration.RetailPkId,
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemView>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Works out the discount for one sale line using only locally held lists. An item-specific
        /// discount is tried first; otherwise a discount template is used, chosen either from the
        /// item discount row or from the retail outlet. Each candidate set is narrowed step by
        /// step, and the first surviving row decides. An amount discount wins over a percent
        /// discount. When nothing applies, an empty ItemDiscountModel is returned.
        /// </summary>
        public ItemDiscountModel GetItemDiscount(long itemPkId, long? measurePkId, long retailPkId, decimal qty, decimal salePrice, decimal wholePrice, SaleLine saleLine)
        {
            // The template id is cleared first, so a line re-priced without a discount does not
            // keep the template of an earlier match. It is set again only on the paths that return
            // a real discount.
            if (saleLine != null) { saleLine.DiscountTemplatePkId = null; }
            // An item missing from ItemViews skips all discount logic and falls through to the
            // empty result at the end.
            var item = ConfigModel.ItemViews.Where(a => a.PkId == itemPkId).FirstOrDefault();
            // roundMethod stays 0 unless a template supplies one. A value of 0 makes RoundDiscount
            // round to whole units instead of to a multiple.
            decimal roundMethod = 0;
            if (item != null)
            {
                var discountTemplates = ConfigModel.DiscountTemplates;
                long discountTemplatePkId = 0;
                var currentDate = DateTime.Now;
                // DayOfWeek.ToString() gives the English enum name, such as "Monday", and discount
                // rows are matched against that exact text.
                var currentDay = currentDate.DayOfWeek.ToString();
                var itemDiscounts = ConfigModel.ItemDiscounts;
                if (itemDiscounts != null && itemDiscounts.Count > 0)
                {
                    // Only rows for this item whose begin and end dates include today are kept.
                    // Both ends are inclusive and compared by date only.
                    itemDiscounts = itemDiscounts.Where(a => a.ItemPkId == itemPkId && a.BeginDate <= currentDate.Date && a.EndDate >= currentDate.Date).ToList();
                    // Measure narrowing falls back rather than failing. Rows for this exact
                    // measure are preferred; if there are none, only rows with no measure (null or
                    // 0) survive. For example, a line sold in boxes with no box-specific row uses
                    // the general row.
                    if (itemDiscounts.Count(a => a.MeasurePkId == measurePkId) > 0)
                    {
                        itemDiscounts = itemDiscounts.Where(a => a.MeasurePkId == measurePkId).ToList();
                    }
                    else { itemDiscounts = itemDiscounts.Where(a => (a.MeasurePkId ?? 0) == 0).ToList(); }

                    // The same fallback is applied to warehouse. Rows are compared with
                    // retailPkId, so a retail id is matched against the rows' warehouse ids.
                    if (itemDiscounts.Count(a => a.WarehousePkId == retailPkId) > 0)
                    {
                        itemDiscounts = itemDiscounts.Where(a => a.WarehousePkId == retailPkId).ToList();
                    }
                    else { itemDiscounts = itemDiscounts.Where(a => (a.WarehousePkId ?? 0) == 0).ToList(); }

                    // The time filter runs only when some row has a real start time. Rows with no
                    // time or "00:00" always pass. The others pass only if now lies between their
                    // start and end. Convert.ToDateTime on a bare time string puts that time on
                    // today's date.
                    if (itemDiscounts.Count(a => !string.IsNullOrEmpty(a.BeginTime) && a.BeginTime != "00:00") > 0)
                    {
                        itemDiscounts = itemDiscounts.Where(a => string.IsNullOrEmpty(a.BeginTime) || a.BeginTime == "00:00" || (Convert.ToDateTime(a.BeginTime) <= DateTime.Now && Convert.ToDateTime(a.EndTime) >= DateTime.Now)).ToList();
                    }

                    // When any row names a weekday, rows for other days are dropped, while rows
                    // with no weekday stay valid every day.
                    if (itemDiscounts.Count(a => !string.IsNullOrEmpty(a.DayOfWeek)) > 0)
                    {
                        itemDiscounts = itemDiscounts.Where(a => string.IsNullOrEmpty(a.DayOfWeek) || a.DayOfWeek == currentDay).ToList();
                    }

                    if (itemDiscounts.Count > 0)
                    {
                        // The first remaining row wins, in list order. Its template id is kept
                        // even if it carries neither an amount nor a percent; in that case the
                        // retail fallback below is skipped and this template is evaluated instead.
                        discountTemplatePkId = itemDiscounts[0].DiscountTemplatePkId ?? 0;
                        var discount = discountTemplates.Where(a => a.PkId == discountTemplatePkId).FirstOrDefault();
                        // RoundMethod is prefixed with "0" so that an empty value parses as 0,
                        // while a value such as "100" still parses as 100.
                        if (discount != null) { roundMethod = Convert.ToDecimal("0" + discount.RoundMethod); }
                        if (itemDiscounts[0].DiscountAmount > 0)
                        {
                            if (saleLine != null) { saleLine.DiscountTemplatePkId = discountTemplatePkId; }
                            // A fixed amount is capped at the sale price. For example, an amount
                            // of 5000 on a 3000 item gives a discount of 3000, which is then
                            // rounded.
                            return new ItemDiscountModel { Discount = RoundDiscount(ApplicationUtils.Round(salePrice < itemDiscounts[0].DiscountAmount ? salePrice : itemDiscounts[0].DiscountAmount), roundMethod) };
                        }
                        if (itemDiscounts[0].DiscountPercent > 0)
                        {
                            if (saleLine != null) { saleLine.DiscountTemplatePkId = discountTemplatePkId; }
                            // Percent discounts are taken from the unit sale price. For example,
                            // 10 percent of 12340 is 1234, and with a roundMethod of 50 that
                            // becomes 1250.
                            return new ItemDiscountModel { DiscountPercent = itemDiscounts[0].DiscountPercent, Discount = RoundDiscount(ApplicationUtils.Round((salePrice * itemDiscounts[0].DiscountPercent) / 100), roundMethod) };
                        }
                    }
                }
                // Only when no item discount row supplied a template does the outlet's default
                // discount template apply.
                if (discountTemplatePkId == 0)
                {
                    var retail = ConfigModel.Retails.Where(a => a.PkId == retailPkId).FirstOrDefault();
                    if (retail != null) { discountTemplatePkId = retail.DiscountTemplatePkId ?? 0; }
                }
                // With no template from either source, there is nothing further to evaluate.
                if (discountTemplatePkId == 0) { return new ItemDiscountModel(); }

                if (discountTemplates != null && discountTemplates.Count > 0)
                {
                    // The template must itself be active today, with its date range inclusive. An
                    // inactive template produces no discount even when it has matching lines.
                    discountTemplates = discountTemplates.Where(a => a.PkId == discountTemplatePkId && a.BeginDate <= currentDate.Date && a.EndDate >= currentDate.Date).ToList();

                    var discountTemplate = discountTemplates.FirstOrDefault(a => a.PkId == discountTemplatePkId);
                    if (discountTemplate == null) { return new ItemDiscountModel(); }
                    // A template-level RoundMethod replaces any value taken earlier from the item
                    // discount path.
                    roundMethod = Convert.ToDecimal("0" + discountTemplate.RoundMethod);

                    // From here the template's lines are narrowed dimension by dimension: measure,
                    // brand, category, group, then warehouse. Each step keeps exact matches when
                    // there are any, and otherwise keeps only lines with that dimension unset. A
                    // line for a specific brand therefore beats a generic one, but a line for a
                    // different brand never applies.
                    var discountTemplateLines = ConfigModel.DiscountTemplateLines.Where(a => a.DiscountTemplatePkId == discountTemplatePkId).ToList();

                    if (discountTemplateLines.Count(a => a.MeasurePkId == measurePkId) > 0)
                    {
                        discountTemplateLines = discountTemplateLines.Where(a => a.MeasurePkId == measurePkId).ToList();
                    }
                    else { discountTemplateLines = discountTemplateLines.Where(a => (a.MeasurePkId ?? 0) == 0).ToList(); }

                    // Brand, category and group values are taken from the item's ItemView row
                    // found at the start.
                    if (discountTemplateLines.Count(a => a.BrandPkId == item.BrandPkId) > 0)
                    {
                        discountTemplateLines = discountTemplateLines.Where(a => a.BrandPkId == item.BrandPkId).ToList();
                    }
                    else { discountTemplateLines = discountTemplateLines.Where(a => (a.BrandPkId ?? 0) == 0).ToList(); }

                    if (discountTemplateLines.Count(a => a.ItemCategoryPkId == item.ItemCategoryPkId) > 0)
                    {
                        discountTemplateLines = discountTemplateLines.Where(a => a.ItemCategoryPkId == item.ItemCategoryPkId).ToList();
                    }
                    else { discountTemplateLines = discountTemplateLines.Where(a => (a.ItemCategoryPkId ?? 0) == 0).ToList(); }

                    if (discountTemplateLines.Count(a => a.ItemGroupPkId == item.ItemGroupPkId) > 0)
                    {
                        discountTemplateLines = discountTemplateLines.Where(a => a.ItemGroupPkId == item.ItemGroupPkId).ToList();
                    }
                    else { discountTemplateLines = discountTemplateLines.Where(a => (a.ItemGroupPkId ?? 0) == 0).ToList(); }

                    if (discountTemplateLines.Count(a => a.WarehousePkId == retailPkId) > 0)
                    {
                        discountTemplateLines = discountTemplateLines.Where(a => a.WarehousePkId == retailPkId).ToList();
                    }
                    else { discountTemplateLines = discountTemplateLines.Where(a => (a.WarehousePkId ?? 0) == 0).ToList(); }

                    // This is the same optional time-window filter as on the item discount path,
                    // with the same handling of empty or "00:00" start times.
                    if (discountTemplateLines.Count(a => !string.IsNullOrEmpty(a.BeginTime) && a.BeginTime != "00:00") > 0)
                    {
                        discountTemplateLines = discountTemplateLines.Where(a => string.IsNullOrEmpty(a.BeginTime) || a.BeginTime == "00:00" || (Convert.ToDateTime(a.BeginTime) <= DateTime.Now && Convert.ToDateTime(a.EndTime) >= DateTime.Now)).ToList();
                    }

                    currentDay = currentDate.DayOfWeek.ToString();
                    // Unlike the item path, the weekday filter here is always applied. Lines also
                    // need a positive DiscountQty no greater than the quantity sold, and the
                    // highest threshold comes first. For example, with tiers of 5 and 10 and a
                    // quantity of 7, the 5 tier wins.
                    discountTemplateLines = discountTemplateLines.Where(a => (string.IsNullOrEmpty(a.DayOfWeek) || a.DayOfWeek == currentDay) &&
                    a.DiscountQty > 0 && a.DiscountQty <= qty).OrderByDescending(a => a.DiscountQty).ToList();

                    if (discountTemplateLines.Count > 0)
                    {
                        // An amount discount wins over a percent discount on the chosen line,
                        // exactly as on the item discount path.
                        if (discountTemplateLines[0].DiscountAmount > 0)
                        {
                            if (saleLine != null) { saleLine.DiscountTemplatePkId = discountTemplatePkId; }
                            return new ItemDiscountModel { Discount = RoundDiscount(ApplicationUtils.Round(salePrice < discountTemplateLines[0].DiscountAmount ? salePrice : discountTemplateLines[0].DiscountAmount), roundMethod) };
                        }
                        if (discountTemplateLines[0].DiscountPercent > 0)
                        {
                            if (saleLine != null) { saleLine.DiscountTemplatePkId = discountTemplatePkId; }
                            return new ItemDiscountModel { DiscountPercent = discountTemplateLines[0].DiscountPercent, Discount = RoundDiscount(ApplicationUtils.Round((salePrice * discountTemplateLines[0].DiscountPercent) / 100), roundMethod) };
                        }
                    }
                }
            }
            // Reached when the item is unknown, when discount lists are empty, or when no line
            // survives the filters.
            return new ItemDiscountModel();
        }
        /// <summary>
        /// Returns the unit price for an item and measure on a document date. It tries price-list
        /// rows in three channels in turn: the caller's channel, the outlet's channel, then the
        /// parent of the outlet's channel. After that it falls back to the item's own SalePrice,
        /// and finally to the salePrice passed in, which defaults to 0. Only a price-list hit
        /// records the channel on saleLine.
        /// </summary>
        public decimal GetItemPrice(DateTime DocumentDate, long itemPkId, long? measurePkId, decimal qty, decimal salePrice = 0, long itemPriceChannelPkId = 0, long customerPkId = 0, SaleLine saleLine = null)
        {
            // The channel id is cleared first, so a price that falls back to the item's SalePrice
            // or to the passed-in price leaves the line with no channel.
            if (saleLine != null) { saleLine.ItemPriceChannelPkId = null; }
            // A channel of 0 means "not given". When the caller passes none, the first and second
            // lookups use the same channel.
            if (itemPriceChannelPkId == 0) { itemPriceChannelPkId = GetItemPriceChannelPkId(GeneralConfiguration.RetailPkId); }
            var currentDate = DocumentDate.Date;
            if (ConfigModel.ItemPrices != null && ConfigModel.ItemPrices.Count > 0)
            {
                // A price row must match channel, item and measure exactly; two null measures also
                // count as a match. It must be for this customer or for no customer, be positive,
                // and be dated on or before the document date. Sorting by CustomerPkId descending
                // puts customer-specific rows ahead of general ones, and the latest PriceDate
                // breaks ties.
                var itemPrices = ConfigModel.ItemPrices.Where(a => a.PriceChannelPkId == itemPriceChannelPkId && a.ItemPkId == itemPkId && a.MeasurePkId == measurePkId && (a.CustomerPkId == customerPkId || (a.CustomerPkId ?? 0) == 0) && a.Price > 0 && a.PriceDate <= currentDate)
                    .OrderByDescending(a => a.CustomerPkId).ThenByDescending(a => a.PriceDate).ToList();
                if (itemPrices.Count > 0 && itemPrices[0].Price > 0)
                {
                    if (saleLine != null) { saleLine.ItemPriceChannelPkId = itemPriceChannelPkId; }
                    return itemPrices[0].Price;
                }

                // The second attempt always uses the outlet's own channel, whatever channel the
                // caller asked for.
                itemPriceChannelPkId = this.GetItemPriceChannelPkId(GeneralConfiguration.RetailPkId);
                if (ConfigModel.ItemPriceChannels != null && ConfigModel.ItemPriceChannels.Count > 0)
                {
                    itemPrices = ConfigModel.ItemPrices.Where(a => a.PriceChannelPkId == itemPriceChannelPkId && a.ItemPkId == itemPkId && a.MeasurePkId == measurePkId && (a.CustomerPkId == customerPkId || (a.CustomerPkId ?? 0) == 0) && a.Price > 0 && a.PriceDate <= currentDate)
                        .OrderByDescending(a => a.CustomerPkId).ThenByDescending(a => a.PriceDate).ToList();
                    if (itemPrices.Count > 0 && itemPrices[0].Price > 0)
                    {
                        if (saleLine != null) { saleLine.ItemPriceChannelPkId = itemPriceChannelPkId; }
                        return itemPrices[0].Price;
                    }

                    // Only one level of parent is followed. A grandparent channel is never
                    // searched.
                    var itemPriceChannels = ConfigModel.ItemPriceChannels.Where(a => a.PkId == itemPriceChannelPkId).ToList();
                    if (itemPriceChannels.Count(a => (a.ParentPkId ?? 0) != 0) > 0)
                    {
                        itemPriceChannelPkId = itemPriceChannels[0].ParentPkId ?? 0;
                        itemPrices = ConfigModel.ItemPrices.Where(a => a.PriceChannelPkId == itemPriceChannelPkId && a.ItemPkId == itemPkId && a.MeasurePkId == measurePkId && (a.CustomerPkId == customerPkId || (a.CustomerPkId ?? 0) == 0) && a.Price > 0 && a.PriceDate <= currentDate)
                            .OrderByDescending(a => a.CustomerPkId).ThenByDescending(a => a.PriceDate).ToList();
                        if (itemPrices.Count > 0 && itemPrices[0].Price > 0)
                        {
                            if (saleLine != null) { saleLine.ItemPriceChannelPkId = itemPriceChannelPkId; }
                            return itemPrices[0].Price;
                        }
                    }
                }
            }

            // The fallback takes the item's SalePrice only when the item is active ("Y") and that
            // price is positive.
            var itemViews = ConfigModel.ItemViews.Where(a => a.ActiveStatus == "Y" && a.PkId == itemPkId).ToList();
            if (itemViews.Count > 0 && itemViews[0].SalePrice > 0)
            {
                return itemViews[0].SalePrice;
            }

            return salePrice;
        }
        /// <summary>
        /// Returns the price channel of the given retail outlet, or 0 when the outlet is not found
        /// or has no channel.
        /// </summary>
        public long GetItemPriceChannelPkId(long retailPkId)
        {
            var retails = ConfigModel.Retails.Where(a => a.PkId == retailPkId).ToList();
            if (retails.Count > 0) { return retails[0].PriceChannelPkId ?? 0; }
            return 0;
        }
        /// <summary>
        /// Rounds a discount either to whole units, when roundMethod is 0, or to the nearest
        /// multiple of roundMethod. The amount is divided, rounded to 0 decimals and multiplied
        /// back; for example, 1234 with a roundMethod of 50 gives 24.68, which rounds to 25, giving
        /// 1250.
        /// </summary>
        decimal RoundDiscount(decimal amount, decimal roundMethod)
        {
            if (roundMethod == 0) { return ApplicationUtils.Round(amount, 0); }
            else { return ApplicationUtils.Round(amount / roundMethod, 0) * roundMethod; }
        }
        /// <summary>
        /// Item balance counts for a retail outlet via ExecQuery. The outlet id is passed in rather
        /// than read from GeneralConfiguration.
        /// </summary>
        public async Task<List<ItemResourceModel>> GetItemResource(long retailPkId)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemBalanceCountMobileNew",
                    retailPkId = retailPkId,
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemResourceModel>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Item balances for an outlet, with a fixed balanceType of "A" and a caller-supplied
        /// balanceStatus that is passed through unchanged.
        /// </summary>
        public async Task<List<ItemResourceModel>> GetItemBalance(long retailPkId, string balanceStatus)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    pocedureName = "GetItemBalanceMobileNew",
                    retailPkId = retailPkId,
                    balanceType = "A",
                    balanceStatus = balanceStatus
                });

            var result = await new ServiceProxy().PostAsync("Retail", "ExecQuery", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<DataSet>(result.Content);
                return await Task.Run(() => { return DataSetUtils.DataTableToList<ItemResourceModel>(list.Tables[0]); });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Sale headers for one document date. The DateTime is sent as a whole, and how its time
        /// part is treated is up to the server.
        /// </summary>
        public async Task<List<SaleHeader>> GetSaleHeaders(DateTime documentDate)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    documentDate = documentDate
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetSaleHeaders", param);
            if (result.Success)
            {
                return await Task.Run(() => { return JsonConvert.DeserializeObject<List<SaleHeader>>(result.Content); });
            }
            else { throw new Exception(result.Message); }
        }
        /// <summary>
        /// Asks the server to check the end quantities of the given inventory lines for the
        /// configured outlet. Nothing comes back on success, so a shortage or other failure reaches
        /// the caller only as the exception below.
        /// </summary>
        public async Task CheckItemEndQty(List<InventoryLine> inventoryLines)
        {
            var param = JsonConvert.SerializeObject(
            new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                retailPkId = GeneralConfiguration.RetailPkId,
                inventoryLines = inventoryLines
            });

            var result = await new ServiceProxy().PostAsync("Retail", "CheckItemEndQty", param);
            if (!result.Success)
            {
                throw new Exception(result.Message);
            }
        }
        /// <summary>
        /// Customer list narrowed by a filter type string that is passed to the server unchanged.
        /// </summary>
        public async Task<List<CustomerView>> GetCustomerList(string filterType)
        {
            var param = JsonConvert.SerializeObject(
                new
                {
                    connectionInfo = ApplicationController.DbConnectionInfo,
                    filterType = filterType
                });

            var result = await new ServiceProxy().PostAsync("Retail", "GetCustomerList", param);
            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<List<CustomerView>>(result.Content);
                // The list is deserialized from typed JSON, so no DataSet mapping is involved.
                return await Task.Run(() => { return list; });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }
    }
}
