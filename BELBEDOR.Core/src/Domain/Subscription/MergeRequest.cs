using System;
using System.Collections.Immutable;
using BELBEDOR.Core.Domain.EntitySet;
using BELBEDOR.Grpc.Lifecycle;

namespace BELBEDOR.Core.Domain.Subscription;

/// <summary>
/// Represents a request to merge a subscription from a subscriber
/// Enables direction-based selection of which entity set to use
/// </summary>
public record MergeRequest
{
    /// <summary>
    /// Constructor to initialize a new MergeRequest
    /// </summary>
    /// <param name="SubscriptionName">Name of the subscription to merge</param>
    /// <param name="Subscriber">EntitySetLike of the subscriber entity</param>
    public MergeRequest(string SubscriptionName, EntitySetLike Subscriber)
    {
        // Action and Direction are left at their defaults, so a fresh request counts as the
        // default direction: PickLeft returns the origin set and PickRight the clone set.
        this.SubscriptionName = SubscriptionName;
        this.Subscriber = Subscriber;
    }

    /// <summary>
    /// The name of the subscription to merge
    /// </summary>
    public string SubscriptionName { get; init; }
    
    /// <summary>
    /// The subscriber entity set
    /// </summary>
    public EntitySetLike Subscriber { get; init; }

    /// <summary>
    /// The action to perform during merge
    /// </summary>
    public UserAction Action { get; init; } 

    /// <summary>
    /// The direction of the merge 
    /// </summary>
    public Direction Direction { get; init; }
    
    /// <summary>
    /// Chooses between origin and clone sets based on merge direction
    /// For the default direction, returns origin set; otherwise returns clone set
    /// </summary>
    /// <param name="originSet">The origin entity set</param>
    /// <param name="cloneSet">The cloned entity set</param>
    /// <returns>Selected entity set based on merge direction</returns>
    public EntitySetProto PickLeft(EntitySetProto originSet, EntitySetProto cloneSet) =>
        this.Direction != default ? cloneSet : originSet;

    /// <summary>
    /// Chooses between origin and clone sets based on merge direction
    /// For the default direction, returns clone set; otherwise returns origin set
    /// </summary>
    /// <param name="originSet">The origin entity set</param>
    /// <param name="cloneSet">The cloned entity set</param>
    /// <returns>Selected entity set based on merge direction</returns>
    public EntitySetProto PickRight(EntitySetProto originSet, EntitySetProto cloneSet) =>
        this.Direction != default ? originSet : cloneSet;
    
    /// <summary>
    /// Constructor to create a MergeRequest from an existing instance
    /// </summary>
    /// <param name="original">The original merge request instance</param>
    protected MergeRequest(MergeRequest original)
    {
        // `with` copies use this constructor. Action and Direction are init-only and not
        // constructor parameters, so leaving them out here would silently reset them in every
        // copy.
        this.SubscriptionName = original.SubscriptionName;
        this.Subscriber = original.Subscriber;
        this.Action = original.Action;
        this.Direction = original.Direction;
    }
    
    /// <summary>
    /// Only the two constructor values are deconstructed. Action and Direction must be read from
    /// the properties.
    /// </summary>
    public void Deconstruct(out string SubscriptionName, out EntitySetLike Subscriber)
    {
        SubscriptionName = this.SubscriptionName;
        Subscriber = this.Subscriber;
    }
}
