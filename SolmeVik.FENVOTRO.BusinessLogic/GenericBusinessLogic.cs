using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.FENVOTRO.BusinessLogic
{
    /// <summary>
    /// Represents the generic business logic object.
    /// </summary>
    public class GenericBusinessLogic : IDisposable
    {
        /// <summary>
        /// The root of the application server's API; the actions carry their own path.
        /// </summary>
        protected string ApiRoot = string.Empty;

        /// <summary>
        /// Method to simulate GetAll GenericBusinessRule.
        /// </summary>
        /// <param name="entityName">The entity name.</param> 
        /// <param name="criteria">The criteria.</param> 
        /// <param name="orderBy">The SQL optional order by.</param> 
        /// <param name="useDataPermission">Flag that indicates whether the FENVOTRO default data permission framework will be used.</param>
        public async Task<List<object>> GetAll(string entityName, string criteria = "", string orderBy = "", bool useDataPermission = true)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, EntityName = entityName, Criteria = criteria, OrderBy = orderBy, UseDataPermission = useDataPermission });

            var response = await client.PostAsync("genericbr", "getall", serializedContent, null, false);
#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);

            Type entityType = GetEntityType(ApplicationController.CurrentApplicationConfig.ApplicationName, entityName);

            var list = JsonConvert.DeserializeObject(response.Content, entityType.MakeArrayType());

            var result = await Task.Run(() => (list as object[]).ToList());

#if !DEBUG
            response = null;
#endif
            return result;
        }

        /// <summary>
        /// Method to simulate GetAll GenericBusinessRule.
        /// </summary>
        public async Task<List<T>> GetAll<T>(string criteria = "", string orderBy = "")
        {
            var name = typeof(T).Name;

            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, EntityName = name, Criteria = criteria, OrderBy = orderBy });

            var response = await client.PostAsync("genericbr", "getall", serializedContent, null, false);
#if !DEBUG
            serializedContent = null;
            name = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);
            var list = await Task.FromResult(JsonConvert.DeserializeObject<List<T>>(response.Content));

#if !DEBUG
            response = null;
#endif
            return list;
        }

        /// <summary>
        /// Method to simulate Get a row by pkId.
        /// </summary>
        public async Task<object> GetByPkId(string entityName, long pkId)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, EntityName = entityName, PkId = pkId });

            var response = await client.PostAsync("genericbr", "getbypkid", serializedContent, null, false);

#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);

            Type entityType = GetEntityType(ApplicationController.CurrentApplicationConfig.ApplicationName, entityName);

            var row = JsonConvert.DeserializeObject(response.Content, entityType);

#if !DEBUG
            response = null;
#endif
            return row;
        }

        /// <summary>
        /// Method to simulate Get a row by id.
        /// </summary>
        public async Task<object> GetById(string entityName, string id)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { EntityName = entityName, Id = id });

            var response = await client.PostAsync("genericbr", "getbyid", serializedContent, null, false);

#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);

            Type entityType = GetEntityType(ApplicationController.CurrentApplicationConfig.ApplicationName, entityName);

            var row = JsonConvert.DeserializeObject(response.Content, entityType);

#if !DEBUG
            response = null;
#endif
            return row;
        }
        /// <summary>
        /// Method to simulate Query GenericBusinessRule.
        /// </summary>
        /// <param name="queryName">The query name.</param> 
        /// <param name="parameters">SQL parameters.</param>
        public async Task<DataSet> Query(string queryName, params FENVOTRODbParameter[] parameters)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { QueryName = queryName, Parameters = parameters });

            var response = await client.PostAsync("genericbr", "query", serializedContent, null, false);
#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);

            var list = JsonConvert.DeserializeObject<DataSet>(response.Content);

#if !DEBUG
            response = null;
