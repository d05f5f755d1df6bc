/*
 * Translates subscription types between the domain enum and the gRPC enum in both directions. The
 * reverse table is derived from the forward one, so adding a pair to ToProtoMap covers both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Grpc.Lifecycle.Subscription;

namespace BELBEDOR.Core.Domain.Subscription
{
    public static class SubscriptionTypeMapper
    {
        private static readonly Dictionary<SubscriptionType, SubscriptionTypeProto> ToProtoMap =
            new Dictionary<SubscriptionType, SubscriptionTypeProto>
            {
                {SubscriptionType.ENTITY_SET, SubscriptionTypeProto.EntitySet},
                {SubscriptionType.LIFECYCLE, SubscriptionTypeProto.Lifecycle}
            };

        public static SubscriptionTypeProto ToProto(SubscriptionType subscriptionType)
        {
            if (ToProtoMap.TryGetValue(subscriptionType, out var subscriptionTypeProto))
            {
                return subscriptionTypeProto;
            }

            // A domain value with no entry in the table throws instead of falling back to a
            // default proto value.
            throw new ArgumentOutOfRangeException(nameof(subscriptionType), subscriptionType, "Unknown value");
        }

        /// <summary>
        /// This map must follow ToProtoMap, because static initializers run in declaration order.
        /// </summary>
        private static readonly Dictionary<SubscriptionTypeProto, SubscriptionType> FromProtoMap =
            ToProtoMap.ToDictionary(x => x.Value, x => x.Key);

        public static SubscriptionType FromProto(SubscriptionTypeProto subscriptionTypeProto)
        {
            if (FromProtoMap.TryGetValue(subscriptionTypeProto, out var subscriptionType))
            {
                return subscriptionType;
            }

            // A proto value outside the inverted table, meaning one no domain value maps to,
            // throws in the same way.
            throw new ArgumentOutOfRangeException(nameof(subscriptionTypeProto), subscriptionTypeProto, "Unknown value");
        }
    }
}
