/*
 * Wraps an immutable map from name to shape definition and offers a lookup that returns null when
 * a name has no entry.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace BELBEDOR.Core.Shape.Dto;

public record ShapesByName
{
  private readonly IDictionary<string, ShapeDefinition> _shapesByName;

  public ShapesByName()
  {
    _shapesByName = ImmutableDictionary<string, ShapeDefinition>.Empty;
  }

  public IDictionary<string, ShapeDefinition> Value
  {
    get => _shapesByName;
    init =>
      _shapesByName =
        ImmutableDictionary.CreateRange(Preconditions.CheckNotNull(value, "Argument can't be null"));
  }

  /// <summary>
  /// Uses TryGetValue, so a missing key gives null instead of throwing; a null key still throws
  /// ArgumentNullException from the immutable dictionary.
  /// </summary>
  public ShapeDefinition? Get(string key)
  {
    if (_shapesByName.TryGetValue(key, out var shapeDefinition))
    {
      return shapeDefinition;
    }

    return default;
  }
}
