/*
 * Carries a new subscription reference, the old subscription's name and an item envelope.
 */
using BELBEDOR.Core.Mapper;

namespace BELBEDOR.Core.Transport.Upgrade {
    public record UpgradeSubscription(Reference NewSubscription, string OldSubscriptionName, ItemEnvelope ItemEnvelope);
}
