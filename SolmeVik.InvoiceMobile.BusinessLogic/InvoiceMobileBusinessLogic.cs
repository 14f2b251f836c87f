/*
 * Client-side gateway that an invoicing mobile app uses to reach a remote service and a query
 * layer. Most methods serialize an anonymous object to JSON, post it through a new ServiceProxy to
 * the "Invoice" controller (or "Document" in one case), and turn an unsuccessful GenericResponse
 * into an Exception carrying the server's Message. The list and chart methods instead build
 * FENVOTRODbParameter arrays, run a named query through the inherited Query method, and map one
 * table of the returned DataSet into typed models. Many methods read the static
 * InvoiceUtils.CurrentOrganization, so a signed-in organization has to be set before they are
 * called. Only ChangePasswordDialog and the two payment-status methods check it for null first.
 */
using System;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using Newtonsoft.Json;
using Google.Apis.Auth;
using System.Collections.Generic;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.BusinessLogic;
using System.Dynamic;
using System.Threading.Tasks;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Common.Model;
using Newtonsoft.Json.Linq;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    /// <summary>
    /// Groups the remote calls as instance methods, yet keeps no per-instance state: every call
    /// reads the shared static context in ApplicationController and InvoiceUtils, so any instance
    /// gives the same results.
    /// </summary>
    public class InvoiceMobileBusinessLogic : GenericBusinessLogic
    {
        /// <summary>
        /// Static, so a value assigned through one instance is seen by every instance and every
        /// thread for the life of the process. Nothing in this class reads or writes it.
        /// </summary>
        public static UserDefaultConfigModel CurrentUserDetailConfig { get; set; }

        /// <summary>
        /// Fetches one entity by primary key and deserializes the response content straight into T.
        /// The server only learns the type from typeof(T).Name, the simple name without namespace.
        /// For example, T = Organization sends "Organization", while a generic T such as
        /// List&lt;X&gt; would send "List`1".
        /// </summary>
        public async Task<T> GetById<T>(string id)
        {
            // Every payload in this class except RefreshMobileContent carries
            // ApplicationController.DbConnectionInfo, so the server is told which database to use
            // on each call rather than keeping it per session.
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                ObjectType = typeof(T).Name,
                ObjectPkId = id
            });

            // nameof(GetById) makes the posted action name "GetById". Renaming this method
            // therefore also changes the server endpoint it calls, and the same holds for every
            // other nameof call in this class.
            GenericResponse mobileResponse = await new ServiceProxy().PostAsync("Invoice", nameof(GetById), paramToPost);
            if (!mobileResponse.Success)
            {
                throw new Exception(mobileResponse.Message);
            }
            // If Content is the JSON literal null, Newtonsoft returns default(T), which is null
            // for a reference type, instead of throwing.
            T result = JsonConvert.DeserializeObject<T>(mobileResponse.Content);

            // The value is already computed here; Task.Run only hands it back from a thread-pool
            // task, so callers receive the same object.
            return await Task.Run(() => { return result; });
        }

        #region Setting

        /// <summary>
        /// Rebuilds the organization record from the arguments and posts it as a whole. PkId,
        /// UserPkId, ModifiedBy and ModifiedDate are copied from the cached
        /// InvoiceUtils.CurrentOrganization, so that property must be non-null or a
        /// NullReferenceException is thrown before anything is sent.
        /// </summary>
        public async Task UpdateUser(string registryNumber, string name, string email, string mobile, string address, bool isVatPayer, byte[] imgStamp, byte[] imgLogo)
        {
            Organization model = new Organization
            {
                PkId = InvoiceUtils.CurrentOrganization.PkId,
                RegistryNumber = registryNumber,
                Name = name,
                Email = email,
                Mobile = mobile,
                Address = address,
                FinancialStamp = imgStamp,
                Logo = imgLogo,
                IsVatPayer = isVatPayer ? EntityValue.YES : EntityValue.NO,
                UserPkId = InvoiceUtils.CurrentOrganization.UserPkId,
                ModifiedBy = InvoiceUtils.CurrentOrganization.ModifiedBy,
                ModifiedDate = InvoiceUtils.CurrentOrganization.ModifiedDate
            };

            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                Organization = model,
            });

            // Only Success is checked. The cached InvoiceUtils.CurrentOrganization is not updated
            // with the new values here, so code that shows them has to reload the organization
            // itself.
            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(UpdateUser), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }

        /// <summary>
        /// Asks the server to reset the password of the user with this primary key. No result is
        /// returned, only an exception on failure.
        /// </summary>
        public async Task ResetUserPassword(string userId)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                UserPkId = userId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(ResetUserPassword), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }

        /// <summary>
        /// Reads the highest customer identifier as a raw string. When the server succeeds but
        /// sends null or an empty string, the method falls back to the eight-character "00000001".
        /// </summary>
        public async Task<string> GetCustomerMaxId()
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(GetCustomerMaxId), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
            string response = serviceResponse.Content;
            // Only a missing or empty value triggers the fallback. A whitespace-only string such
            // as " " is returned unchanged.
            if (string.IsNullOrEmpty(response))
            {
                response = "00000001";
            }

            return await Task.Run(() => { return response; });
        }

        #endregion Setting

        #region Login

        /// <summary>
        /// Unlike most methods here, this one does not throw when Success is false. The whole
        /// GenericResponse goes back to the caller, who must read Success and Message to learn
        /// whether the phone number exists.
        /// </summary>
        public async Task<GenericResponse> CheckExistsPhone(string phoneNumber)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PhoneNumber = phoneNumber
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(CheckExistsPhone), paramToPost);
            var response = serviceResponse;

            return await Task.Run(() => { return response; });
        }

        /// <summary>
        /// Posts the old and new passwords together with a caller-supplied passwordType string, all
        /// keyed by phone number. The server decides whether the old password matches and reports a
        /// mismatch through Success and Message, which surfaces here as an exception.
        /// </summary>
        public async Task ChangePassword(string phoneNumber, string oldPassword, string password, string passwordType)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PhoneNumber = phoneNumber,
                OldPassword = oldPassword,
                Password = password,
                PasswordType = passwordType
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(ChangePassword), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }

        /// <summary>
        /// Returns quietly, without posting or throwing, when no organization is cached, so the
        /// caller cannot tell a skipped call from a successful one.
        /// </summary>
        public async Task ChangePasswordDialog(string password, string newPassword)
        {
            if (InvoiceUtils.CurrentOrganization == null)
            {
                return;
            }

            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PhoneNumber = InvoiceUtils.CurrentOrganization.Mobile,
                Password = password,
                NewPassword = newPassword
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(ChangePasswordDialog), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }

        /// <summary>
        /// Returns the named configuration's Content exactly as received, with no parsing, and
        /// throws with the server message when Success is false.
        /// </summary>
        public async Task<string> GetMainConfig(string id)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                ConfigName = id
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(GetMainConfig), paramToPost);
            var response = serviceResponse;
            if (response.Success)
            {
                return await Task.Run(() =>
                {
                    return response.Content;
                });
            }
            throw new Exception(response.Message);
        }

        /// <summary>
        /// Sends an empty JSON object, "{}", without DbConnectionInfo, unlike the other calls. Only
        /// Success is checked on the reply.
        /// </summary>
        public async Task RefreshMobileContent()
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {

            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(RefreshMobileContent), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }

        /// <summary>
        /// Sets a new password identified only by mobile number; no old password is sent.
        /// </summary>
        public async Task RecoveryPassword(string mobile, string newPassword)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                Mobile = mobile,
                NewPassword = newPassword
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(RecoveryPassword), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }

        #endregion Login

        #region Common

        /// <summary>
        /// Looks up a tax customer name and scopes the search to the current organization by adding
        /// OrgPkId. A null InvoiceUtils.CurrentOrganization raises a NullReferenceException before
        /// the post.
        /// </summary>
        public async Task<string> GetTaxCustomerNameSearch(string taxCustomerId)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                CustomerId = taxCustomerId,
                OrgPkId = InvoiceUtils.CurrentOrganization.PkId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(GetTaxCustomerNameSearch), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }

            // The raw Content is returned as is, so a customer that is not found can come back as
            // null or an empty string rather than as an exception.
            string response = serviceResponse.Content;

            return response;
        }

        /// <summary>
        /// Same lookup as GetTaxCustomerNameSearch but without the organization filter, so it can
        /// be called before an organization is cached.
        /// </summary>
        public async Task<string> GetTaxCustomerName(string taxCustomerId)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                CustomerId = taxCustomerId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(GetTaxCustomerName), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }

            string response = serviceResponse.Content;

            return response;
        }

        /// <summary>
        /// Returns the server's VAT-payer indicator as an unparsed string. Callers that need a bool
        /// must interpret it themselves.
        /// </summary>
        public async Task<string> GetTaxCustomerVatPayer(string taxCustomerId)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                CustomerId = taxCustomerId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(GetTaxCustomerVatPayer), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }

            string response = serviceResponse.Content;

            return response;
        }


        /// <summary>
        /// Like CheckExistsPhone, this returns the GenericResponse unchecked, so a false Success is
        /// data for the caller, not an exception.
        /// </summary>
        public async Task<GenericResponse> IsValidPhoneNumber(string phoneNumber)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                PhoneNumber = phoneNumber
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(IsValidPhoneNumber), paramToPost);
            var response = serviceResponse;

            return await Task.Run(() => { return response; });
        }

        #endregion Common

        #region Document

        /// <summary>
        /// Posts the whole UserModel under the key "UserModel". Newtonsoft serializes its public
        /// properties, so the server receives whatever fields the model exposes.
        /// </summary>
        public async Task SaveUser(UserModel userModel)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                UserModel = userModel
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(SaveUser), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }

        }


        public async Task SaveReport(Report report)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                Report = report
            });

            // The action is the literal "SetReport", not nameof(SaveReport), so renaming this
            // method does not move its endpoint.
            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", "SetReport", paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }

        }

        /// <summary>
        /// Asks the server to send all invoices for one customer within the date range on behalf of
        /// the current organization. The action is the literal "SendInvoiceDocument", which is
        /// distinct from the "SendInvoice" action used by the overload below.
        /// </summary>
        public async Task SendInvoice(DateTime beginDate, DateTime endDate, long customerPkId)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                OrganizationPkId = InvoiceUtils.CurrentOrganization.PkId,
                BeginDate = beginDate,
                EndDate = endDate,
                CustomerPkId = customerPkId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", "SendInvoiceDocument", paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }

        }

        /// <summary>
        /// Returns issued invoices for the current organization, filtered by a caller-supplied
        /// listType string, the date range and the customer. The parameter names, including the
        /// lower-case "listType", are passed unchanged to the named query, so they have to match
        /// the names that query expects.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetAllInvoiceDocumentList(string listType, DateTime beginDate, DateTime endDate, long customerPkId)
        {
 
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "listType", Value = listType},
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{ Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{ Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{ Name = "OrganizationPkId", Value = InvoiceUtils.CurrentOrganization.PkId},
            };

            // Query is inherited from GenericBusinessLogic; the first argument names the
            // server-side query to run.
            var ds = await Query("GetAllInvoiceDocumentList", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                // Only the first table is mapped. A DataSet with no tables raises an
                // IndexOutOfRangeException, and an empty first table yields an empty list.
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }


        /// <summary>
        /// Received-side counterpart of GetAllInvoiceDocumentList. The organization is identified
        /// by its RegistryNumber under "organizationRN" rather than by PkId, because received
        /// documents are matched on the registry number.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetAllReceivedInvoiceDocumentList(string listType, DateTime beginDate, DateTime endDate , long customerPkId)
        {
         
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "listType", Value = listType},
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{ Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{ Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{ Name = "organizationRN", Value = InvoiceUtils.CurrentOrganization.RegistryNumber},
            };

            var ds = await Query("GetAllReceivedInvoiceDocumentList", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }



        /// <summary>
        /// The received-side list methods from here on share one shape: BeginDate, EndDate,
        /// CustomerPkId and organizationRN go to a query ending in "Mobile", and the first result
        /// table is mapped to InvoiceDocumentListModel.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetReceivedInvoiceDocumentList(DateTime beginDate, DateTime endDate, long customerPkId)
        {
           
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "organizationRN", Value = InvoiceUtils.CurrentOrganization.RegistryNumber},
            };

            var ds = await Query("GetReceivedInvoiceDocumentListMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }

        /// <summary>
        /// The issued-side list methods send OrganizationPkId instead of organizationRN. Only the
        /// query name separates this one from the paid, overflow and cancelled variants below.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetInvoiceDocumentList(DateTime beginDate, DateTime endDate, long customerPkId)
        {

            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "OrganizationPkId", Value = InvoiceUtils.CurrentOrganization.PkId},
            };

            var ds = await Query("GetInvoiceDocumentListMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }

        /// <summary>
        /// Issued invoices marked as paid for the current organization, using the same parameter
        /// set as GetInvoiceDocumentList.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetInvoicePaidList(DateTime beginDate, DateTime endDate, long customerPkId)
        {
  
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "OrganizationPkId", Value = InvoiceUtils.CurrentOrganization.PkId},
            };

            var ds = await Query("GetInvoicePaidListMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }


        /// <summary>
        /// Received invoices marked as paid, matched by the current organization's RegistryNumber.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetReceivedInvoicePaidList(DateTime beginDate, DateTime endDate, long customerPkId)
        {
            
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "organizationRN", Value = InvoiceUtils.CurrentOrganization.RegistryNumber},
            };

            var ds = await Query("GetReceivedInvoicePaidListMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }

        /// <summary>
        /// The query name is "GetInvoiceDocumentOverFlowMobile", which does not follow the method
        /// name, so the two cannot be derived from each other.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetInvoiceOverFlowList(DateTime beginDate, DateTime endDate, long customerPkId)
        {
        
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "OrganizationPkId", Value = InvoiceUtils.CurrentOrganization.PkId},
            };

            var ds = await Query("GetInvoiceDocumentOverFlowMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }

        /// <summary>
        /// The received overflow query uses the shortened name
        /// "GetReceivedInvDocumentOverFlowMobile", which has to be spelled exactly this way.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetReceivedInvoiceOverFlowList(DateTime beginDate, DateTime endDate, long customerPkId)
        {

            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "organizationRN", Value = InvoiceUtils.CurrentOrganization.RegistryNumber},
            };

            var ds = await Query("GetReceivedInvDocumentOverFlowMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }


        /// <summary>
        /// Received cancelled invoices. The organization filter is again the registry number, not
        /// the primary key.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetReceivedInvoiceCancelledList(DateTime beginDate, DateTime endDate, long customerPkId)
        {
          
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "organizationRN", Value = InvoiceUtils.CurrentOrganization.RegistryNumber},
            };

            var ds = await Query("GetReceivedInvoiceCancelledListMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }

        /// <summary>
        /// Issued cancelled invoices for the current organization.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetInvoiceCancelledList(DateTime beginDate, DateTime endDate, long customerPkId)
        {
            var fenvotroDbParameters = new[]
           {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "CustomerPkId", Value = customerPkId},
                new FENVOTRODbParameter{Name = "OrganizationPkId", Value = InvoiceUtils.CurrentOrganization.PkId}
            };

            var ds = await Query("GetInvoiceCancelledListMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }

        #endregion Document

        #region Chart

        /// <summary>
        /// Loads dashboard data for issued invoices in the date range for the current organization,
        /// without a customer filter.
        /// </summary>
        public async Task<List<ChartData>> GetIssuedInvoiceDashBoardMobile(DateTime beginDate, DateTime endDate)
        {
            var fenvotroDbParameters = new[]
           {
                new FENVOTRODbParameter{ Name = "BeginDate", Value = beginDate},
                new FENVOTRODbParameter{Name = "EndDate", Value = endDate},
                new FENVOTRODbParameter{Name = "OrganizationPkId", Value = InvoiceUtils.CurrentOrganization.PkId}
            };

            var ds = await Query("GetIssuedInvoiceDashBoardMobile", fenvotroDbParameters);


            return await Task.Run(() =>
            {
                // Maps the third table, Tables[2]. The query must return at least three result
                // sets, and the first two are ignored here.
                return DataSetUtils.DataTableToList<ChartData>(ds.Tables[2]);
            });
        }

        #endregion Chart

        /// <summary>
        /// General issued-invoice query that also filters by a document type string and a payment
        /// status string, both passed through unchecked. It returns the first result table as
        /// InvoiceDocumentListModel items.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetInvoiceDocument(string type, DateTime beginDate, DateTime endDate, long customerPkId, string paymentStatus)
        {

            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter { Name="Type", Value=type},
                new FENVOTRODbParameter { Name="BeginDate", Value=beginDate},
                new FENVOTRODbParameter { Name="EndDate", Value=endDate},
                new FENVOTRODbParameter { Name="CustomerPkId", Value=customerPkId},
                new FENVOTRODbParameter { Name="OrganizationPkId", Value=InvoiceUtils.CurrentOrganization.PkId},
                new FENVOTRODbParameter { Name="PaymentStatus", Value=paymentStatus}
            };

            var ds = await Query("GetInvoiceDocumentMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]); 
            });
        }

        /// <summary>
        /// Overload of SendInvoice that sends one document and returns the DocumentModel the server
        /// sends back. It posts to the "Document" controller, and nameof(SendInvoice) resolves to
        /// "SendInvoice" for both overloads.
        /// </summary>
        public async Task<DocumentModel> SendInvoice(long documentPkId, string documentType)
        {
            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                DocumentPkId = documentPkId,
                DocumentType = documentType,
                CreatedBy = ApplicationController.CurrentUser.PkId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Document", nameof(SendInvoice), paramToPost);
            GenericResponse response = serviceResponse;
            if (response.Success)
            {
                return await Task.Run(() =>
                {
                    return JsonConvert.DeserializeObject<DocumentModel>(response.Content);
                });
            }
            throw new Exception(response.Message);
        }

        /// <summary>
        /// Marks one document as paid within the current organization. When no organization is
        /// cached it returns without posting and without an error.
        /// </summary>
        public async Task ChangePaymentStatusToPaid(long documentPkId)
        {
            if (InvoiceUtils.CurrentOrganization == null)
            {
                return;
            }

            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                OrganizationPkId = InvoiceUtils.CurrentOrganization.PkId,
                DocumentPkId = documentPkId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(ChangePaymentStatusToPaid), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }

        /// <summary>
        /// Same flow as ChangePaymentStatusToPaid, but posts to the cancel action, including the
        /// same silent return when no organization is cached.
        /// </summary>
        public async Task ChangePaymentStatusToCancel(long documentPkId)
        {
            if (InvoiceUtils.CurrentOrganization == null)
            {
                return;
            }

            var paramToPost = JsonConvert.SerializeObject(new
            {
                DbConnectionInfo = ApplicationController.DbConnectionInfo,
                OrganizationPkId = InvoiceUtils.CurrentOrganization.PkId,
                DocumentPkId = documentPkId
            });

            GenericResponse serviceResponse = await new ServiceProxy().PostAsync("Invoice", nameof(ChangePaymentStatusToCancel), paramToPost);
            if (!serviceResponse.Success)
            {
                throw new Exception(serviceResponse.Message);
            }
        }


        /// <summary>
        /// Loads the rows of one document by its primary key alone, with no organization filter.
        /// Like the list methods, it maps the first result table, so the detail comes back as a
        /// list of InvoiceDocumentListModel.
        /// </summary>
        public async Task<List<InvoiceDocumentListModel>> GetInvoiceDetail(long documentPkId)
        {
            var fenvotroDbParameters = new[]
            {
                new FENVOTRODbParameter {Name="DocumentPkId", Value=documentPkId}
            };

            var ds = await Query("GetInvoiceDetailMobile", fenvotroDbParameters);

            return await Task.Run(() =>
            {
                return DataSetUtils.DataTableToList<InvoiceDocumentListModel>(ds.Tables[0]);
            });
        }
    }
}
