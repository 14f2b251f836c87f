/*
 * Passes error logging to AsyncUtils.RunAsync, and the save disposes its AuthenticationLogic when
 * it ends.
 */
using System;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Data;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.FENVOTRO.BusinessLogic
{
    public class CommonUtils
    {
        public static string SaveErrorLog(Type type, Exception ex)
        {            
            AsyncUtils.RunAsync(async () =>
            {
                using(AuthenticationLogic logic = new AuthenticationLogic())
                {
                    await logic.SaveErrorLog(type, ex);
                }
            });
            // The task started by RunAsync is not awaited here.
            return "";
        }
    }
}
