/*
 * Bundles database connection details with a user into one object whose properties are set freely.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.FENVOTRO.Entity
{
    public class LoginModel
    {
        public DbConnectionInfo DbConnectionInfo { get; set; }
        public User User { get; set; }
    }
}
