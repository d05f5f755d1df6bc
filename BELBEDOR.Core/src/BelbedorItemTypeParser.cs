/*
 * Maps a subscription name to an item type: null, empty or 'authoritative' give REAL, 'PROXY'
 * gives REFLECTED, and any other text is parsed case-insensitively as an enum member name.
 */
using System;

namespace BELBEDOR.Core
{
    public static class BelbedorItemTypeParser
    {
        public static BelbedorItemType ValueOf(string value)
        {
            if (string.IsNullOrEmpty(value))
                return BelbedorItemType.REAL;
            if (value.Equals("authoritative", StringComparison.OrdinalIgnoreCase))
                return BelbedorItemType.REAL;
            if (value.Equals("PROXY", StringComparison.OrdinalIgnoreCase))
                return BelbedorItemType.REFLECTED;
            // An unknown name makes Enum.Parse throw ArgumentException.
            return (BelbedorItemType) Enum.Parse(typeof (BelbedorItemType), value, true);
        }
    }
}
