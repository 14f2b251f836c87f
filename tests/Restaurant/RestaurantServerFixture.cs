using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Entity.Model;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.Tests.Server;
using Xunit;

namespace SolmeVik.Tests.Restaurant
{
    /// <summary>The ERP server stand-in with its own data (the restaurant among it), for the Restaurant POS app.</summary>
    public sealed class RestaurantServerFixture : ErpServerFixture
    {
        public RestaurantServerFixture() : base(null, "RestaurantPOSMobile")
        {
        }

        /// <summary>Signs in as AuthenticationLogic.Login does (same request, same signed-in state), without its licence check.</summary>
        public async Task SignIn(string userId, string password)
        {
            var request = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo, CurrentUser = new User { Id = userId, Password = password } });
            var response = await new ServiceProxy().PostAsync("", "api/Authentication/Login", request, useGenericAPI: false);
            if (!response.Success)
                throw new Exception(response.Message);

            var userInfo = JsonConvert.DeserializeObject<UserInfoModel>(response.Content);
            ApplicationController.ServerDate = userInfo.ServerDate;
            ServiceProxy.UserInfoKey = userInfo.UserInfoKey;
            ApplicationController.Token = userInfo.Token;
            ApplicationController.CurrentUser = userInfo.User;
            ApplicationController.Menus = userInfo.Menus;
            ApplicationController.Permissions = userInfo.MenuPermissions;
            ApplicationController.Configurations = userInfo.Configurations;
            ApplicationController.Constants = userInfo.Constants;
            ApplicationController.CodeEditConfig = userInfo.CodeEditConfigs;
            ApplicationController.CodeEditProperties = userInfo.CodeEditProperties;
            ApplicationController.AdditionalModel = userInfo.AdditionalModel;
            ApplicationController.DbConnectionInfo.LoggedUserId = userInfo.User.Id;
            ApplicationController.DbConnectionInfo.LoggedUserPkId = userInfo.User.PkId;
            ApplicationController.Greetings = userInfo.Greetings;
        }
    }

    [CollectionDefinition("Restaurant")]
    public sealed class RestaurantCollection : ICollectionFixture<RestaurantServerFixture>
    {
    }
}
