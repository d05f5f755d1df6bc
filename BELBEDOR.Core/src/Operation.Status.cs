/*
 * Builds the lookup tables behind Operation's status parsing and declares the two value sets they
 * hold: the Status enum and the StatusCode record. buildEnumCache maps each enum member's
 * lower-cased name to that member, and buildStatusCodeCache maps each predefined code string to
 * its StatusCode instance. Operation.cs calls both once to fill its static dictionaries, and
 * ParseStatus and ParseStatusCode then only read them. New Status members reach the cache
 * automatically, but a new StatusCode field must also be added to buildStatusCodeCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BELBEDOR.Core
{
    public static partial class Operation
    {
        /// <summary>
        /// Returns an immutable cache of operation enum values based on lowercase name
        /// </summary>
        private static ImmutableDictionary<string, Operation.Status> buildEnumCache()
        {
            var builder = ImmutableDictionary.CreateBuilder<string, Operation.Status>();

            foreach (var value in Enum.GetValues(typeof(Operation.Status)).Cast<Operation.Status>())
            {
                // Keys come from the C# member name, not the EnumMember value. Here the two differ
                // only in case, so lower-casing makes ParseStatus accept the same strings the JSON
                // converter writes. For example, "Ingested" becomes the key "ingested".
                var name = Enum.GetName(typeof(Operation.Status), value);
                // The indexer assigns rather than adds, so a repeated key would overwrite instead
                // of throw. Every member name here is distinct even after lower-casing.
                builder[name.ToLower()] = value;
            }

            return builder.ToImmutable();
        }

        private static ImmutableDictionary<string, StatusCode> buildStatusCodeCache()
        {
            // The collection initializer calls Add, so two entries with the same Code would throw
            // ArgumentException while Operation's static fields initialize. Each code listed is
            // distinct. A StatusCode field left out of this list parses as Unknown.
            return new Dictionary<string, StatusCode>
                {
                    {StatusCode.Unknown.Code, StatusCode.Unknown},
                    {StatusCode.Ok.Code, StatusCode.Ok},
                    {StatusCode.Submitted.Code, StatusCode.Submitted},
                    {StatusCode.TooEarly.Code, StatusCode.TooEarly},
                    {StatusCode.CommitNotFound.Code, StatusCode.CommitNotFound},
                    {StatusCode.RejectDoUpgrade.Code, StatusCode.RejectDoUpgrade},
                    {StatusCode.RejectSameChange.Code, StatusCode.RejectSameChange},
                    {StatusCode.RejectInflightIngest.Code, StatusCode.RejectInflightIngest},
                    {StatusCode.RejectStaleData.Code, StatusCode.RejectStaleData},
                }
                .ToImmutableDictionary();
        }

        /// <summary>
        /// As a record, StatusCode compares by Code, so new StatusCode("99201") equals
        /// StatusCode.Ok even though it is a separate instance.
        /// </summary>
        public record StatusCode(string Code)
        {
            public static readonly StatusCode Unknown = new StatusCode("");
            public static readonly StatusCode Ok = new StatusCode("99201");
            public static readonly StatusCode Submitted = new StatusCode("99202");
            public static readonly StatusCode TooEarly = new StatusCode("99425");
            public static readonly StatusCode CommitNotFound = new StatusCode("99404");
            public static readonly StatusCode RejectDoUpgrade = new StatusCode("99426");
            public static readonly StatusCode RejectSameChange = new StatusCode("99416");
            public static readonly StatusCode RejectInflightIngest = new StatusCode("99423");
            public static readonly StatusCode RejectStaleData = new StatusCode("99409");
        }

        /// <summary>
        /// StringEnumConverter reads and writes these members by their EnumMember values, such as
        /// "ingested", rather than by number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum Status
        {
            /// <summary>
            /// Unknown is 0, so default(Status) and ParseStatus on an unmatched name both give
            /// Unknown.
            /// </summary>
            [EnumMember(Value = "unknown")] Unknown = 0,
            [EnumMember(Value = "waiting")] Waiting = 1,
            [EnumMember(Value = "preparing")] Preparing = 2,
            [EnumMember(Value = "initiated")] Initiated = 3,
            [EnumMember(Value = "created")] Created = 4,
            [EnumMember(Value = "received")] Received = 5,
            [EnumMember(Value = "transmitted")] Transmitted = 6,
            [EnumMember(Value = "pending")] Pending = 7,
            [EnumMember(Value = "processing")] Processing = 8,
            [EnumMember(Value = "ingested")] Ingested = 9,
            [EnumMember(Value = "transformed")] Transformed = 10,
            [EnumMember(Value = "synchronized")] Synchronized = 11,
            [EnumMember(Value = "buffered")] Buffered = 12,
            [EnumMember(Value = "relayed")] Relayed = 13,
            [EnumMember(Value = "correlated")] Correlated = 14,
            [EnumMember(Value = "composed")] Composed = 15,
            [EnumMember(Value = "receiving")] Receiving = 16,
            [EnumMember(Value = "committed")] Committed = 17,
            [EnumMember(Value = "rejected")] Rejected = 18,
            [EnumMember(Value = "failed")] Failed = 19,
            [EnumMember(Value = "cancelled")] Cancelled = 20,
            [EnumMember(Value = "empty")] Empty = 21,
            [EnumMember(Value = "current")] Current = 22,
            [EnumMember(Value = "delivered")] Delivered = 23,
            [EnumMember(Value = "persisted")] Persisted = 24,
            [EnumMember(Value = "forwarded")] Forwarded = 25,
            [EnumMember(Value = "processed")] Processed = 26,
            [EnumMember(Value = "compared")] Compared = 27,
            [EnumMember(Value = "ready")] Ready = 28,
            [EnumMember(Value = "unready")] Unready = 29,
            [EnumMember(Value = "refreshed")] Refreshed = 30,
            [EnumMember(Value = "assessed")] Assessed = 31,
            [EnumMember(Value = "success")] Success = 32,
            [EnumMember(Value = "warning")] Warning = 33,
            [EnumMember(Value = "info")] Info = 34
        }

    }
}
