namespace BELBEDOR.Core.Rest.Permission;

/// <summary>
/// The actor a permission is for, by kind and name.
/// </summary>
public record TypedActor
{
    public ActorType Type { get; init; } = ActorType.USER;

    public string Name { get; init; } = "";
}
