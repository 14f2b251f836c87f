/*
 * Carries one company's connection details: an identifier and names, an application server host
 * and port, a database server and name, and two object-typed image slots. Each value is only
 * stored and returned, and nothing here checks, connects or converts. Every backing field is
 * hidden from the debugger, so only the properties show when inspecting an instance.
 */
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

// 회사 접속 정보
namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class CompanyConnectionInfo
    {        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _companyName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _appServer;
        /// <summary>
        /// The port is an int that stays 0 until set, and no range check limits it to valid port
        /// numbers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _appPort;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _dbServer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _dbName;
        /// <summary>
        /// Both image fields are typed as object and never inspected here, so callers decide what
        /// kind of value they hold.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private object _editImage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private object _deleteImage;
        
        public string Id { get => _id; set => _id = value; }

        public string Name { get => _name; set => _name = value; }

        public string CompanyName { get => _companyName; set => _companyName = value; }

        public string AppServer { get => _appServer; set { if (_appServer == value) return; _appServer = value; } }

        public int AppPort { get => _appPort; set => _appPort = value; }

        public string DbServer { get => _dbServer; set { if (_dbServer == value) return; _dbServer = value; } }

        public string DbName { get => _dbName; set { if (_dbName == value) return; _dbName = value; } }

        /// <summary>
        /// For object operands == compares references, so an equal but distinct instance still
        /// replaces the stored one.
        /// </summary>
        public object EditImage { get => _editImage; set { if (_editImage == value) return; _editImage = value; } }

        public object DeleteImage { get => _deleteImage; set => _deleteImage = value; }
        
    }
}
