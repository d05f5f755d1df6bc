/*
 * Parses status names and status codes case-insensitively through two immutable dictionaries built
 * once at type initialization, falling back to the Unknown value when nothing matches.
 */
using System;
using System.Collections.Immutable;

namespace BELBEDOR.Core
{
    public static partial class Operation
    {
        private static readonly ImmutableDictionary<string, Status> statusByName = buildEnumCache();

        private static readonly ImmutableDictionary<string, StatusCode> statusCodeByCode = buildStatusCodeCache();

        public static Status ParseStatus(string status)
        {
            // The input must be non-null because it is lower-cased first. For example, "FAILED"
            // maps to Status.Failed and "done" maps to Status.Unknown.
            return statusByName.TryGetValue(status.ToLower(), out var result)
                ? result
                : Status.Unknown;
        }

        /// <summary>
        ///     Parses status code.
        /// </summary>
        public static StatusCode ParseStatusCode(string status)
        {
            return statusCodeByCode.TryGetValue(status.ToLower(), out var result)
                ? result
                : StatusCode.Unknown;
        }

        [Obsolete("Please use extension method: status.IsFailed()")]
        public static bool IsFailed(Status status)
        {
            return status.IsFailed();
        }

    }
}
