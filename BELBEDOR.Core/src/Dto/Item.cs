using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;

namespace BELBEDOR.Core.Dto;

/// <summary>
/// Class that represent BELBEDOR item, which provide different type of information.
/// BELBEDOR item can work as container or can itself provide information.
/// Item is used to represent metadata, domain data, media data, time series data and others.
/// Each item contains one shape except of where item contains no shapes or multiple shapes.
/// Depending upon the type of data BELBEDOR item contains, one shape or multiple shapes connects
/// to backing service to fetch the data.
/// </summary>
public record Item : Address
{
    /// <summary>
    /// Indicate the type of update performed on the item.
    /// Default is indicating item payload has real data.
    /// </summary>
    public Action Action { get; init; }

    /// <summary>
    /// Client file like `tableName(name=&colnar)`
    /// Server actual Item like `tableName -> colnar(item)`
    /// When location and type are same, we need to differentiate the item for funneling.
    /// This is a client subscription, which helps us distinguish when the client has multiple subscriptions.
    /// </summary>
    public string CorrelationId { get; init; } = "";

    /// <summary>
    /// Every item starts with this subscription, so Subscription is non-null even when the builder
    /// or an initializer never sets it.
    /// </summary>
    private readonly Reference _subscription = new Reference("authoritative", "authoritative");

    /// <summary>
    /// Reference to the subscription used to resolve the item and shapes.
    /// Note: Clients may not have all subscribed preset(s) while sending requests.
    /// </summary>
    public Reference Subscription
    {
        get => _subscription;
        init => _subscription = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    [System.Obsolete("use Subscription; since woburn(2023.3) this does not return name but ID")]
    public string SubscriptionName => _subscription.Id;

    /// <summary>
    /// Shapes and ShapesById both start empty, so the two agree before any init runs.
    /// </summary>
    private readonly System.Collections.Immutable.ImmutableList<Shape> _shapes =
        System.Collections.Immutable.ImmutableList<Shape>.Empty;

    /// <summary>
    /// Shapes represent form and structure used by the backing service (source).
    /// Single _shapes will implement a single container in DTO
    /// For simple item it can have varied shapes based on content-type negotiation like CVS(Tabular),
    /// JSON, BELBEDOR, Protobuf, MsgPack and others.
    /// </summary>
    public System.Collections.Immutable.ImmutableList<Shape> Shapes
    {
        get => _shapes;
        init
        {
            _shapes = value;
            // The index is rebuilt whenever Shapes is set, so the two stay in step. Shapes keeps
            // the order it was given, while the index is sorted by Id. A null list throws here.
            // Two shapes with the same Id but unequal values also make this throw.
            ShapesById = _shapes.ToImmutableSortedDictionary(s => s.Id, s => s);
        }
    }

    /// <summary>Map of shapes by id, it is here for convenience. It is not serialised.</summary>
    [JsonIgnore]
    public System.Collections.Immutable.ImmutableSortedDictionary<string, Shape> ShapesById { get; private set; } =
        System.Collections.Immutable.ImmutableSortedDictionary<string, Shape>.Empty;

    /// <summary>
    /// Values are assigned through the init setters, so the null checks run and assigning Shapes
    /// builds ShapesById.
    /// </summary>
    private Item(Builders.ItemBuilder builder, System.Collections.Immutable.ImmutableList<Shape> shapes)
    {
        Action = builder.Action;
        Type = builder.Type;
        Locator = builder.Locator;
        Name = builder.Name;
        Subscription = builder.Subscription;
        Shapes = shapes;
        CorrelationId = builder.CorrelationId;
    }

    /// <summary>
    /// This is the only way outside this type to construct an item from a builder.
    /// </summary>
    internal static Item From(Builders.ItemBuilder builder, System.Collections.Immutable.ImmutableList<Shape> shapes)
    {
        return new Item(builder, shapes);
    }

    #region Override of Equals and HashCode

    public virtual bool Equals(Item? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Shapes must match in order, not just as a set. Action and CorrelationId take no part in
        // equality.
        return base.Equals(other) && _subscription.Equals(other._subscription) &&
               _shapes.SequenceEqual(other._shapes);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ _subscription.GetHashCode(); // I hope there is always a sub on an item!
            // Only the number of shapes feeds the hash, so items whose shapes differ only in
            // content land in the same bucket.
            hashCode = (hashCode * 397) ^ _shapes.Count;
            return hashCode;
        }
    }

    #endregion

    public override string ToString()
    {
        return $$"""
                 Item{
                   {{nameof(Type)}}: {{Type}},
                   {{nameof(Locator)}}: {{Locator}},
                   Name: {{Name}},
                   {{nameof(Action)}}: {{Action}},
                   CorrelationId: {{CorrelationId}},
                   {{nameof(Subscription)}}: {{Subscription}},
                   Shapes: [
                   {{string.Join(", ", Shapes)}}
                   ],
                 }
                 """;
    }

    protected override bool PrintMembers(System.Text.StringBuilder builder)

    {
        // A separator is written only when the base type printed something.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("Action = ");
        builder.Append(Action.ToString());

        builder.Append(", CorrelationId = ");
        builder.Append(CorrelationId);

        builder.Append(", Subscription = ");
        builder.Append(Subscription);

        builder.Append(", SubscriptionName = ");
        builder.Append(SubscriptionName);

        builder.Append(", Shapes = ");
        builder.Append(Shapes);

        builder.Append(", ShapesById = ");
        builder.Append(ShapesById);

        return true;
    }

    /// <summary>
    /// The index is copied as-is instead of being rebuilt. A `with` that also sets Shapes replaces
    /// it through the init setter.
    /// </summary>
    protected Item(Item original) : base(original)
    {
        _subscription = original._subscription;
        _shapes = original._shapes;
        Action = original.Action;
        CorrelationId = original.CorrelationId;
        ShapesById = original.ShapesById;
    }
}
