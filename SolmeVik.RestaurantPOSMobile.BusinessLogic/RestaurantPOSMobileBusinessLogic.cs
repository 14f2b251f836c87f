/*
 * Client-side order, table and printing logic for a mobile restaurant point of sale. Most methods
 * serialize an anonymous request holding ApplicationController.DbConnectionInfo and the current
 * user to JSON, post it to an action of the "RestaurantPOS" service through ServiceProxy, and on
 * success deserialize result.Content; on failure they throw an Exception carrying the server's
 * message. ChangeTable, CheckOrder, LockTable and ChangeWaiter instead read and write entities
 * through the inherited GetAll, Insert and Update, using filter strings built by concatenation.
 * RefreshCashierInfo writes the cashier date and status into the shared
 * GeneralConfiguration.ConfigModel, and GetNextDocumentNumber reads that date, so a refresh should
 * come first when the date may have changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RestaurantPOS;
using SolmeVik.RestaurantPOSMobile.Entity;
using SolmeVik.RestaurantPOSMobile.Entity.Business;
using SolmeVik.RestaurantPOSMobile.Entity.BusinessModel;

namespace SolmeVik.RestaurantPOSMobile.BusinessLogic
{
    public class RestaurantPOSMobileBusinessLogic : GenericBusinessLogic
    {
        /// <summary>
        /// Returns the whole ConfigModel for the current user; the caller decides where to keep it,
        /// as nothing here stores it.
        /// </summary>
        public async Task<ConfigModel> GetPOSData()
        {
            var data = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                UserPkId = ApplicationController.CurrentUser.PkId
            });

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "GetPOSData", data);

            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<ConfigModel>(result.Content);
                return await Task.Run(() =>
                {
                    return list;
                });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// Asks the service for new-order data but returns only its DocumentNumber, so the number
        /// depends on the CashierDocumentDate currently held in GeneralConfiguration.ConfigModel.
        /// </summary>
        public async Task<string> GetNextDocumentNumber()
        {
            var data = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                CashierDocumentDate = GeneralConfiguration.ConfigModel.CashierDocumentDate,
                CurrentUser = ApplicationController.CurrentUser
            });

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "GetNewOrderData", data);

            if (result.Success)
            {
                var order = JsonConvert.DeserializeObject<OrderModel>(result.Content);
                return order.DocumentNumber;
            }
            else
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// Copies only CashierDocumentDate and CashierStatus from the reply into the shared
        /// ConfigModel; all other fields of the reply are dropped. RestaurantPOSUtils.AllowSaveBill
        /// calls this before checking the cashier status.
        /// </summary>
        public async Task RefreshCashierInfo()
        {
            var data = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                UserPkId = ApplicationController.CurrentUser.PkId
            });

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "GetCashierInfo", data);

            if (result.Success)
            {
                var cashierInfo = JsonConvert.DeserializeObject<ConfigModel>(result.Content);

                GeneralConfiguration.ConfigModel.CashierDocumentDate = cashierInfo.CashierDocumentDate;
                GeneralConfiguration.ConfigModel.CashierStatus = cashierInfo.CashierStatus;
            }
            else
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// showAllList is passed through unchanged to the GetOrder action, which decides how it
        /// narrows the list.
        /// </summary>
        public async Task<List<OrderHeader>> GetOrderList(bool showAllList)
        {
            var data = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                CurrentUser = ApplicationController.CurrentUser,
                ShowAllList = showAllList

            });

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "GetOrder", data);

            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<List<OrderHeader>>(result.Content);
                return await Task.Run(() =>
                {
                    return list;
                });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// Expects the keys "SaleHeader", "SaleLine", "Deleted" and "SaleDeletedLine"; a missing
        /// key makes the dictionary indexer throw KeyNotFoundException before anything is sent.
        /// </summary>
        public async Task SaveOrder(Dictionary<string, object> models)
        {
            var saleLines = new List<SaleLine>();
            // If "SaleLine" is not a List<SaleLine>, the as-cast yields null and AddRange throws
            // ArgumentNullException.
            saleLines.AddRange((models["SaleLine"] as List<SaleLine>));
            // Deleted sale lines are sent in the same list as the live ones, and items of other
            // types are dropped. Example: 3 live lines plus a Deleted list of 2 SaleLine objects
            // and 1 other object gives 5 lines.
            saleLines.AddRange((models["Deleted"] as List<object>).Where(a => a is SaleLine).Cast<SaleLine>().ToList());

            var logList = models["SaleDeletedLine"] as List<SaleDeletedLine>;

            // The header is passed as stored under "SaleHeader" without a cast, so its runtime
            // type decides which properties Json.NET writes.
            var data = JsonConvert.SerializeObject(
                new
                {
                    DbConnectionInfo = ApplicationController.DbConnectionInfo,
                    CurrentUser = ApplicationController.CurrentUser,
                    OrderHeader = models["SaleHeader"],
                    SaleLine = saleLines,
                    SaleDeletedLine = logList
                }
            );

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "SaveOrder", data);

            if (!result.Success)
            {
                throw new System.Exception(result.Message);
            }
        }

        /// <summary>
        /// Removal is carried out by the DelOrder service action; the only result is success or an
        /// exception.
        /// </summary>
        public async Task DelOrder(long documentPkId)
        {
            var data = JsonConvert.SerializeObject(
                new
                {
                    DbConnectionInfo = ApplicationController.DbConnectionInfo,
                    CurrentUser = ApplicationController.CurrentUser,
                    DocumentPkId = documentPkId
                }
            );

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "DelOrder", data);

            if (!result.Success)
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// Unlike the list methods, an unsuccessful reply throws before deserialization is
        /// attempted.
        /// </summary>
        public async Task<OrderModel> GetOrderDocument(long documentPkId)
        {
            var data = JsonConvert.SerializeObject(
                new
                {
                    DbConnectionInfo = ApplicationController.DbConnectionInfo,
                    CurrentUser = ApplicationController.CurrentUser,
                    DocumentPkId = documentPkId
                }
            );

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "GetOrderDocument", data);

            if (!result.Success)
            {
                throw new System.Exception(result.Message);
            }

            return JsonConvert.DeserializeObject<OrderModel>(result.Content);
        }

        public async Task<List<OrderTable>> GetTableOrder()
        {
            var data = JsonConvert.SerializeObject(
                new
                {
                    DbConnectionInfo = ApplicationController.DbConnectionInfo,
                    CurrentUser = ApplicationController.CurrentUser
                }
            );

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "GetTableOrder", data);

            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<List<OrderTable>>(result.Content);
                return await Task.Run(() =>
                {
                    return list;
                });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }

        public async Task<List<PrinterConfig>> GetPrinterConfig(long documentPkId)
        {
            var data = JsonConvert.SerializeObject(
                new
                {
                    DbConnectionInfo = ApplicationController.DbConnectionInfo,
                    CurrentUser = ApplicationController.CurrentUser,
                    DocumentPkId = documentPkId
                }
            );

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "GetPrinterConfig", data);

            if (result.Success)
            {
                var list = JsonConvert.DeserializeObject<List<PrinterConfig>>(result.Content);
                return await Task.Run(() =>
                {
                    return list;
                });
            }
            else
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// The Language field carries a fixed text literal rather than a language code.
        /// </summary>
        public async Task PrintOrder(long documentPkId)
        {
            var data = JsonConvert.SerializeObject(
                new
                {
                    DbConnectionInfo = ApplicationController.DbConnectionInfo,
                    CurrentUser = ApplicationController.CurrentUser,
                    Language = "Төлбөрийн мэдээлэл",
                    DocumentPkId = documentPkId
                }
            );

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "PrintOrder", data);

            if (!result.Success)
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// The PrinterPkId of printerConfig goes out under the PrinterConfig key and its
        /// PrinterName under the Language key, with PrintEndOfDay set to false.
        /// </summary>
        public async Task PrintToOther(long documentPkId, PrinterConfig printerConfig)
        {
            var data = JsonConvert.SerializeObject(
                new
                {
                    DbConnectionInfo = ApplicationController.DbConnectionInfo,
                    CurrentUser = ApplicationController.CurrentUser,
                    PrinterConfig = printerConfig.PrinterPkId,
                    PrintEndOfDay = false,
                    Language = printerConfig.PrinterName,
                    DocumentPkId = documentPkId
                }
            );

            var result = await new ServiceProxy().PostAsync("RestaurantPOS", "PrintToOther", data);

            if (!result.Success)
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// Moves an order to another table and hall. It returns false when no OrderHeader matches
        /// documentPkId, and only the first match is changed.
        /// </summary>
        public async Task<bool> ChangeTable(long documentPkId, TableView table)
        {
            var orders = await GetAll<OrderHeader>("DocumentPkId=" + documentPkId, "");
            var result = false;

            if (orders.Count > 0)
            {
                orders[0].DocumentPkId = documentPkId;
                orders[0].TableId = table.Id;
                orders[0].TableName = table.Name;
                orders[0].TablePkId = table.PkId;
                // A table without a hall gets HallPkId 0.
                orders[0].HallPkId = table.HallPkId ?? 0;
                orders[0].HallName = table.HallName;
                // Marking the entity MODIFIED comes before Update so that the generic layer treats
                // it as an existing row.
                orders[0].Status = EntityStatus.MODIFIED;

                await Update("OrderHeader", orders[0]);
                result = true;
            }

            return await Task.Run(() =>
            {
                return result;
            });
        }

        /// <summary>
        /// Returns an empty string when the order may be saved, otherwise a message. A documentPkId
        /// of 0 counts as a new order and is always accepted.
        /// </summary>
        public async Task<string> CheckOrder(long documentPkId, DateTime? lastmodifiedDate = null)
        {
            string orderException = string.Empty;

            if (documentPkId == 0)
            {
                orderException = "";
            }
            else
            {
                var orderHeader = (await GetAll<OrderHeader>("DocumentPkId =" + documentPkId, "")).FirstOrDefault();

                if (orderHeader == null)
                {
                    // A header found only in LogOrderHeader means the order was removed, and the
                    // first message is returned.
                    var removeOrder = (await GetAll<LogOrderHeader>("DocumentPkId =" + documentPkId, "")).FirstOrDefault();
                    if (removeOrder != null)
                    {
                        orderException = "Устгасан захиалга байна!";
                    }
                }

                // Orders with OrderStatus "D" cannot change status; this message overwrites any
                // earlier one.
                if (orderHeader != null && !string.IsNullOrEmpty(orderHeader.OrderStatus) && orderHeader.OrderStatus == "D")
                {
                    orderException = "Биелсэн захиалгын төлөв өөрчлөх боломжгүй!";
                }

                if (orderHeader != null)
                {
                    // This check runs last, so the staleness message wins over the status message.
                    // When lastmodifiedDate is null, the lifted comparison is false and no
                    // staleness is reported.
                    if (orderHeader.ModifiedDate > lastmodifiedDate)
                    {
                        orderException = "Захиалгын мэдээлэл өөрчлөгдөсөн тул хадгалах боломжгүй!";
                    }
                }
            }

            return await Task.Run(() =>
            {
                return orderException;
            });
        }

        /// <summary>
        /// Sets the table's stored ActiveStatus to the opposite of table.ActiveStatus. It inserts a
        /// TableStatus row when none exists for TablePkId and otherwise updates the first one
        /// found. It returns true whenever it finishes without an exception.
        /// </summary>
        public async Task<bool> LockTable(TableView table)
        {
            var tableStatus = (await GetAll<TableStatus>("TablePkId=" + table.PkId, "")).FirstOrDefault();
            var result = false;

            if (tableStatus == null)
            {
                tableStatus = new TableStatus()
                {
                    Status = EntityStatus.ADDED,
                    TablePkId = table.PkId,
                    ActiveStatus = (table.ActiveStatus == EntityValue.YES) ? EntityValue.NO : EntityValue.YES
                };
                await Insert("TableStatus", tableStatus);
                result = true;
            }
            else
            {
                tableStatus.Status = EntityStatus.MODIFIED;
                tableStatus.ActiveStatus = (table.ActiveStatus == EntityValue.YES) ? EntityValue.NO : EntityValue.YES;

                await Update("TableStatus", tableStatus);
                result = true;
            }

            return await Task.Run(() =>
            {
                return result;
            });
        }

        /// <summary>
        /// Reassigns the order's waiter from the given user view. It returns false when no
        /// OrderHeader matches, and only the first match is updated.
        /// </summary>
        public async Task<bool> ChangeWaiter(long documentPkId, RestaurantUserView user)
        {
            var orders = await GetAll<OrderHeader>("DocumentPkId=" + documentPkId, "");
            var result = false;

            if (orders.Count > 0)
            {
                orders[0].DocumentPkId = documentPkId;
                orders[0].WaiterPkId = user.PkId;
                orders[0].WaiterId = user.Id;
                orders[0].WaiterName = user.Name;
                orders[0].Status = EntityStatus.MODIFIED;

                await Update("OrderHeader", orders[0]);
                result = true;
            }

            return await Task.Run(() =>
            {
                return result;
            });
        }
    }
}
