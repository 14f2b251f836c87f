/*
 * Fetches a taxpayer's name by posting the registration number as JSON through ServiceProxy to an
 * endpoint given by resolved strings, then returns the response content.
 */
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Data;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using StringResolution;
using System;
using System.Threading.Tasks;

namespace SolmeVik.FENVOTRO.BusinessLogic
{
    public class CommonBusinessLogic : GenericBusinessLogic
    {
        public async Task<string> GetTaxPayerName(string regNo)
        {
            var serviceProxy = new ServiceProxy();
            var jsonRequest = JsonConvert.SerializeObject(new { regNo = regNo });
            GenericResponse genResponse = await serviceProxy.PostAsync(StringResolver.kowV6s0wM(3198), StringResolver.kowV6s0wM(4324), jsonRequest);

            if (genResponse.Success)
            {
                string payerName = await Task.Run(() => genResponse.Content);
                return payerName;
            }
            else
            {
                // A failed response comes back as a plain Exception carrying the service's
                // message, so callers must catch it.
                throw new Exception(genResponse.Message);
            }
        }
    }
}
