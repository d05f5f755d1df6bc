using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Core.Domain.EntitySet;

namespace BELBEDOR.Core.Domain.Subscription;

/// <summary>
/// Represents a subscription to data updates between domain entities
/// Manages the relationship between subscriber and origin entity sets
/// </summary>
public record Subscription
{
    /// <summary>
    /// Constructor to create a Subscription from an existing instance
    /// </summary>
    /// <param name="original">The original subscription instance</param>
    protected Subscription(Subscription original)
    {
        // The copy shares the same OriginFQNs list instance and the same references, so changing
        // the list through one record also changes it in the other.
        this.Name = original.Name;
        this.Type = original.Type;
        this.Subscriber = original.Subscriber;
        this.Origin = original.Origin;
        this.Query = original.Query;
        this.OriginFQNs = original.OriginFQNs;
        this.Archived = original.Archived;
        this.AutoApplyDiff = original.AutoApplyDiff;
        this.OwnedIncluded = original.OwnedIncluded;
    }

    /// <summary>
    /// Default constructor for Subscription
    /// </summary>
    public Subscription()
    {
        // Defaults are non-null: empty strings, fresh references and the ENTITY_SET type.
        // Archived, AutoApplyDiff and OwnedIncluded stay false.
        this.Name = "";
        this.Type = SubscriptionType.ENTITY_SET;
        this.Subscriber = new EntitySetReference();
        this.Origin = new EntitySetReference();
        this.Query = "";
        // Each instance gets its own empty list, so default-built subscriptions never share
        // OriginFQNs.
        this.OriginFQNs = new List<string>();
    }

    /// <summary>
    /// The unique name of this subscription
    /// </summary>
    public string Name { get; init; }
    
    /// <summary>
    /// The type of subscription (ENTITY_SET or others)
    /// </summary>
    public SubscriptionType Type { get; init; }
    
    /// <summary>
    /// The subscriber entity set that receives data updates
    /// </summary>
    public EntitySetReference Subscriber { get; init; }
    
    /// <summary>
    /// The origin entity set that provides data updates
    /// </summary>
    public EntitySetReference Origin { get; init; }
    
    /// <summary>
    /// The query that defines which data is subscribed to
    /// </summary>
    public string Query { get; init; }
    
    /// <summary>
    /// List of fully qualified names of origin entities
    /// </summary>
    public IList<string> OriginFQNs { get; init; }
    
    /// <summary>
    /// Whether the subscription has been archived
    /// </summary>
    public bool Archived { get; init; }
    
    /// <summary>
    /// Whether to automatically apply data diffs
    /// </summary>
    public bool AutoApplyDiff { get; init; }
    
    /// <summary>
    /// Whether to include owned entities in the subscription
    /// </summary>
    public bool OwnedIncluded { get; init; }
}
