/*
 * Wraps the framework Base64 conversions and adds any missing '=' padding before decoding, so
 * unpadded input is accepted. DecodeAsString reads the decoded bytes as UTF-8 text.
 */
using System;
using System.Text;

namespace BELBEDOR.Core
{
    internal static class Base64
    {
        internal static byte[] Decode(String value)
        {
            return Convert.FromBase64String(FixBase64Padding(value));
        }

        internal static String DecodeAsString(String value)
        {
            return Encoding.UTF8.GetString(Decode(value));
        }

        internal static String Encode(byte[] value)
        {
            return Convert.ToBase64String(value);
        }

        private static String FixBase64Padding(String input)
        {
            // Example: a length of 6 gives mod 2, so two '=' are appended; a length divisible by 4
            // is returned unchanged.
            int mod = input.Length % 4;
            if (mod == 0)
                return input;

            int pad = 4 - mod;
            return input + new string('=', pad);
        }
    }
}