#endif
            return list;
        }

        /// <summary>
        /// Method to simulate Query by id GenericBusinessRule.
        /// </summary>
        /// <param name="queryName">The query name.</param> 
        /// <param name="parameters">SQL parameters.</param>
        public async Task<DataSet> QueryById(string queryName, params FENVOTRODbParameter[] parameters)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { QueryName = queryName, Parameters = parameters });

            var response = await client.PostAsync("genericbr", "queryById", serializedContent, null, false);
#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);

            var list = JsonConvert.DeserializeObject<DataSet>(response.Content);

#if !DEBUG
            response = null;
#endif
            return list;
        }

        /// <summary>
        /// Method to simulate Insert GenericBusinessRule.
        /// </summary>
        /// <param name="entityName">The entity name.</param> 
        /// <param name="entity">An entity instance.</param>
        public async Task Insert(string entityName, object entity)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, EntityName = entityName, Entity = entity });

            var response = await client.PostAsync("genericbr", "insert", serializedContent, null, false);
#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);

#if !DEBUG
            response = null;
#endif
        }

        /// <summary>
        /// Method to simulate Update GenericBusinessRule.
        /// </summary>
        /// <param name="entityName">The entity name.</param> 
        /// <param name="entity">An entity instance.</param>
        public async Task Update(string entityName, object entity)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, EntityName = entityName, Entity = entity });

            var response = await client.PostAsync("genericbr", "update", serializedContent, null, false);

#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);

#if !DEBUG
            response = null;
#endif
        }

        /// <summary>
        /// Method to simulate Save GenericBusinessRule.
        /// </summary>
        /// <param name="genericObjectSet">An instance of the filled GenericObjectSet.</param> 
        public async Task Save(GenericObjectSet genericObjectSet)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, GenericObjectSet = genericObjectSet });

            if (MobileUtils.IsDebugging)
                Debug.WriteLine("request to genericbr/save: " + serializedContent);

            var response = await client.PostAsync("genericbr", "save", serializedContent, null, false);

#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);
        }

        /// <summary>
        /// Method to simulate Delete GenericBusinessRule.
        /// </summary>
        /// <param name="entityName">The entity name.</param> 
        /// <param name="pkId">The PkId to be deleted.</param>
        public async Task Delete(string entityName, long pkId)
        {
            var client = new ServiceProxy();

            var serializedContent = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, EntityName = entityName, PkId = pkId });

            var response = await client.PostAsync("genericbr", "delete", serializedContent, null, false);
#if !DEBUG
            serializedContent = null;
#endif
            if (!response.Success)
                throw new Exception(response.Message);
        }



        public Type GetEntityType(string systemName, string entityName)
        {
            var referencedAssemblies = new List<string>();
            referencedAssemblies.Add("FENVOTRO.Common.PCL");
            referencedAssemblies.Add("FENVOTRO.Entity.PCL");
            referencedAssemblies.Add("FENVOTRO.Application.PCL");
            referencedAssemblies.Add("FENVOTRO.Utils.PCL");
            referencedAssemblies.Add("FENVOTRO.Common.Utils.PCL");
            referencedAssemblies.Add("Newtonsoft.Json");
            referencedAssemblies.Add("mscorlib");
            referencedAssemblies.Add("FENVOTRO.Data.PCL");
            referencedAssemblies.Add("MotoristAssistanceService.Model.PCL");
            referencedAssemblies.Add("SQLiteWin");
            referencedAssemblies.Add("SQLiteWinRT");
            referencedAssemblies.Add("SQLiteNetExtensions");
            referencedAssemblies.Add("MessagePack");
            referencedAssemblies.Add("System.Collections.Immutable");

            if (referencedAssemblies.Contains(entityName))
            {
                systemName = "BLT2.Model.PCL";
            }
             
            return ReflectionUtils.GetType(string.Format("SolmeVik.{0}.Entity", systemName), string.Format("SolmeVik.{0}.Entity.{1}", systemName, entityName));
              
        }

        public void Dispose()
        {
             
        }
    }
}
