/*
 * Names a relation and lists its targets, and turns that name into a typed relation backed by a
 * given link manager.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace BELBEDOR.Core.Shape.Dto;

public record RelationDefinition
{
  private readonly string _name;
  private readonly IList<Target> _targets;

  public RelationDefinition()
  {
    _name = "";
    _targets = ImmutableList<Target>.Empty;
  }

  public string Name
  {
    get => _name;
    init => _name = Preconditions.CheckNotNull(value, "Argument can't be null");
  }

  public IList<Target> Targets
  {
    get => _targets;
    // The supplied list is copied into an immutable list, so later changes to the caller's list
    // don't affect this record.
    init => _targets =
      ImmutableList.CreateRange(Preconditions.CheckNotNull(value, "Argument can't be null"));
  }

  /// <summary>
  /// Only the name is passed on; the targets are not used when building the relation.
  /// </summary>
  public Relation<S, T> AsRelation<S, T>(ILinkManager<S, T> linkManager)
  {
    return new Relation<S, T>(_name, linkManager);
  }
}
