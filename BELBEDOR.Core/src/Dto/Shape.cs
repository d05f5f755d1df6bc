/*
 * An immutable shape record holding an id, a type, an action, an order, attribute values sorted by
 * key, and a list of relations. Shapes are created only from a ShapeBuilder through From. The
 * private constructor copies the builder's attributes into a sorted dictionary and builds each
 * relation builder, so later changes to the builder don't reach the shape. Equality and hashing
 * cover the id, type, attributes and relations but ignore Action and Order, so two shapes that
 * differ only in those compare equal.
 */
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Dto;

public record Shape
{
    private readonly string _shapeId = "";
    private readonly string _shapeType = "";
    private readonly int _order;
    private readonly ImmutableSortedDictionary<string, Value> _attributes = ImmutableSortedDictionary<string, Value>.Empty;
    public readonly Action _action;
    private readonly ImmutableList<Relation> _relations = ImmutableList<Relation>.Empty;

    /// <summary>
    /// Each entry in builder.Relations is built here in the builder's order, and that order matters
    /// because Equals compares relations as a sequence.
    /// </summary>
    private Shape(ShapeBuilder builder)
    {
        Id = builder.Id;
        Type = builder.Type;
        Action = builder.Action;
        Order = builder.Order;
        // Keys are ordered by the default string comparer, so iteration follows key order whatever
        // order they were added in.
        Attributes = builder.Attributes.ToImmutableSortedDictionary();
        Relations = builder.Relations.Select(x => x.Build())
            .ToImmutableList();
    }

    /// <summary>
    /// The constructor is private, so this internal factory is the only way to turn a builder into
    /// a shape.
    /// </summary>
    internal static Shape From(ShapeBuilder builder)
    {
        return new Shape(builder);
    }

    public Action Action
    {
        get => _action;
        init => _action = value;
    }

    public string Id
    {
        get => _shapeId;
        init => _shapeId = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public string Type
    {
        get => _shapeType;
        init => _shapeType = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public int Order
    {
        get => _order;
        init => _order = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public ImmutableSortedDictionary<string, Value> Attributes
    {
        get => _attributes;
        init => _attributes = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public ImmutableList<Relation> Relations
    {
        get => _relations;
        init => _relations = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    /// <summary>
    /// Relations must match item by item in the same order, while attributes are compared through
    /// DictEquals.
    /// </summary>
    public virtual bool Equals(Shape? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        return _shapeId == other._shapeId &&
               _shapeType == other._shapeType &&
               _attributes.DictEquals(other._attributes) &&
               _relations.SequenceEqual(other._relations);
    }

    /// <summary>
    /// Only the relation count is hashed, not the relations themselves, so equal shapes still hash
    /// equal. Each step multiplies by 397 before the XOR, so an id hash of 1 followed by a type
    /// hash of 2 gives 1*397^2 = 399.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = _shapeId.GetHashCode();
        hash = hash * 397 ^ _shapeType.GetHashCode();
        hash = hash * 397 ^ _attributes.DictHashCode();
        hash = hash * 397 ^ _relations.Count;
        return hash;
    }

    /// <summary>
    /// The output includes Action and Order even though equality ignores them, and each relation is
    /// printed by its own ToString and joined with commas.
    /// </summary>
    public override string ToString()
    {
        return "Shape{\n" +
               "  Id: " + Id + ",\n" +
               "  Type: " + Type + ",\n" +
               $"  {nameof(Action)}: {Action},\n" +
               $"  {nameof(Order)}: {Order},\n" +
               "  Attributes: " + Attributes.PrettyPrint() + ",\n" +
               "  Relations: [\n  " + string.Join(", ", Relations) + "\n  ],\n" +
               "}";
    }
}
