using System.Collections.Immutable;
using BELBEDOR.Core.Domain.EntitySet;

namespace BELBEDOR.Core.Domain.Subscription;

/// <summary>
/// Represents a request to delete a subscription
/// Used to remove subscription relationships between entity sets
/// </summary>
public record SubscriptionDeleteRequest
{
    /// <summary>
    /// Constructor to create a SubscriptionDeleteRequest from an existing instance
    /// </summary>
    /// <param name="original">The original delete request instance</param>
    protected SubscriptionDeleteRequest(SubscriptionDeleteRequest original)
    {
        // `with` expressions go through this copy constructor, so any new property must be copied
        // here too.
        this.EntitySet = original.EntitySet;
        this.Name = original.Name;
    }

    /// <summary>
    /// Default constructor for SubscriptionDeleteRequest
    /// </summary>
    public SubscriptionDeleteRequest()
    {
        // EntitySet is declared as EntitySetLike, but by default it holds an empty
        // EntitySetReference rather than null.
        this.EntitySet = new EntitySetReference();
        this.Name = "";
    }

    /// <summary>
    /// The entity set containing the subscription to be deleted
    /// </summary>
    public EntitySetLike EntitySet { get; init; }
    
    /// <summary>
    /// The name of the subscription to be deleted
    /// </summary>
    public string Name { get; init; }
}
