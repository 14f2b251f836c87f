/*
 * Lets each implementation supply the SQLite connection that the business logic uses.
 */
using SQLite;

namespace SolmeVik.RetailMobile.BusinessLogic
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
