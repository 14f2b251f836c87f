/*
 * Carries one notification count, an integer that defaults to zero.
 */
using SolmeVik.FENVOTRO.Entity;using System.ComponentModel;

namespace SolmeVik.FENVOTRO.Entity {public class UserNotificationLogModel { public int NotificationCount { get; set; }
        public UserNotificationLogModel() { }
    }
}
