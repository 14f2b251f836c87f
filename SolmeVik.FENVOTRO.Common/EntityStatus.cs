/*
 * Defines the change-tracking status strings plus two helpers that move a record's status forward
 * when it is edited.
 */
using SolmeVik.FENVOTRO.Common.Utils;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.FENVOTRO.Common
{
    public class EntityStatus
    {
        public static string ADDED = Chr.Get(Chr.ADDED);
        public static string MODIFIED = Chr.Get(Chr.MODIFIED);
        public static string DELETED = Chr.Get(Chr.DELETED);
        public static string UNCHANGED = Chr.Get(Chr.UNCHANGED);
        public static string YES = Chr.Get(Chr.YES);
        public static string NO = Chr.Get(Chr.NO);

        /// <summary>
        /// A record that is ADDED stays ADDED; any other value, including null or DELETED, becomes
        /// MODIFIED.
        /// </summary>
        public static string ModifyStatus(string status) => status == EntityStatus.ADDED ? EntityStatus.ADDED : EntityStatus.MODIFIED;

        public static void ChangeStatus(IStatusable obj)
        {
            // Null or empty becomes ADDED and UNCHANGED becomes MODIFIED; ADDED, MODIFIED and
            // DELETED are left alone. A null obj throws NullReferenceException.
            if (string.IsNullOrEmpty(obj.Status))
                obj.Status = EntityStatus.ADDED;
            else if (obj.Status == EntityStatus.UNCHANGED)
                obj.Status = EntityStatus.MODIFIED;
        }
    }
}
