/*
 * Formats dictionaries as brace-wrapped text of key: value pairs.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Collections;

namespace BELBEDOR.Core
{
    internal static class Stringer
    {
        public static string Stringify<TK, TV>(IDictionary<TK, TV> dict)
        {
            // A null map gives "{null}", an empty one gives "{}", and {a=1, b=2} gives "{a: 1, b:
            // 2}". The tripled braces emit one literal brace on each side.
            var members = dict == null ? "null" : string.Join(", ", dict.Select(a => $"{a.Key}: {a.Value}"));
            return $"{{{members}}}";
        }

        public static string Stringify<TK, TV>(ImmutableMultiDictionary<TK, TV> dict)
        {
            var members = dict == null
                ? "null"
                : string.Join(", ", dict.Select(a => $"{a.Key}: [{string.Join(",", a.Value)}]"));
            return $"{{{members}}}";
        }
    }
}
