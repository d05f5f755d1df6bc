namespace BELBEDOR.Core.Rest.Permission;

/// <summary>
/// The access level on a resource, optionally narrowed to the instance one locator entry names.
/// </summary>
public record ScopedResource
{
    public Scope Scope { get; init; } = Scope.READ;

    public Resource Resource { get; init; } = Resource.CHANNEL;

    public string LocatorName { get; init; } = "";

    public string LocatorValue { get; init; } = "";
}
