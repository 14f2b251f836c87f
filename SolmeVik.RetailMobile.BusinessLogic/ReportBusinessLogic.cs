/*
 * Report queries for the retail screens; both map the rows of the first result table to
 * SaleReportModel. GetSaleReport posts its filters as JSON to the Retail controller's generic
 * ExecQuery action and throws with the server message on failure. GetInventoryBalanceReport builds
 * named database parameters and runs them through the inherited Query method. Both send the
 * current user's key, and the sale report also sends GeneralConfiguration.RetailPkId, so those
 * must be set before calling.
 */
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace SolmeVik.RetailMobile.BusinessLogic
{
    public class ReportBusinessLogic : GenericBusinessLogic
    {
        #region Functions

        public async Task<List<SaleReportModel>> GetSaleReport(DateTime beginDate, DateTime endDate, long? warehousePkId, long? customerPkId, long? brandPkId, long? itemCategoryPkId, long? itemGroupPkId, long? itemPkId, string reportType)
        {
            // Null filter ids are serialized as JSON null, and reportType is passed through as
            // given.
            var param = JsonConvert.SerializeObject(new
            {
                dbConnectionInfo = ApplicationController.DbConnectionInfo,
                queryName = "GetSaleReportMobile",
                reportType = reportType,
                beginDate = beginDate,
                endDate = endDate,
                retailPkId = GeneralConfiguration.RetailPkId,
                warehousePkId = warehousePkId,
                customerPkId = customerPkId,
                brandPkId = brandPkId,
                itemCategoryPkId = itemCategoryPkId,
                itemGroupPkId = itemGroupPkId,
                itemPkId = itemPkId,
                userPkId = ApplicationController.CurrentUser.PkId
            });
            ServiceProxy serviceProxy = new ServiceProxy();
            var response = await serviceProxy.PostAsync("Retail", "ExecQuery", param);
            if (response.Success)
            {
                DataSet res = JsonConvert.DeserializeObject<DataSet>(response.Content);
                return await Task.Run(() =>
                {
                    // Only Tables[0] is mapped; a result with no tables makes this index throw.
                    return DataSetUtils.DataTableToList<SaleReportModel>(res.Tables[0]);
                });
            }

            throw new Exception(response.Message);
        }

        public async Task<List<SaleReportModel>> GetInventoryBalanceReport(DateTime beginDate, DateTime endDate, long? warehousePkId, long? customerPkId, long? brandPkId, long? itemCategoryPkId, long? itemGroupPkId, long? itemPkId)
        {
            // Each optional id becomes its decimal string when greater than 0, and an empty string
            // otherwise; a null id compares as not greater than 0. For example, warehousePkId 42
            // gives "42", while null or 0 gives "". Only itemGroupPkId is passed as the raw
            // nullable value, and customerPkId is sent under vendorPkIds.
            List<FENVOTRODbParameter> parameters = new List<FENVOTRODbParameter>
            {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "departmentPkIds", Value = string.Empty },
                new FENVOTRODbParameter { Name = "warehousePkIds", Value = (warehousePkId > 0) ? warehousePkId + string.Empty : string.Empty },
                new FENVOTRODbParameter { Name = "itemGroupPkId", Value = itemGroupPkId },
                new FENVOTRODbParameter { Name = "itemPkIds", Value = (itemPkId > 0) ? itemPkId + string.Empty : string.Empty },
                new FENVOTRODbParameter { Name = "brandPkIds", Value = (brandPkId > 0) ? brandPkId + string.Empty : string.Empty },
                new FENVOTRODbParameter { Name = "vendorPkIds", Value = (customerPkId > 0) ? customerPkId + string.Empty : string.Empty },
                new FENVOTRODbParameter { Name = "priceType", Value = "C" },
                new FENVOTRODbParameter { Name = "departmentType", Value = "A" },
                new FENVOTRODbParameter { Name = "itemCategoryPkIds", Value = (itemCategoryPkId > 0) ? itemCategoryPkId + string.Empty : string.Empty },
                new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId }
            };
            // The first result table is mapped directly, with no response status check here,
            // unlike GetSaleReport.
            DataSet ds = await Query("GetInventoryBalanceReport", parameters.ToArray());
            return DataSetUtils.DataTableToList<SaleReportModel>(ds.Tables[0]);
        }

        #endregion Functions
    }
}
