/*
 * Base for SDK exceptions, whose codes are "72" followed by a three-digit number: 4 becomes
 * "72004" and 104 becomes "72104".
 */
using System;
using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Exceptions
{
    public abstract class SdkException : BaseException
    {
        private const string codePrefix = "72";
        protected SdkException(int code, string message, Exception cause = null) : base(codePrefix + ValidateCode(code), message, cause)
        {
        }

        protected SdkException(string code, string message, Exception cause = null) : base(codePrefix + ValidateCode(code), message, cause)
        {
        }

        private static string ValidateCode(string code)
        {
            Preconditions.CheckNotNull(code, "Argument can't be null");
            // A non-numeric string makes int.Parse throw FormatException. A numeric string is then
            // range-checked and padded, so "7" yields "007".
            return ValidateCode(int.Parse(code));
        }
        private static string ValidateCode(int codeInt)
        {
            // Values outside 0 to 999 do not fit three digits, so they throw a plain Exception.
            if (codeInt < 0 || codeInt > 999)
            {
                throw new Exception("Coding error: SDK exception code must be between 0 and 999");
            }

            return codeInt.ToString("D3");
        }
    }
}
