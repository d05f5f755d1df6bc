/*
 * Enum helpers. One gives a value's EnumMember name, falling back to its ToString name when there
 * is no attribute or no single matching member. The other parses a string and returns the given
 * default when parsing fails.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace BELBEDOR.Core.Extensions
{
    public static class Enums
    {
        public static string ToEnumMemberAttrValue(this Enum @enum)
        {
            MemberInfo memInfo = @enum.GetType().GetMember(@enum.ToString()).FirstOrDefault();
            EnumMemberAttribute attr = memInfo?.GetCustomAttributes(false).OfType<EnumMemberAttribute>().FirstOrDefault();
            return attr == null ? @enum.ToString() : attr.Value;
        }

        public static T ParseOrDefault<T>(this string value, T defaultValue) where T : struct
        {
            return Enum.TryParse(value, out T result) ? result : defaultValue;
        }
    }
}
