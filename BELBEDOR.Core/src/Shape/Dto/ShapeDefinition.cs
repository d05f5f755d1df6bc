/*
 * Describes a shape: its id, a sort order, named attribute values and named relation definitions.
 * The two dictionaries are immutable snapshots of what the initializer supplies.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Core.Dto;

namespace BELBEDOR.Core.Shape.Dto;

public record ShapeDefinition
{
  private readonly ShapeId _id;
  private readonly IDictionary<string, Value> _attributes;
  private readonly IDictionary<string, RelationDefinition> _relations;
  /// <summary>
  /// Not set in the constructor, so it stays 0 unless an initializer gives it a value.
  /// </summary>
  private readonly int _order;

  public ShapeDefinition()
  {
    _id = new ShapeId("", "");
    _attributes = ImmutableDictionary<string, Value>.Empty;
    _relations = ImmutableDictionary<string, RelationDefinition>.Empty;
  }

  public ShapeId ShapeId
  {
    get => _id;
    init => _id = Preconditions.CheckNotNull(value, "Argument can't be null");
  }

  public int Order
  {
    get => _order;
    init => _order = value;
  }

  public IDictionary<string, Value> Attributes
  {
    get => _attributes;
    // Copies the entries into an ImmutableDictionary, so calling Add or Remove through the
    // returned IDictionary throws NotSupportedException instead of changing the record.
    init =>
      _attributes =
        ImmutableDictionary.CreateRange(Preconditions.CheckNotNull(value, "Argument can't be null"));
  }

  public IDictionary<string, RelationDefinition> Relations
  {
    get => _relations;
    init =>
      _relations =
        ImmutableDictionary.CreateRange(Preconditions.CheckNotNull(value, "Argument can't be null"));
  }
}
