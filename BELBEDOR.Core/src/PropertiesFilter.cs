/*
 * Splits a property map into two parts by the DS_ key prefix. Keys with the prefix go to
 * OnlyDataSourceProps with the prefix removed, as "DS_url" becomes "url", and all other keys go to
 * OnlyChannelProps unchanged. Each entry therefore lands in exactly one part.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace BELBEDOR.Core
{
    internal class PropertiesFilter
    {
        public const string DataSourceKeyPrefix = "DS_";

        public static ImmutableDictionary<string, string> OnlyDataSourceProps(IDictionary<string, string> props)
        {
            return props
                .Where(entry => entry.Key.StartsWith(DataSourceKeyPrefix))
                .ToImmutableDictionary(entry => entry.Key.Substring(DataSourceKeyPrefix.Length),
                    entry => entry.Value);
        }

        public static ImmutableDictionary<string, string> OnlyChannelProps(IDictionary<string, string> props)
        {
            return props
                .Where(entry => !entry.Key.StartsWith(DataSourceKeyPrefix))
                .ToImmutableDictionary(entry => entry.Key, entry => entry.Value);
        }
    }
}
