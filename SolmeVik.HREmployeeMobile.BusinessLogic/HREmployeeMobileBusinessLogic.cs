/*
 * Gives the HR mobile client its employee, department, time, salary, task and document data,
 * always as async calls for a single request. Data comes by one of two paths: a named query run
 * through the inherited Query and turned into entity lists with DataSetUtils, or an anonymous
 * object serialized to JSON and posted through ServiceProxy to a controller and action, with the
 * reply deserialized from result.Content. Many calls take the employee from the static
 * ApplicationController.CurrentUser rather than a parameter. GetParentDepartments builds the
 * department-chain id list that GetDepartmentLines and GetCompanyPolicies turn into an SQL IN
 * filter. A failed post throws an Exception carrying the proxy's message.
 */
using Newtonsoft.Json;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace SolmeVik.HREmployeeMobile.BusinessLogic
{
	/// <summary>
	/// Has no fields of its own, so calls share no instance state and can be made in any order; its
	/// only state is what ApplicationController exposes statically and whatever
	/// GenericBusinessLogic supplies to GetByPkId, GetAll and Query. The one internal call chain is
	/// GetDepartmentLines and GetCompanyPolicies, which both call GetParentDepartments first.
	/// </summary>
	public class HREmployeeMobileBusinessLogic : GenericBusinessLogic
	{
		/// <summary>
		/// Returns one DepartmentLine per employee across the current user's own department and
		/// every department found above it by GetParentDepartments, further narrowed by
		/// requestType. requestType is put verbatim at the front of the GetAll filter and joined
		/// with AND, so it must itself be a complete filter expression.
		/// </summary>
		public async Task<List<DepartmentLine>> GetDepartmentLines(string requestType)
		{
			// The as-cast leaves employee null if GetByPkId returns anything that is not an
			// Employee, and DepartmentPkId.Value throws InvalidOperationException when the
			// employee has no department, so a user without a department cannot reach the query.
			var employee = await GetByPkId("Employee", ApplicationController.CurrentUser.PkId) as Employee;
			var departmentIds = await GetParentDepartments(employee.DepartmentPkId.Value);
			// Builds a quoted, comma-separated list for the IN clause; for ids 7 and 2 the first
			// pass gives '7' and the second gives '7', '2'. The list is never empty because
			// GetParentDepartments always puts the starting department first.
			string allTreesDepartments = string.Empty;
			foreach (var item in departmentIds)
			{
				if (!string.IsNullOrEmpty(allTreesDepartments))
				{
					allTreesDepartments = string.Format("{0}, '{1}'", allTreesDepartments, item);
				}
				else
				{
					allTreesDepartments = string.Format("'{0}'", item.ToString());
				}
			}
			// DepartmentPkId is cast to VARCHAR so it can be compared with the quoted string ids
			// built above.
			var list = (await GetAll("DepartmentLine", string.Format("{0} AND CAST(DepartmentPkId AS VARCHAR) IN ({1})", requestType, allTreesDepartments), "", true)).Cast<DepartmentLine>().ToList();
			// The anonymous key compares EmployeePkId, EmployeeId and EmployeeName together. Two
			// rows for one employee that reach several departments in the chain collapse to the
			// first row in GetAll order, and rows that differ in any of the three values stay
			// separate.
			var distinct = list.GroupBy(a => new { a.EmployeePkId, a.EmployeeId, a.EmployeeName }).Select(grp => grp.First()).ToList();

			// Task.Run only hands back the list that is already built, from a thread-pool thread;
			// no further work happens inside it. The same wrapper recurs through the class.
			return await Task.Run(() =>
			{
				return distinct;
			});
		}

		/// <summary>
		/// Runs the named query for the current user and returns table 0 as Department entities;
		/// the fully qualified type name avoids any clash with a Department type from the imported
		/// namespaces.
		/// </summary>
		public async Task<List<SolmeVik.HREmployeeMobile.Entity.Department>> GetDirectorDepartments()
		{
			var data = await Query("GetDirectorDepartmentListHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			// Indexing Tables[0] throws if the query returns no result set, so the query must
			// always return at least one table, even an empty one.
			var list = DataSetUtils.DataTableToList<SolmeVik.HREmployeeMobile.Entity.Department>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return list;
			});
		}

		/// <summary>
		/// Returns every row of the first result table for the current user, with no filtering or
		/// ordering added here.
		/// </summary>
		public async Task<List<ApproveLeaveVacationCount>> GetEmployeeVacationLeaveCount()
		{
			var data = await Query("GetEmployeeLeaveVacationCountHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var list = DataSetUtils.DataTableToList<ApproveLeaveVacationCount>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return list;
			});
		}

		/// <summary>
		/// Returns only the first row of table 0, or null when the table has no rows; callers must
		/// handle null. No Task.Run wrapper is used here.
		/// </summary>
		public async Task<EmployeeVacationDayWorkedYear> GetVacationDayWorkedYear()
		{
			var data = await Query("GetVacationDayWorkedYearHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var result = DataSetUtils.DataTableToList<EmployeeVacationDayWorkedYear>(data.Tables[0]).FirstOrDefault();
			return result;
		}

		/// <summary>
		/// Like GetVacationDayWorkedYear, this keeps only the first row of table 0 and yields null
		/// on an empty table.
		/// </summary>
		public async Task<EmployeeContactInfo> GetEmpoyeeContactInfo()
		{
			var data = await Query("GetEmployeeContactInfoHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var list = DataSetUtils.DataTableToList<EmployeeContactInfo>(data.Tables[0]).FirstOrDefault();
			return list;
		}

		/// <summary>
		/// The date range goes to the query unchanged, and the current user supplies the employee.
		/// </summary>
		public async Task<List<EmployeeTimeTableListModel>> GetEmployeeTimeTables(DateTime beginDate, DateTime endDate)
		{
			// Any exception from the query or the mapping is swallowed and becomes an empty list,
			// so callers cannot tell a failure apart from a range with no timetable rows.
			try
			{
				var data = await Query("GetEmployeeTimeTable", new FENVOTRODbParameter { Name = "beginDate", Value = beginDate }, new FENVOTRODbParameter { Name = "endDate", Value = endDate }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
				return DataSetUtils.DataTableToList<EmployeeTimeTableListModel>(data.Tables[0]).ToList();
			}
			catch
			{
				return new List<EmployeeTimeTableListModel>();
			}
		}

		/// <summary>
		/// First of the ServiceProxy methods. Each one serializes an anonymous object, posts it to
		/// a named controller and action, and on success deserializes result.Content into the
		/// return type.
		/// </summary>
		public async Task<OrganizationModel> GetOrganizationInfo()
		{
			// Newtonsoft writes anonymous property names exactly as declared, so the key here is
			// connInfo. Renaming or recasing a property changes the JSON the server receives, and
			// calls in this class deliberately use different casings such as employeePkId and
			// EmployeePkId.
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetOrganizationInfo", entityJson, null, false);
			// When Success is false the content is never read, and the Exception thrown below
			// carries only result.Message, so the HTTP status is not available to callers.
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<OrganizationModel>(result.Content);
				return await System.Threading.Tasks.Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Posts only the connection info to Organization/GetDepartments and expects a JSON array
		/// of DepartmentModel.
		/// </summary>
		public async Task<List<DepartmentModel>> GetDepartments()
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetDepartments", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<DepartmentModel>>(result.Content);
				return await System.Threading.Tasks.Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Posts the same connInfo-only body to Organization/GetEmployees; the result list uses the
		/// Employees type, not the Employee entity loaded with GetByPkId elsewhere in this class.
		/// </summary>
		public async Task<List<Employees>> GetEmployees()
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetEmployees", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<Employees>>(result.Content);
				return await System.Threading.Tasks.Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Posts the same connInfo-only body to Organization/GetTeams and deserializes a TeamModel
		/// list.
		/// </summary>
		public async Task<List<TeamModel>> GetTeams()
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetTeams", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<TeamModel>>(result.Content);
				return await System.Threading.Tasks.Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Posts the same connInfo-only body to Organization/GetRewardedEmployeeList; no employee
		/// id is sent, so the server alone decides which employees the list contains.
		/// </summary>
		public async Task<List<RewardedEmployeeModel>> GetRewardedEmployeeList()
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetRewardedEmployeeList", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<RewardedEmployeeModel>>(result.Content);
				return await System.Threading.Tasks.Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Named-query counterpart of the tag lists, scoped to the current user through
		/// employeePkId.
		/// </summary>
		public async Task<List<DepartmentTagModel>> GetDepartmentTagList()
		{
			var data = await Query("GetDepartmentListHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var departmentTagModels = DataSetUtils.DataTableToList<DepartmentTagModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return departmentTagModels;
			});
		}

		/// <summary>
		/// Same query pattern as GetDepartmentTagList, reading table 0 as TeamTagModel rows.
		/// </summary>
		public async Task<List<TeamTagModel>> GetTeamTagList()
		{
			var data = await Query("GetTeamTagListHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var teamTagModels = DataSetUtils.DataTableToList<TeamTagModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return teamTagModels;
			});
		}

		/// <summary>
		/// Returns company policy FileDesign rows visible to the current user: every policy with no
		/// department, plus policies bound to the user's department or to any department above it,
		/// limited to the user's organization.
		/// </summary>
		public async Task<List<FileDesign>> GetCompanyPolicies()
		{
			var employeeObj = await GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
			var employee = employeeObj as Employee;
			// Same department chain and quoted-list build as GetDepartmentLines; the as-cast and
			// .Value carry the same null and no-department behavior.
			var alldepartment = await GetParentDepartments(employee.DepartmentPkId.Value);
			string allTreesDepartments = string.Empty;
			foreach (var item in alldepartment)
			{
				if (!string.IsNullOrEmpty(allTreesDepartments))
				{
					allTreesDepartments = string.Format("{0}, '{1}'", allTreesDepartments, item);
				}
				else
				{
					allTreesDepartments = string.Format("'{0}'", item.ToString());
				}
			}
			// ISNULL maps a null DepartmentPkId to 0, so null and 0 both count as
			// organization-wide. The explicit parentheses keep the OR inside the department test,
			// which stops organization-wide policies from escaping the DesignType and
			// OrganizationPkId conditions.
			var result = await GetAll<FileDesign>(string.Format("DesignType = 'CompanyPolicyDesign' AND (ISNULL(DepartmentPkId, 0) = 0 OR ISNULL(DepartmentPkId, 0) <> 0 AND CAST(DepartmentPkId AS VARCHAR) IN ({0})) AND OrganizationPkId = {1}", allTreesDepartments, employee.OrganizationPkId), "");
			return result;
		}

		/// <summary>
		/// Returns departmentPkId followed by the PkIds of departments whose SortedOrder equals a
		/// shorter prefix of this department's SortedOrder, cutting four characters at a time. The
		/// nearest prefix comes first.
		/// </summary>
		public async Task<List<long>> GetParentDepartments(long departmentPkId)
		{
			var departmentObj = await GetByPkId("Department", departmentPkId);
			// If the lookup does not yield a Department, department is null and reading
			// SortedOrder below throws.
			var department = departmentObj as SolmeVik.HREmployeeMobile.Entity.Department;
			var departmentPkIds = new List<long>();
			departmentPkIds.Add(departmentPkId);
			// i steps 4, 8, 12 and so on up to the full length. For a 12-character SortedOrder the
			// lookups use the first 8 characters, then the first 4, then the whole string removed.
			// For a 10-character value they use 6 and then 2 characters, and the leading 2 are
			// never removed as a whole.
			for (int i = 4; i <= (department.SortedOrder.Length); i += 4)
			{
				var parentSortedOrder = department.SortedOrder.Remove(department.SortedOrder.Length - i, i);
				// One GetAll round trip per level, so a deeper department costs more queries. Only
				// the first match per prefix is taken, and a prefix with no matching department is
				// skipped rather than ending the walk.
				var parentDepartment = (await GetAll<SolmeVik.HREmployeeMobile.Entity.Department>(string.Format("SortedOrder = '{0}'", parentSortedOrder), "")).FirstOrDefault();
				if (parentDepartment != null)
				{
					departmentPkIds.Add(parentDepartment.PkId);
				}
			}
			return await Task.Run(() =>
			{
				return departmentPkIds;
			});
		}

		/// <summary>
		/// Fetches one FileDesign by its key through Organization/GetPolicyFiles, for example a
		/// policy chosen from GetCompanyPolicies.
		/// </summary>
		public async Task<FileDesign> GetPolicyFiles(long fileDesignPkId)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				fileDesignPkId = fileDesignPkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetPolicyFiles", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<FileDesign>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Returns the first row of table 0 for the current user, or null when there is none.
		/// </summary>
		public async Task<EmployeeJobModel> GetEmployeeJob()
		{
			var data = await Query("GetEmployeeJobHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var employeeJob = DataSetUtils.DataTableToList<EmployeeJobModel>(data.Tables[0]).FirstOrDefault();
			return await Task.Run(() =>
			{
				return employeeJob;
			});
		}

		/// <summary>
		/// Sends only the name under the key Name and no connection info, and returns whatever
		/// FamilyName list the service matches.
		/// </summary>
		public async Task<List<FamilyName>> GetFamilyNameByName(string name)
		{
			var entity = new
			{
				Name = name
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetFamilyNameByName", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<FamilyName>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// isDirector is passed through as a string with no checking; the named query decides what
		/// each value means. The three request-list methods below follow the same shape.
		/// </summary>
		public async Task<List<EmployeeLeave>> GetEmployeeLeaves(string isDirector)
		{
			var data = await Query("GetEmployeeLeavesHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId }, new FENVOTRODbParameter { Name = "isDirector", Value = isDirector });
			var employeeLeaveList = DataSetUtils.DataTableToList<EmployeeLeave>(data.Tables[0]).ToList();
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return employeeLeaveList;
			});
		}

		/// <summary>
		/// Same parameters as GetEmployeeLeaves, mapped to EmployeeRequest rows.
		/// </summary>
		public async Task<List<EmployeeRequest>> GetEmployeeOtherLeaveRequests(string isDirector)
		{
			var data = await Query("GetEmployeeOtherLeaveRequestsHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId }, new FENVOTRODbParameter { Name = "isDirector", Value = isDirector });
			var employeeOtherLeaveRequests = DataSetUtils.DataTableToList<EmployeeRequest>(data.Tables[0]).ToList();
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return employeeOtherLeaveRequests;
			});
		}

		/// <summary>
		/// Same parameters again, mapped to EmployeeVacation rows from table 0.
		/// </summary>
		public async Task<List<EmployeeVacation>> GetEmployeeVacationHM(string isDirector)
		{
			var data = await Query("GetEmployeeVacationHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId }, new FENVOTRODbParameter { Name = "isDirector", Value = isDirector });
			var employeeVacationList = DataSetUtils.DataTableToList<EmployeeVacation>(data.Tables[0]).ToList();
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return employeeVacationList;
			});
		}

		/// <summary>
		/// Same parameters again, mapped to EmployeeOtherRequest rows.
		/// </summary>
		public async Task<List<EmployeeOtherRequest>> GetEmployeeOtherRequests(string isDirector)
		{
			var data = await Query("GetEmployeeOtherRequestsHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId }, new FENVOTRODbParameter { Name = "isDirector", Value = isDirector });
			var employeeOtherRequests = DataSetUtils.DataTableToList<EmployeeOtherRequest>(data.Tables[0]).ToList();
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return employeeOtherRequests;
			});
		}

		/// <summary>
		/// Uses the same query as GetEmployeeTimeBalanceByKPI but keeps only the second result set,
		/// so the query must return at least two tables or Tables[1] throws.
		/// </summary>
		public async Task<List<EmployeeTimeBalanceLineModel>> GetEmployeeTimeBalance(DateTime beginDate, DateTime endDate)
		{
			var data = await Query("GetEmployeeTimeBalanceHM", new FENVOTRODbParameter { Name = "beginDate", Value = beginDate }, new FENVOTRODbParameter { Name = "endDate", Value = endDate }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var employeeTimeBalance = DataSetUtils.DataTableToList<EmployeeTimeBalanceLineModel>(data.Tables[1]).ToList();
			return await System.Threading.Tasks.Task.Run(() =>
			{
				return employeeTimeBalance;
			});
		}

		public async Task<List<EmployeeTimeAttendanceModel>> GetEmployeeTimeAttendanceData(DateTime beginDate, DateTime endDate)
		{
			var data = await Query("GetEmployeeGeneralTimeDataHM", new FENVOTRODbParameter { Name = "beginDate", Value = beginDate }, new FENVOTRODbParameter { Name = "endDate", Value = endDate }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var employeeTimeBalance = DataSetUtils.DataTableToList<EmployeeTimeAttendanceModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return employeeTimeBalance;
			});
		}

		/// <summary>
		/// Runs the time-balance query once and returns its three result sets under fixed keys.
		/// Callers look values up by these exact key strings, so renaming a key breaks them.
		/// </summary>
		public async Task<Dictionary<string, object>> GetEmployeeTimeBalanceByKPI(DateTime beginDate, DateTime endDate)
		{
			var data = await Query("GetEmployeeTimeBalanceHM", new FENVOTRODbParameter { Name = "beginDate", Value = beginDate }, new FENVOTRODbParameter { Name = "endDate", Value = endDate }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			// Tables 0 and 2 keep only their first row, which may be null; table 1 keeps all its
			// lines.
			var timeInOutData = DataSetUtils.DataTableToList<TimeTableInOutModel>(data.Tables[0]).FirstOrDefault();
			var employeeTimeBalance = DataSetUtils.DataTableToList<EmployeeTimeBalanceLineModel>(data.Tables[1]).ToList();
			var requestCount = DataSetUtils.DataTableToList<EmployeeRequestCountModel>(data.Tables[2]).FirstOrDefault();
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic.Add("InOutData", timeInOutData);
			dic.Add("TimeBalanceLines", employeeTimeBalance);
			dic.Add("RequestCounts", requestCount);
			return await Task.Run(() =>
			{
				return dic;
			});
		}

		/// <summary>
		/// The year and month go to the query unchanged, with no range check here, so invalid
		/// values reach the query as given.
		/// </summary>
		public async Task<List<EmployeeSalaryCardModel>> GetEmployeeSalary(int year, int month)
		{
			var data = await Query("GetSalaryDataHM", new FENVOTRODbParameter { Name = "year", Value = year }, new FENVOTRODbParameter { Name = "month", Value = month }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var employeeSalaryCards = new List<EmployeeSalaryCardModel>();
			// Unlike most query methods, this one checks for a missing result set and returns an
			// empty list instead of throwing.
			if (data.Tables.Count > 0)
			{
				employeeSalaryCards = DataSetUtils.DataTableToList<EmployeeSalaryCardModel>(data.Tables[0]).ToList();
			}
			return await Task.Run(() =>
			{
				return employeeSalaryCards;
			});
		}

		/// <summary>
		/// Loads asset balances for the given employee rather than the current user.
		/// </summary>
		public async Task<List<EmployeeAssetModel>> GetEmployeeAssets(long employeePkId)
		{
			var data = await Query("GetEmployeeAssetBalanceHM", new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId });
			var employeeAssets = DataSetUtils.DataTableToList<EmployeeAssetModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				// Keeps only assets with EndQty above zero. A row with 0 or a negative quantity is
				// dropped, so an asset returned to stock disappears from the list.
				return employeeAssets.Where(a => a.EndQty > 0).ToList();
			});
		}

		public async Task<List<AssetPictures>> GetAssetPictures(long assetPkId)
		{
			var entity = new
			{
				AssetPkId = assetPkId,
				employeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetAssetPictures", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<AssetPictures>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Returns the first balance row for the current user, or null when the query returns none.
		/// </summary>
		public async Task<PayRecBalance> GetPayRecBalance()
		{
			var data = await Query("GetEmployeeRecPayBalanceGeneralHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var payRecBalance = DataSetUtils.DataTableToList<PayRecBalance>(data.Tables[0]).FirstOrDefault();
			return await Task.Run(() =>
			{
				return payRecBalance;
			});
		}

		/// <summary>
		/// Loads all lines for the date range, then filters them in memory by AccountType.
		/// </summary>
		public async Task<List<EmployeePayRecLineModel>> GetEmployeePayRecLine(DateTime beginDate, DateTime endDate, bool isPayable)
		{
			var data = await Query("GetEmployeeRecPayBalanceHM", new FENVOTRODbParameter { Name = "beginDate", Value = beginDate }, new FENVOTRODbParameter { Name = "endDate", Value = endDate }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var payRecLines = DataSetUtils.DataTableToList<EmployeePayRecLineModel>(data.Tables[0]).ToList();
			// true keeps rows whose AccountType is RCV and false keeps rows with PBL; a row with
			// any other code, or a different casing, is dropped in both branches because the
			// comparison is exact.
			if (isPayable)
			{
				payRecLines = payRecLines.Where(a => a.AccountType == "RCV").ToList();
			}
			else
			{
				payRecLines = payRecLines.Where(a => a.AccountType == "PBL").ToList();
			}

			return await Task.Run(() =>
			{
				return payRecLines;
			});
		}

		/// <summary>
		/// Seminar list for the given employee, mapped from table 0.
		/// </summary>
		public async Task<List<SeminarListModel>> GetEmployeeSeminars(long employeePkId)
		{
			var data = await Query("GetSeminarListHM", new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId });
			var seminarLists = DataSetUtils.DataTableToList<SeminarListModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return seminarLists;
			});
		}

		/// <summary>
		/// Returns the seminar's document record and this employee's grade lines under two fixed
		/// keys.
		/// </summary>
		public async Task<Dictionary<string, object>> GetSeminarGradeLines(long documentPkId)
		{
			var data = await Query("GetSeminarGradeLinesHM", new FENVOTRODbParameter { Name = "documentPkId", Value = documentPkId }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			// Table 0 goes through a Newtonsoft round trip, which writes the DataTable as an array
			// of row objects and reads it back as SeminarFileDataModel, rather than through
			// DataSetUtils. Only the first row is kept, and it is null if the table is empty.
			var seminarDocuments = JsonConvert.DeserializeObject<List<SeminarFileDataModel>>(JsonConvert.SerializeObject(data.Tables[0])).FirstOrDefault();
			// The grade lines are stored exactly as DataTableToList returns them, without the
			// ToList used elsewhere.
			var employeeSeminarGradeLines = DataSetUtils.DataTableToList<EmployeeSeminarGradeLineModel>(data.Tables[1]);
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic.Add("SeminarDocument", seminarDocuments);
			dic.Add("EmployeeGradeLine", employeeSeminarGradeLines);
			return await Task.Run(() =>
			{
				return dic;
			});
		}

		/// <summary>
		/// type goes to the query next to the current user's id; the query decides which decisions
		/// it selects.
		/// </summary>
		public async Task<List<DecisionListModel>> GetDecisionLists(string type)
		{
			var data = await Query("GetDecisionListHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId }, new FENVOTRODbParameter { Name = "type", Value = type });
			var decisionLists = DataSetUtils.DataTableToList<DecisionListModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return decisionLists;
			});
		}

		/// <summary>
		/// Contract list for the current user, mapped from table 0.
		/// </summary>
		public async Task<List<ContractListModel>> GetContractLists()
		{
			var data = await Query("GetContractListHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var contractLists = DataSetUtils.DataTableToList<ContractListModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return contractLists;
			});
		}

		/// <summary>
		/// Posts to HREmployeeAPI/DownloadFile and returns the FileData the service sends back for
		/// the document key.
		/// </summary>
		public async Task<FileData> DownloadFile(long documentPkId)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				documentPkId = documentPkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "DownloadFile", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<FileData>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Asks the service to remove a file by name, for example after DownloadFile. Nothing is
		/// returned, and a failed call throws.
		/// </summary>
		public async Task DeleteDownloadedFile(string fileName)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				fileName = fileName
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "DeleteDownloadedFile", entityJson, null, false);
			if (!result.Success)
			{
				throw new Exception(result.Message);
			}
		}

		/// <summary>
		/// Posts the employee key with connInfo and returns the FileDesign for that employee's
		/// position definition.
		/// </summary>
		public async Task<FileDesign> GetPositionDefinitionFile(long employeePkId)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				employeePkId = employeePkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetPositionDefinitionFile", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<FileDesign>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// The current user's PkId is sent under the key EmployeeId. The reply is a loose
		/// dictionary whose values are whatever Newtonsoft produces for untyped JSON, so callers
		/// must convert the nested values themselves.
		/// </summary>
		public async Task<Dictionary<string, object>> GetEmployeeAnniversaries(string filterType)
		{
			var entity = new
			{
				EmployeeId = ApplicationController.CurrentUser.PkId,
				FilterType = filterType
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			// This call leaves out the final false argument that most other PostAsync calls pass,
			// so it uses the proxy's default for that argument. GetOfficialNewsHeader and
			// GetOfficialNews do the same.
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeAnniversaries", entityJson, null);
			if (!result.Success)
			{
				throw new Exception(result.Message);
			}
			var mydata = JsonConvert.DeserializeObject<Dictionary<string, object>>(result.Content);
			return await Task.Run(() =>
			{
				return mydata;
			});
		}

		/// <summary>
		/// Checks for failure before deserializing, the reverse branch order of most methods, with
		/// the same outcome.
		/// </summary>
		public async Task<List<OfficialNewsHeader>> GetOfficialNewsHeader()
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetOfficialNewsHeader", entityJson, null);
			if (!result.Success)
			{
				throw new Exception(result.Message);
			}
			var mydata = JsonConvert.DeserializeObject<List<OfficialNewsHeader>>(result.Content);
			return await Task.Run(() =>
			{
				return mydata;
			});
		}

		/// <summary>
		/// Only the document key is sent, with no connInfo, to
		/// Organization/GetOfficialNewsPictureLines, and the reply is an untyped dictionary.
		/// </summary>
		public async Task<Dictionary<string, object>> GetOfficialNews(long documentPkId)
		{
			var entity = new
			{
				documentPkId = documentPkId,
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Organization", "GetOfficialNewsPictureLines", entityJson, null);
			if (!result.Success)
			{
				throw new Exception(result.Message);
			}
			var mydata = JsonConvert.DeserializeObject<Dictionary<string, object>>(result.Content);
			return await Task.Run(() =>
			{
				return mydata;
			});
		}

		/// <summary>
		/// Expects five result sets in a fixed order: monthly, reward, official, extra-time and
		/// extra salary. Any fewer makes a Tables index throw. Each set goes under its own key.
		/// </summary>
		public async Task<Dictionary<string, object>> GetEmployeeSalaryDataHM(long employeePkId)
		{
			var data = await Query("GetEmployeeSalaryDataHM", new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId });
			var monthlySalary = DataSetUtils.DataTableToList<SalaryDashboardModel>(data.Tables[0]).ToList();
			var rewardSalary = DataSetUtils.DataTableToList<SalaryDashboardModel>(data.Tables[1]).ToList();
			var officialSalary = DataSetUtils.DataTableToList<SalaryDashboardModel>(data.Tables[2]).ToList();
			var extraTimeSalary = DataSetUtils.DataTableToList<SalaryDashboardModel>(data.Tables[3]).ToList();
			var extraSalary = DataSetUtils.DataTableToList<SalaryDashboardModel>(data.Tables[4]).ToList();
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic.Add("MonthlySalary", monthlySalary);
			dic.Add("RewardSalary", rewardSalary);
			dic.Add("OfficialSalary", officialSalary);
			dic.Add("ExtraTimeSalary", extraTimeSalary);
			dic.Add("ExtraSalary", extraSalary);
			return await Task.Run(() =>
			{
				return dic;
			});
		}

		/// <summary>
		/// dashboardId both goes to the query and selects how many result sets are read and which
		/// keys are filled. employeePkId defaults to 0 and is sent as given.
		/// </summary>
		public async Task<Dictionary<string, object>> GetEmployeeTimeBalanceData(string dashboardId, long employeePkId = 0)
		{
			var data = await Query("GetEmployeeTimeBalanceDataHM", new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId }, new FENVOTRODbParameter { Name = "dashboardId", Value = dashboardId });
			Dictionary<string, object> dic = new Dictionary<string, object>();
			if (dashboardId == "WorkedTimeDashboard")
			{
				// The Count == 0 guard covers only a query with no result sets. Any other count
				// below six makes one of these indexes throw, because each key still needs its own
				// table.
				var workedTimeData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[0]).ToList();
				var workedDayData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[1]).ToList();
				var overTimeData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[2]).ToList();
				var workOvertimeData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[3]).ToList();
				var weekendOvertimeData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[4]).ToList();
				var sumLagData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[5]).ToList();
				dic.Add("WorkedTime", workedTimeData);
				dic.Add("WorkedDay", workedDayData);
				dic.Add("OverTime", overTimeData);
				dic.Add("WorkOvertime", workOvertimeData);
				dic.Add("WeekendOvertime", weekendOvertimeData);
				dic.Add("SumLag", sumLagData);
			}
			else if (dashboardId == "FurloughDashboard")
			{
				// The furlough branch needs two result sets: table 0 goes under FurloughTime and
				// table 1 under IllTime.
				var furloughTimeData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[0]).ToList();
				var illTimeData = data.Tables.Count == 0 ? new List<TimeBalanceDashboardModel>() : DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[1]).ToList();
				dic.Add("FurloughTime", furloughTimeData);
				dic.Add("IllTime", illTimeData);
			}
			else
			{
				// Any other dashboardId falls here and reads only table 0 with no guard, so an
				// empty result set collection throws.
				var timeBalanceData = DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[0]).ToList();
				dic.Add("TimeBalanceData", timeBalanceData);
			}

			return await Task.Run(() =>
			{
				return dic;
			});
		}

		/// <summary>
		/// Table 0 of the KPI query for the given employee, in the same row shape as the
		/// time-balance dashboards.
		/// </summary>
		public async Task<List<TimeBalanceDashboardModel>> GetEmployeeKPIData(long employeePkId)
		{
			var data = await Query("GetEmployeeKPIDataHM", new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId });
			var timeBalanceDashboard = DataSetUtils.DataTableToList<TimeBalanceDashboardModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return timeBalanceDashboard;
			});
		}

		/// <summary>
		/// Sends only the current user's key and returns the service's food menu list.
		/// </summary>
		public async Task<List<FoodMenu>> GetFoodMenu()
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetFoodMenu", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<FoodMenu>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Sends the whole list in one post with connInfo; a failure throws, and no partial result
		/// is reported back.
		/// </summary>
		public async Task SaveFoodOrders(List<FoodOrder> foodOrders)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				foodOrders = foodOrders
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "SaveFoodOrders", entityJson, null, false);
			if (!result.Success)
			{
				throw new Exception(result.Message);
			}
		}

		/// <summary>
		/// Identifies the employee by the string employeeId, not by PkId as most methods in this
		/// class do.
		/// </summary>
		public async Task<List<FoodOrder>> GetEmployeeFoodOrder(string employeeId)
		{
			var entity = new
			{
				employeeId = employeeId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeFoodOrder", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<FoodOrder>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// orderDate is serialized by Newtonsoft's default ISO 8601 date handling, so any time part
		/// and DateTimeKind travel with it.
		/// </summary>
		public async Task<List<FoodOrderListModel>> GetFoodOrderList(DateTime orderDate)
		{
			var entity = new
			{
				OrderDate = orderDate
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetFoodOrderList", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<FoodOrderListModel>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Loads the Employee first because the query also needs its OrganizationPkId. If that
		/// lookup yields no Employee, employee is null and the parameter build throws.
		/// </summary>
		public async Task<List<EmployeeSupplyModel>> GetEmployeeSupplyList(long employeePkId)
		{
			var employee = await GetByPkId("Employee", employeePkId) as Employee;
			var data = await Query("GetEmployeeSupplyListHM", new FENVOTRODbParameter { Name = "organizationPkId", Value = employee.OrganizationPkId }, new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId });
			var employeeSupplies = DataSetUtils.DataTableToList<EmployeeSupplyModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return employeeSupplies;
			});
		}

		/// <summary>
		/// All four arguments go to HREmployeeAPI/GetEmployeeKPIValues unchanged, with no range
		/// check on year or month.
		/// </summary>
		public async Task<List<KPIEvaluationLine>> GetEmployeeKPIValues(int evaluationYear, int evaluationMonth, string evaluationType, long employeePkId)
		{
			var entity = new
			{
				employeePkId = employeePkId,
				evaluationYear = evaluationYear,
				evaluationMonth = evaluationMonth,
				evaluationType = evaluationType
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeKPIValues", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<KPIEvaluationLine>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Supply dashboard rows from table 0 for the given employee.
		/// </summary>
		public async Task<List<EmployeeSupplyDashboardModel>> GetEmployeeSupplyDashboardData(long employeePkId)
		{
			var data = await Query("GetEmployeeSupplyDashboardHM", new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId });
			var employeeSupplies = DataSetUtils.DataTableToList<EmployeeSupplyDashboardModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return employeeSupplies;
			});
		}

		/// <summary>
		/// All seven values, defaults included, are always sent to the query. The defaults are "Y"
		/// for isDirector, "N" for isTeam and 0 for year and both keys, so the query must treat 0
		/// in its own way.
		/// </summary>
		public async Task<List<TagModel>> GetDirectorTaskTags(string tagId, long employeePkId, string isDirector = "Y", string isTeam = "N", short year = 0, long directorEmployeePkId = 0, long teamPkId = 0)
		{
			var data = await Query("GetDirectorTaskYearAndDepartmentHM", new FENVOTRODbParameter { Name = "employeePkId", Value = employeePkId }, new FENVOTRODbParameter { Name = "tagId", Value = tagId }, new FENVOTRODbParameter { Name = "isDirector", Value = isDirector }, new FENVOTRODbParameter { Name = "isTeam", Value = isTeam }, new FENVOTRODbParameter { Name = "year", Value = year }, new FENVOTRODbParameter { Name = "directorEmployeePkId", Value = directorEmployeePkId }, new FENVOTRODbParameter { Name = "teamPkId", Value = teamPkId });
			var tagModels = DataSetUtils.DataTableToList<TagModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return tagModels;
			});
		}

		/// <summary>
		/// Sends listId, the department, the year and the current user's key; the service decides
		/// which tasks come back.
		/// </summary>
		public async Task<List<DirectorTaskModel>> GetDirectorTasks(string listId, long departmentPkId, short year)
		{
			var entity = new
			{
				ListId = listId,
				employeePkId = ApplicationController.CurrentUser.PkId,
				departmentPkId = departmentPkId,
				year = year
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetDirectorTasks", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<DirectorTaskModel>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Unlike GetDirectorTasks, both employee keys come from the caller and nothing is taken
		/// from the current user.
		/// </summary>
		public async Task<List<DirectorTask>> GetEmployeeTasks(short year, string taskStatus, string isDirector, long employeePkId, long directorEmployeePkId)
		{
			var entity = new
			{
				DirectorEmployeePkId = directorEmployeePkId,
				EmployeePkId = employeePkId,
				TaskStatus = taskStatus,
				IsDirector = isDirector,
				Year = year
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeTasks", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<DirectorTask>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Same shape as GetEmployeeTasks, but sends PropertyPkId in place of EmployeePkId and
		/// posts to the GetTeamTasks action.
		/// </summary>
		public async Task<List<DirectorTask>> GetTeamTasks(short year, string taskStatus, string isDirector, long propertyPkId, long directorEmployeePkId)
		{
			var entity = new
			{
				DirectorEmployeePkId = directorEmployeePkId,
				PropertyPkId = propertyPkId,
				TaskStatus = taskStatus,
				IsDirector = isDirector,
				Year = year
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetTeamTasks", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<DirectorTask>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Reward list for the given employee from HREmployeeAPI/GetEmployeeRewards.
		/// </summary>
		public async Task<List<EmployeeReward>> GetEmployeeRewards(long employeePkId)
		{
			var entity = new
			{
				employeePkId = employeePkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeRewards", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<EmployeeReward>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Lists the multi-rater documents for the current user; GetMultiRaterEmployees and
		/// GetEmployeeMultiRaterPropertyValues then take one of their document keys.
		/// </summary>
		public async Task<List<MultiRaterEvaluationHeader>> GetMultiRaterDocumentList()
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetMultiRaterDocumentList", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<MultiRaterEvaluationHeader>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Sends the current user's key with documentPkId and returns the evaluation lines for that
		/// document.
		/// </summary>
		public async Task<List<MultiRaterEvaluationLine>> GetMultiRaterEmployees(long documentPkId)
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId,
				documentPkId = documentPkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetMultiRaterEmployees", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<MultiRaterEvaluationLine>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Only the template key is sent, so the result does not depend on the current user.
		/// </summary>
		public async Task<List<MultiRaterProperty>> GetMultiRaterProperties(long templatePkId)
		{
			var entity = new
			{
				templatePkId = templatePkId,
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetMultiRaterProperties", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<MultiRaterProperty>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Document name list for the current user from HREmployeeAPI.
		/// </summary>
		public async Task<List<MultiRaterDocumentNameListModel>> GetMultiRaterDocumentNames()
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetMultiRaterDocumentNames", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<MultiRaterDocumentNameListModel>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Returns MultiRaterProperty values for this user and document, the same type
		/// GetMultiRaterProperties returns for a template.
		/// </summary>
		public async Task<List<MultiRaterProperty>> GetEmployeeMultiRaterPropertyValues(long documentPkId)
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId,
				documentPkId = documentPkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeMultiRaterPropertyValues", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<MultiRaterProperty>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Posts to the Account controller rather than HREmployeeAPI or Organization, and returns
		/// result.Content as the raw string, without deserializing it.
		/// </summary>
		public async Task<string> ResetUserPassword(string userId)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				userId = userId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("Account", "ResetUserPassword", entityJson, null, false);
			if (result.Success)
			{
				return await Task.Run(() =>
				{
					return result.Content;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Sends the employee key, wishlist type and year as given and returns the matching
		/// Wishlist documents.
		/// </summary>
		public async Task<List<Wishlist>> GetWishlistDocumentList(int year, string wishlistType, long employeePkId)
		{
			var entity = new
			{
				EmployeePkId = employeePkId,
				WishlistType = wishlistType,
				Year = year
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetWishlistDocumentList", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<Wishlist>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Evaluation list for the given employee from HREmployeeAPI.
		/// </summary>
		public async Task<List<StatisticEvaluationListModel>> GetStatisticEvaluationList(long employeePkId)
		{
			var entity = new
			{
				employeePkId = employeePkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetStatisticEvaluationList", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<StatisticEvaluationListModel>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// departmentPkIds is a single string passed through unchanged, so its format must match
		/// what the service expects. The current user's key is added to the body as EmployeePkId.
		/// </summary>
		public async Task<List<EmployeeWorkPlanModel>> GetEmployeeWorkPlanByDirector(string listId, string departmentPkIds, DateTime beginDate, DateTime endDate, string workPlanType)
		{
			var entity = new
			{
				ListId = listId,
				DepartmentPkIds = departmentPkIds,
				BeginDate = beginDate,
				EndDate = endDate,
				WorkPlanType = workPlanType,
				EmployeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeWorkPlanByDirector", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<EmployeeWorkPlanModel>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Returns the lines of one work plan, identified by the PlanPkId in the posted body.
		/// </summary>
		public async Task<List<EmployeeWorkPlanLine>> GetEmployeeWorkPlanLines(long planPkId)
		{
			var entity = new
			{
				PlanPkId = planPkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeWorkPlanLines", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<EmployeeWorkPlanLine>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Sends one notification request for the whole employee list, with both platform links.
		/// Nothing is returned, and a failed call throws.
		/// </summary>
		public async Task SendNotification(List<long> employeePkIds, string title, string body, string iOSLink, string androidLink)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				employeePkIds = employeePkIds,
				title = title,
				body = body,
				iOSLink = iOSLink,
				androidLink = androidLink
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "SendNotification", entityJson, null, false);
			if (!result.Success)
			{
				throw new Exception(result.Message);
			}
		}

		/// <summary>
		/// Like GetEmployeeTimeTables, this returns an empty list on any exception, so a failure
		/// and an empty timetable look the same to callers.
		/// </summary>
		public async Task<List<EmployeeTimeTableModel>> GetEmployeeTimeTable()
		{
			try
			{
				var data = await Query("GetEmployeeTimeTableHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
				return DataSetUtils.DataTableToList<EmployeeTimeTableModel>(data.Tables[0]).ToList();
			}
			catch
			{
				return new List<EmployeeTimeTableModel>();
			}
		}

		/// <summary>
		/// Writes an in/out record through a named query. locationPkId defaults to 0 and is always
		/// sent.
		/// </summary>
		public async Task<string> SaveEmployeeInOutData(int inOutMode, string registerType, string isWorkDay, long locationPkId = 0)
		{
			var data = await Query("SaveEmployeeInOutDataHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId }, new FENVOTRODbParameter { Name = "inOutMode", Value = inOutMode }, new FENVOTRODbParameter { Name = "isWorkDay", Value = isWorkDay }, new FENVOTRODbParameter { Name = "registerType", Value = registerType }, new FENVOTRODbParameter { Name = "locationPkId", Value = locationPkId });
			// The result is the first cell of the first row as a string. An empty result set makes
			// Rows[0] throw, and a DBNull cell yields the empty string from ToString.
			return data.Tables[0].Rows[0][0].ToString();
		}

		/// <summary>
		/// Career development entries for the given employee from HREmployeeAPI.
		/// </summary>
		public async Task<List<EmployeeCareerDevelopmentModel>> GetEmployeeCareerDevelopment(long employeePkId)
		{
			var entity = new
			{
				employeePkId = employeePkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeCareerDevelopment", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<EmployeeCareerDevelopmentModel>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Punishment list for the current user; each entry's key can then be passed to
		/// DownloadPunishmentFile.
		/// </summary>
		public async Task<List<EmployeePunishment>> GetEmployeePunishmentList()
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeePunishmentList", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<EmployeePunishment>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Same shape as DownloadFile, but keyed by pkId and posted to the DownloadPunishmentFile
		/// action.
		/// </summary>
		public async Task<FileData> DownloadPunishmentFile(long pkId)
		{
			var entity = new
			{
				connInfo = ApplicationController.DbConnectionInfo,
				pkId = pkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "DownloadPunishmentFile", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<FileData>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Communication list for the current user from HREmployeeAPI.
		/// </summary>
		public async Task<List<EmployeeCommunication>> GetEmployeeCommunications()
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeCommunications", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<EmployeeCommunication>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Returns a single EmployeeInfoModel for the current user, not a list.
		/// </summary>
		public async Task<EmployeeInfoModel> GetEmployeeInfo()
		{
			var entity = new
			{
				employeePkId = ApplicationController.CurrentUser.PkId
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeInfo", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<EmployeeInfoModel>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Unlike GetEmployeeWorkPlanByDirector, no user key is sent, so the departments string and
		/// the dates alone decide the report rows.
		/// </summary>
		public async Task<List<DirectorDailyReportModel>> GetEmployeeDailyReportByDirector(string departmentPkIds, DateTime beginDate, DateTime endDate)
		{
			var entity = new
			{
				DepartmentPkIds = departmentPkIds,
				BeginDate = beginDate,
				EndDate = endDate
			};
			string entityJson = JsonConvert.SerializeObject(entity);
			var httpClient = new ServiceProxy();
			var result = await httpClient.PostAsync("HREmployeeAPI", "GetEmployeeDailyReportByDirector", entityJson, null, false);
			if (result.Success)
			{
				var mydata = JsonConvert.DeserializeObject<List<DirectorDailyReportModel>>(result.Content);
				return await Task.Run(() =>
				{
					return mydata;
				});
			}
			throw new Exception(result.Message);
		}

		/// <summary>
		/// Video file rows for the current user, mapped from table 0.
		/// </summary>
		public async Task<List<VideoFileView>> GetVideoFiles()
		{
			var data = await Query("GetVideoFileDataHM", new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var result = DataSetUtils.DataTableToList<VideoFileView>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return result;
			});
		}

		/// <summary>
		/// Meeting rows for the current user inside the given date range.
		/// </summary>
		public async Task<List<MeetingListModel>> GetEmployeeMeetingList(DateTime beginDate, DateTime endDate)
		{
			var data = await Query("GetEmployeeMeetingListHM", new FENVOTRODbParameter { Name = "beginDate", Value = beginDate }, new FENVOTRODbParameter { Name = "endDate", Value = endDate }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			var result = DataSetUtils.DataTableToList<MeetingListModel>(data.Tables[0]).ToList();
			return await Task.Run(() =>
			{
				return result;
			});
		}

		/// <summary>
		/// Like SaveEmployeeInOutData, the answer is the first cell of the first row as a string,
		/// and the call throws when no row comes back.
		/// </summary>
		public async Task<string> VerifyEmployeeTimeBalance(DateTime beginDate, DateTime endDate)
		{
			var data = await Query("VerifyEmployeeTimeBalanceHM", new FENVOTRODbParameter { Name = "beginDate", Value = beginDate }, new FENVOTRODbParameter { Name = "endDate", Value = endDate }, new FENVOTRODbParameter { Name = "employeePkId", Value = ApplicationController.CurrentUser.PkId });
			return data.Tables[0].Rows[0][0].ToString();
		}
	}
}
