/*
 * Holds process-wide settings in static members: application, product and registry identifiers, a
 * connection timeout, last module names, and license and support endpoints. The static constructor
 * fills only the endpoint addresses and ports before first use. The other settings stay null or
 * zero until a caller assigns them through their properties. Every member is static, so instances
 * made with the public constructor carry no state of their own.
 */
namespace SolmeVik.FENVOTRO.Utils
{
	using System;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
#pragma warning disable CA1416
    public class CommonConfiguration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static String applicationName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static String registryNumber;
        /// <summary>
        /// These endpoint settings are public fields rather than properties, so any code can
        /// overwrite the values the static constructor sets.
        /// </summary>
        public static String LicenseServerAddress;
		/// <summary>
		/// A generic License domain
		/// </summary>
		public static String LicenseDomain;
        /// <summary>
		/// A generic License domain port
		/// </summary>
        public static int LicenseDomainPort;
		public static int SupportDomainPort;
		public static string SupportDomain;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static int defaultConnectionTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static String lastModuleNames;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommonConfiguration() { }

        public static string ApplicationName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applicationName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                applicationName = value;
            }
        }

        /// <summary>
        /// Unlike the other settings, this has no declared backing field and stays null until
        /// assigned.
        /// </summary>
        public static string ProductName { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CommonConfiguration()
        {
            // The address and the domain get the same value, so both name one host until either is
            // changed.
            LicenseServerAddress = "203.0.113.7";
            LicenseDomain = "203.0.113.7";
            LicenseDomainPort = 8183;

            SupportDomainPort = 8804;
            SupportDomain = "support.example";
        }

        public static string RegistryNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return registryNumber;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                registryNumber = value;
            }
        }

        /// <summary>
        /// Starts at zero, and the setter stores any value unchecked, including negatives.
        /// </summary>
        public static int DefaultConnectionTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return defaultConnectionTimeout;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                defaultConnectionTimeout = value;
            }
        }

        public static string LastModuleNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lastModuleNames;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lastModuleNames = value;
            }
        }
    }
}
