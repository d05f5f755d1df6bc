using BELBEDOR.Core.Domain.EntitySet;

namespace BELBEDOR.Core.Domain.Subscription;

/// <summary>
/// Both sides default to empty references, so unset ones are not null; either side may also be a
/// full set.
/// </summary>
public record SubscriptionRequest
{
    /// <summary>Subscriber Entity Set</summary>
    public EntitySetLike Subscriber { get; init; } = new EntitySetReference();

    /// <summary>Origin Entity Set</summary>
    public EntitySetLike Origin { get; init; } = new EntitySetReference();

    /// <summary>Automatically apply the diff upon receiving it</summary>
    public bool AutoApplyDiff { get; init; }

    /// <summary>If TRUE then the owned subscriptions are included in result.</summary>
    public bool OwnedIncluded { get; init; }
}
