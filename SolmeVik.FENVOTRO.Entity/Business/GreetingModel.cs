/*
 * Holds a URL and a message as two plain string properties, with no validation.
 */
using SolmeVik.FENVOTRO.Common;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.FENVOTRO.Entity.Business
{
    public class GreetingModel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _url;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _message;

        /// <summary>
        /// String == compares contents, so setting an equal string leaves the field as it was,
        /// which has the same outcome as a plain assignment.
        /// </summary>
        public string Url { get => _url; set { if (_url == value) return; _url = value; } }

        public string Message { get => _message; set { if (_message == value) return; _message = value; } }
    }
}
