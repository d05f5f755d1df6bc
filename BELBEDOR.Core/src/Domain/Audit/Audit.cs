/*
 * Holds one audit record as a flat object that Newtonsoft.Json serializes under the names given in
 * the JsonProperty attributes, not the C# property names. Each member is a plain settable property
 * with no validation or behaviour, so callers fill in what they know and leave the rest at its
 * default.
 */
using System.Collections.Immutable;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BELBEDOR.Core.Domain.Audit
{
    public class Audit
    {
        /// <summary>
        /// StringEnumConverter writes the status as its enum member name instead of its number, and
        /// reads it back from that name.
        /// </summary>
        [JsonProperty("status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Operation.Status Status { get; set; }
        
        [JsonProperty("timeStamp")]
        public long TimeStamp { get; set; }

        [JsonProperty("ordinal")]
        public int Ordinal { get; set; }
        
        /// <summary>
        /// The string properties start as empty strings, so a record that never sets them
        /// serializes these fields as "" rather than null.
        /// </summary>
        [JsonProperty("auditId")]
        public string AuditId { get; set; } = "";

        [JsonProperty("auditLevel")]
        public string AuditLevel { get; set; } = "";

        [JsonProperty("waypoint")]
        public string Waypoint { get; set; } = "";

        [JsonProperty("trackingId")]
        public string TrackingId { get; set; } = "";

        [JsonProperty("operation")]
        public string Operation { get; set; } = "";

        [JsonProperty("intent")]
        public string Intent { get; set; } = "";

        [JsonProperty("origin")]
        public string Origin { get; set; } = "";

        [JsonProperty("destination")]
        public string Destination { get; set; } = "";

        [JsonProperty("fullyQualifiedName")]
        public string FullyQualifiedName { get; set; } = "";

        [JsonProperty("channel")]
        public string Channel { get; set; } = "";

        [JsonProperty("locator")]
        public string Locator { get; set; } = "";

        [JsonProperty("correlationId")]
        public string CorrelationId { get; set; } = "";

        [JsonProperty("username")]
        public string Username { get; set; } = "";

        [JsonProperty("remarks")]
        public string Remarks { get; set; } = "";

        [JsonProperty("code")]
        public string Code { get; set; } = "";

        [JsonProperty("cause")]
        public string Cause { get; set; } = "";

        /// <summary>
        /// Starts as the shared empty immutable dictionary, so metadata is not null unless null is
        /// assigned; adding entries produces a new dictionary rather than changing this one.
        /// </summary>
        [JsonProperty("metadata")]
        public ImmutableDictionary<string, object> Metadata { get; set; } = ImmutableDictionary<string, object>.Empty;
    }
}
