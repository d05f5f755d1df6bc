/*
 * Describes a subscription query for Newtonsoft.Json, writing the type as its enum name under
 * "_type" and defaulting partition and entity set to empty strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BELBEDOR.Core.Domain.Subscription
{
    public class Query
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("_type")]
        public QueryType Type { get; init; }

        [JsonProperty("_originPartitionId")]
        public string Partition { get; init; } = "";

        [JsonProperty("_originEntitySetId")]
        public string EntitySet { get; init; } = "";
    }
}
