namespace SolmeVik.FENVOTRO.Common.Validation.BusinessRules
{
    public partial class ValidateEmail
    {
        /// <summary>
        /// The final part must be 2 to 9 letters.
        /// </summary>
        public ValidateEmail(string propertyName)
            : base(propertyName, @"^[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z_])?@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9}$")
        {
        }
    }

    public partial class ValidateCreditcard
    {
        /// <summary>
        /// Prefixes 4, 51-55 and 6011 take 16 digits in groups of four; 34 and 37 take 15 digits as
        /// 4-6-5.
        /// </summary>
        public ValidateCreditcard(string propertyName)
            : base(propertyName, @"^(((4\d{3})|(5[1-5]\d{2})|(6011))[ -]?\d{4}[ -]?\d{4}[ -]?\d{4}|(3[47]\d{2})[ -]?\d{6}[ -]?\d{5})$")
        {
        }
    }

    public partial class ValidateIPAddress
    {
        /// <summary>
        /// Four octets from 0 to 255, with no leading zeros.
        /// </summary>
        public ValidateIPAddress(string propertyName)
            : base(propertyName, @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$")
        {
        }
    }

    public partial class ValidateRegistryNumber
    {
        /// <summary>
        /// A citizen's registry number (two Cyrillic letters and eight digits) or an organization's (seven digits).
        /// </summary>
        public ValidateRegistryNumber(string propertyName)
            : base(propertyName, @"^([А-ЯЁӨҮ]{2}\d{8}|\d{7})$")
        {
        }
    }
}
