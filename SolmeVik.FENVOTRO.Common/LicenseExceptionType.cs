namespace SolmeVik.FENVOTRO.Common
{
    /// <summary>
    /// Zero is NotLicensed, so a default value reads as not licensed; explicit numbers survive
    /// reordering.
    /// </summary>
    public enum LicenseExceptionType
    {
        /// <summary>
        /// User has not license key
        /// </summary>
        NotLicensed = 0,
        /// <summary>
        /// User used except the license was given for
        /// </summary>
        NotLicensedComputer = 1,
        /// <summary>
        /// User license was expired
        /// </summary>
        Expired = 2,
        /// <summary>
        /// User license is wrong.
        /// </summary>
        InvalidLicense = 3,
        /// <summary>
        /// User defined function is not permitted to used
        /// </summary>
        UnAuthorized = 4
    }
}
