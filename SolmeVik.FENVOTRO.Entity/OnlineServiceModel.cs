/*
 * Wraps one result: a Message string, an OnlineServiceTimeModel in Time and
 * OnlineServiceDocumentModel rows in List, each reached through plain accessors.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace SolmeVik.FENVOTRO.Entity
{
    public class OnlineServiceModel
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string message;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OnlineServiceTimeModel time;

        /// <summary>
        /// Starts as null, not an empty list, so List must be assigned before it is enumerated.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<OnlineServiceDocumentModel> list;

        #endregion

        #region Properties

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public OnlineServiceTimeModel Time
        {
            get { return this.time; }
            set { time = value; }
        }

        public List<OnlineServiceDocumentModel> List
        {
            get { return this.list; }
            set { list = value; }
        }
        #endregion
    }
}
